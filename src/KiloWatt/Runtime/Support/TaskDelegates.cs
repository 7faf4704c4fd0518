/*
 * Declares callbacks for a task's completion, with any error, and for its work.
 */
namespace KiloWatt.Runtime.Support
{
    using System;

    public delegate void TaskComplete(Task task, Exception error);
    public delegate void TaskFunction();
}
