// Part of the Task Scheduler stand-in (see TaskService.cs): starts a task when a user (any user if UserId is null) logs on.
namespace Microsoft.Win32.TaskScheduler
{
    public class LogonTrigger : Trigger
    {
        public string UserId { get; set; }

        public override TaskTriggerType TriggerType => TaskTriggerType.Logon;
    }
}
