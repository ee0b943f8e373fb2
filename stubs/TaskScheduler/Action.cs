// Part of the Task Scheduler stand-in (see TaskService.cs): what a task does.
namespace Microsoft.Win32.TaskScheduler
{
    public abstract class Action
    {
        public abstract TaskActionType ActionType { get; }
    }
}
