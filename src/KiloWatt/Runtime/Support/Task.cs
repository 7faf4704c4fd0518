namespace KiloWatt.Runtime.Support
{
    /// <summary>
    /// A task handed to the pool; TaskComplete gets it back when it ends.
    /// </summary>
    public class Task
    {
        /// <summary>
        /// The third argument of AddTask, for whoever hears TaskComplete.
        /// </summary>
        public object Context;
    }
}
