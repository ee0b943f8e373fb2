// Part of the Task Scheduler stand-in (see TaskService.cs): the enum values CalTaskScheduler names, beside the defaults.
namespace Microsoft.Win32.TaskScheduler
{
    public enum TaskRunLevel { LUA, Highest }

    public enum TaskInstancesPolicy { Parallel, IgnoreNew }

    public enum TaskTriggerType { Boot, Logon }

    public enum TaskActionType { Execute }
}
