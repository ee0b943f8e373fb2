// Part of the Task Scheduler stand-in (see TaskService.cs): the folder of task files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Win32.TaskScheduler
{
    /// <summary>
    /// Keeps each task as an XML file in one directory; nothing runs a task at boot or logon, as
    /// the system's Task Scheduler would.
    /// </summary>
    public class TaskFolder
    {
        private readonly string TasksDir;

        internal TaskFolder(string tasksDir)
        {
            TasksDir = tasksDir;
        }

        public IEnumerable<Task> AllTasks => GetTasks();

        public IEnumerable<Task> GetTasks() =>
            Directory.GetFiles(TasksDir).Select(f => new Task(Path.GetFileName(f), Load(f))).ToList();

        public Task RegisterTaskDefinition(string path, TaskDefinition td)
        {
            // Only the properties written here are kept, and actions other than ExecAction are
            // dropped; the library registers the whole definition.
            new XElement("Task",
                new XElement("RegistrationInfo", Attr("Description", td.RegistrationInfo.Description), Attr("Author", td.RegistrationInfo.Author)),
                new XElement("Principal", Attr("RunLevel", td.Principal.RunLevel), Attr("UserId", td.Principal.UserId), Attr("GroupId", td.Principal.GroupId)),
                new XElement("Settings", Attr("DisallowStartIfOnBatteries", td.Settings.DisallowStartIfOnBatteries),
                    Attr("MultipleInstances", td.Settings.MultipleInstances)),
                new XElement("Triggers", td.Triggers.Select(t => new XElement(t.TriggerType + "Trigger",
                    Attr("Enabled", t.Enabled), Attr("Delay", t.Delay), Attr("UserId", (t as LogonTrigger)?.UserId)))),
                new XElement("Actions", td.Actions.OfType<ExecAction>().Select(a => new XElement("Exec",
                    Attr("Path", a.Path), Attr("Arguments", a.Arguments), Attr("WorkingDirectory", a.WorkingDirectory))))
            ).Save(Path.Combine(TasksDir, path));
            return new Task(path, td);
        }

        public void DeleteTask(string name, bool exceptionOnNotExists = true)
        {
            string file = Path.Combine(TasksDir, name);
            if (exceptionOnNotExists && !File.Exists(file))
                throw new FileNotFoundException("Task does not exist", name);
            File.Delete(file);
        }

        private static XAttribute Attr(string name, object value) => value == null ? null : new XAttribute(name, value);

        private static TaskDefinition Load(string file)
        {
            XElement x = XElement.Load(file), r = x.Element("RegistrationInfo"), p = x.Element("Principal"), s = x.Element("Settings");
            var td = new TaskDefinition();
            td.RegistrationInfo.Description = (string)r.Attribute("Description");
            td.RegistrationInfo.Author = (string)r.Attribute("Author");
            td.Principal.RunLevel = (TaskRunLevel)Enum.Parse(typeof(TaskRunLevel), (string)p.Attribute("RunLevel"));
            td.Principal.UserId = (string)p.Attribute("UserId");
            td.Principal.GroupId = (string)p.Attribute("GroupId");
            td.Settings.DisallowStartIfOnBatteries = (bool)s.Attribute("DisallowStartIfOnBatteries");
            td.Settings.MultipleInstances = (TaskInstancesPolicy)Enum.Parse(typeof(TaskInstancesPolicy), (string)s.Attribute("MultipleInstances"));
            foreach (XElement t in x.Element("Triggers").Elements())
            {
                Trigger trig = t.Name == "LogonTrigger" ? new LogonTrigger { UserId = (string)t.Attribute("UserId") } : (Trigger)new BootTrigger();
                trig.Enabled = (bool)t.Attribute("Enabled");
                trig.Delay = (TimeSpan)t.Attribute("Delay");
                td.Triggers.Add(trig);
            }
            foreach (XElement a in x.Element("Actions").Elements())
                td.Actions.Add(new ExecAction((string)a.Attribute("Path"), (string)a.Attribute("Arguments"), (string)a.Attribute("WorkingDirectory")));
            return td;
        }
    }
}
