/*
 * Runs an action once on a long-running task and cancels it cooperatively. Abort only sets the
 * token's flag, so the action has to poll it to stop.
 */
using System;
using GARDEZO.Core.Platform.Threading.Tasks;
using TaskAbstract = System.Threading.Tasks.Task;

namespace GARDEZO.Platform.Threading.Tasks
{
    public class Task : ITask
    {
        private readonly string _name;
        private CancellationToken _token;
        private TaskAbstract _task;

        public Task(string name)
        {
            _name = name;
            _token = new CancellationToken();
        }

        public void Dispose()
        {
            // Does not wait for the action to finish.
            Abort();
        }

        public void Run(TaskAction action)
        {
            // A second Run throws with the task's name, even after the first action has ended.
            if (_task == null)
            {
                _token = new CancellationToken();
                // LongRunning asks the scheduler for a dedicated thread rather than a pool thread.
                _task = TaskAbstract.Factory.StartNew(() => action(_token), System.Threading.Tasks.TaskCreationOptions.LongRunning);
                return;
            }

            throw new InvalidOperationException(string.Format("Task {0} already started!", _name));
        }

        public void Abort()
        {
            _token.IsCancellationRequested = true;
        }
    }
}
