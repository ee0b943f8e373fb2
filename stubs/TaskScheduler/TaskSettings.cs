// Part of the Task Scheduler stand-in (see TaskService.cs).
namespace Microsoft.Win32.TaskScheduler
{
    public class TaskSettings
    {
        public bool DisallowStartIfOnBatteries { get; set; } = true;

        public TaskInstancesPolicy MultipleInstances { get; set; } = TaskInstancesPolicy.IgnoreNew;
    }
}
