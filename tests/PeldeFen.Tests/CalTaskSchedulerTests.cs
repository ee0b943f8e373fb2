/*
 * Checks how CalTaskScheduler registers, compares and deletes its logon task by reading the task
 * back through TaskService, which keeps tasks as XML files in the folder that TASKSCHEDULER_DIR
 * names. Each test object gets its own random temp folder, set in the environment before any
 * TaskService is made, so tests never see each other's tasks. Registration shows modal boxes, so
 * LoadCalAp runs a WinForms timer that closes them while the call is blocked.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using MonitorCalibration;
using Xunit;

namespace PeldeFen.Tests
{
    // CalTaskScheduler's logon task "PeldeFen", kept by the Task Scheduler stand-in in a new folder for each test.
    public class CalTaskSchedulerTests : IDisposable
    {
        /// <summary>
        /// Only the path is chosen here. The folder itself appears when a TaskService is
        /// constructed with the variable set, and Dispose deletes it recursively.
        /// </summary>
        private readonly string TasksDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly CalTaskScheduler Cal = new CalTaskScheduler();

        /// <summary>
        /// The variable is process-wide, and each new TaskService reads it in its field
        /// initializer, so every TaskService made after this line uses TasksDir.
        /// </summary>
        public CalTaskSchedulerTests() => Environment.SetEnvironmentVariable("TASKSCHEDULER_DIR", TasksDir);

        public void Dispose() => Directory.Delete(TasksDir, true);

        // Folder ACLs are not supported here, so registering shows EnableFolderWriteAcess's MessageBox: close the boxes this thread shows.
        private static string LoadCalAp(CalTaskScheduler cal)
        {
            // A modal box runs its own message loop on this thread, so the timer's Tick is still
            // delivered while TaskSchedulerLoadCalAp is blocked inside the box.
            using (var timer = new Timer { Interval = 200, Enabled = true })
            {
                // ToList copies OpenForms before any form is closed, because closing a form
                // changes that collection. InvokeRequired false limits the closing to forms owned
                // by this thread.
                timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal && !f.InvokeRequired).ToList().ForEach(f => f.Close());
                return cal.TaskSchedulerLoadCalAp();
            }
        }

        /// <summary>
        /// A fresh TaskService reads the definition back through the task folder rather than using
        /// the object CalTaskScheduler built. Single throws if "PeldeFen" is missing or repeated.
        /// </summary>
        private static TaskDefinition StoredTask()
        {
            using (var service = new TaskService())
                return service.RootFolder.GetTasks().Single(t => t.Name == "PeldeFen").Definition;
        }

        [Fact]
        public void LoadCalApCreatesLogonTaskThenFindsItUnchanged()
        {
            Assert.Equal("New Scheduled task created", LoadCalAp(Cal));
            TaskDefinition td = StoredTask();
            Assert.Equal(TimeSpan.FromSeconds(30), ((LogonTrigger)td.Triggers.Single()).Delay);
            var action = (ExecAction)td.Actions.Single();
            Assert.Equal(Path.Combine(Environment.CurrentDirectory, "PeldeFenApply.exe"), action.Path);
            Assert.Equal(Environment.CurrentDirectory, action.WorkingDirectory);

            Assert.Equal("Scheduled task not created as already exists", LoadCalAp(Cal));
        }

        [Fact]
        public void LoadCalApRecreatesTaskThatDiffers()
        {
            LoadCalAp(Cal);
            TaskDefinition old = StoredTask();
            ((ExecAction)old.Actions[0]).Path = "/opt/OldInstall/PeldeFenApply.exe";
            using (var service = new TaskService())
                service.RootFolder.RegisterTaskDefinition("PeldeFen", old);

            Assert.Equal("Scheduled task already exists, but recreated as different from planned", LoadCalAp(Cal));
            Assert.Equal(Path.Combine(Environment.CurrentDirectory, "PeldeFenApply.exe"), ((ExecAction)StoredTask().Actions[0]).Path);
        }

        [Fact]
        public void DelCalApRemovesTask()
        {
            LoadCalAp(Cal);
            Cal.TaskSchedulerDelCalAp();
            using (var service = new TaskService())
                Assert.Empty(service.RootFolder.AllTasks);
        }
    }
}
