// Part of the Task Scheduler stand-in (see TaskService.cs): when a task starts.
using System;

namespace Microsoft.Win32.TaskScheduler
{
    public abstract class Trigger
    {
        public bool Enabled { get; set; } = true;

        public TimeSpan Delay { get; set; }

        public abstract TaskTriggerType TriggerType { get; }
    }
}
