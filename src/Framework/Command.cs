using System;

namespace Framework
{
    /// <summary>
    /// One step of a command chain. StartCommand does the work and ends with OnCompleted, which may
    /// be called at once or in a later frame.
    /// </summary>
    public abstract class Command
    {
        public enum Status
        {
            Success,
            Fail,
        }

        protected object _context;

        public Status status { get; private set; }

        public event Action<Command> completedEvent;

        public void Start(object context)
        {
            _context = context;
            StartCommand();
        }

        protected abstract void StartCommand();

        protected void OnCompleted(Status status)
        {
            this.status = status;
            completedEvent?.Invoke(this);
        }
    }
}
