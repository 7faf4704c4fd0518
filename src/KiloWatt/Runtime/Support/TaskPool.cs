// PLACEHOLDER: to be written (issue 7)
namespace KiloWatt.Runtime.Support
{
    public class Task { }
    public class TaskPool
    {
        public Task AddTask(TaskFunction function, TaskComplete complete, object state) { function(); return null; }
    }
}
