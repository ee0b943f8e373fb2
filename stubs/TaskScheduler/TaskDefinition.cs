// Part of the Task Scheduler stand-in (see TaskService.cs): what a task is and does.
namespace Microsoft.Win32.TaskScheduler
{
    public class TaskDefinition
    {
        internal TaskDefinition() { }

        public TaskRegistrationInfo RegistrationInfo { get; } = new TaskRegistrationInfo();

        public TaskPrincipal Principal { get; } = new TaskPrincipal();

        public TaskSettings Settings { get; } = new TaskSettings();

        public TriggerCollection Triggers { get; } = new TriggerCollection();

        public ActionCollection Actions { get; } = new ActionCollection();
    }
}
