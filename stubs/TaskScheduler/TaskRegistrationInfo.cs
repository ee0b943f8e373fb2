// Part of the Task Scheduler stand-in (see TaskService.cs).
namespace Microsoft.Win32.TaskScheduler
{
    public class TaskRegistrationInfo
    {
        public string Description { get; set; }

        public string Author { get; set; }
    }
}
