// Part of the Task Scheduler stand-in (see TaskService.cs): whom a task runs as.
namespace Microsoft.Win32.TaskScheduler
{
    public class TaskPrincipal
    {
        public TaskRunLevel RunLevel { get; set; }

        public string UserId { get; set; }

        public string GroupId { get; set; }
    }
}
