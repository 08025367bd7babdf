using System.Collections.Generic;

namespace Framework
{
    /// <summary>
    /// Runs its commands in the order they were added, all with the same context. A parallel group
    /// starts together and the next command waits until every command of the group has completed.
    /// </summary>
    public class MacroCommand : Command
    {
        private List<Command[]> _listGroup = new List<Command[]>();
        private int _groupIndex;
        private int _pendingCount;

        public void AddComand(Command command)
        {
            _listGroup.Add(new[] { command });
        }

        public void AddParallelCommands(params Command[] commands)
        {
            _listGroup.Add(commands);
        }

        protected override void StartCommand()
        {
            _groupIndex = -1;
            StartNextGroup();
        }

        private void StartNextGroup()
        {
            _groupIndex++;
            if (_groupIndex >= _listGroup.Count)
            {
                OnCompleted(Status.Success);
                return;
            }

            var group = _listGroup[_groupIndex];
            _pendingCount = group.Length;
            for (int i = 0; i < group.Length; i++)
            {
                group[i].completedEvent += OnSubCommandCompleted;
            }

            for (int i = 0; i < group.Length; i++)
            {
                group[i].Start(_context);
            }
        }

        private void OnSubCommandCompleted(Command command)
        {
            command.completedEvent -= OnSubCommandCompleted;
            _pendingCount--;
            if (_pendingCount <= 0)
            {
                StartNextGroup();
            }
        }
    }
}
