// Part of the Task Scheduler stand-in (see TaskService.cs): starts a task when the machine starts.
namespace Microsoft.Win32.TaskScheduler
{
    public class BootTrigger : Trigger
    {
        public override TaskTriggerType TriggerType => TaskTriggerType.Boot;
    }
}
