// Part of the Task Scheduler stand-in (see TaskService.cs): a registered task.
namespace Microsoft.Win32.TaskScheduler
{
    public class Task
    {
        internal Task(string name, TaskDefinition definition)
        {
            Name = name;
            Definition = definition;
        }

        public string Name { get; }

        public TaskDefinition Definition { get; }
    }
}
