// Part of the Task Scheduler stand-in (see TaskService.cs).
using System.Collections.Generic;

namespace Microsoft.Win32.TaskScheduler
{
    public class TriggerCollection : List<Trigger> { }
}
