// STAND-IN for the Windows Task Scheduler as driven by the package TaskScheduler (Microsoft.Win32.TaskScheduler).
// That package throws NotSupportedException outside Windows, so this stand-in keeps each registered task as an
// XML file named after the task in one folder: $TASKSCHEDULER_DIR, or <CommonApplicationData>/TaskScheduler
// (/usr/share/TaskScheduler under Mono). It only stores tasks, so a later start finds and compares them; nothing
// here runs a task at logon. Only the members that MonitorCalibration.CalTaskScheduler uses are written.
using System;
using System.IO;

namespace Microsoft.Win32.TaskScheduler
{
    public class TaskService : IDisposable
    {
        private readonly string TasksDir = Environment.GetEnvironmentVariable("TASKSCHEDULER_DIR") ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TaskScheduler");

        public TaskService()
        {
            Directory.CreateDirectory(TasksDir);
        }

        public TaskFolder RootFolder => new TaskFolder(TasksDir);

        public TaskDefinition NewTask() => new TaskDefinition();

        public void Dispose() { }
    }
}
