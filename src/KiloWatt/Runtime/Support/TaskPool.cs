using System;
using System.Threading;

namespace KiloWatt.Runtime.Support
{
    /// <summary>
    /// Runs tasks on the .NET thread pool, so a task added every frame costs no thread of its own.
    /// </summary>
    public class TaskPool
    {
        /// <summary>
        /// Queues function on a worker thread and returns at once. When it ends, complete (if any)
        /// is called on that worker with the task and whatever the function threw, or null.
        /// </summary>
        public Task AddTask(TaskFunction function, TaskComplete complete, object context)
        {
            Task task = new Task();
            task.Context = context;
            ThreadPool.QueueUserWorkItem(delegate(object state)
            {
                Exception error = null;
                try
                {
                    function();
                }
                catch (Exception ex)
                {
                    error = ex;
                }

                if (complete != null)
                    complete(task, error);
                else if (error != null)
                    System.Diagnostics.Trace.WriteLine(string.Format("TaskPool: {0}", error.Message));
            });
            return task;
        }
    }
}
