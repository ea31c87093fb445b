/*
 * Creates a new, unstarted task for each call; the name appears in the error raised by a second
 * Run.
 */
using GARDEZO.Core.Platform.Threading.Tasks;
using TaskAbstract = System.Threading.Tasks.Task;

namespace GARDEZO.Platform.Threading.Tasks
{
    public class TaskFactory : ITaskFactory
    {
        public ITask Create(string name = null)
        {
            return new Task(name);
        }
    }
}
