/*
 * Registers a Windows Task Scheduler task that starts an apply executable from the current working
 * directory 30 seconds after any user logs on, at the highest run level for the built-in Users
 * group. TaskSchedulerLoadCalAp builds the desired definition and registers it if no task of that
 * name exists. If one does exist, it compares the two through TaskDefinitionCompare, and when they
 * differ it deletes the old one with TaskSchedulerDelCalAp and registers the new one. Each
 * registration is followed by EnableFolderWriteAcess on the data directory, and
 * GetDataDirectoryRights reads back the Users entry that grant leaves.
 */
using System;
using System.IO;
using System.Linq;
using ConfigFileUtils;
using Microsoft.Win32.TaskScheduler;
using SysEnvironment = System.Environment;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Principal;
using BrasaToCommon;

namespace MonitorCalibration
{
    public class CalTaskScheduler
    {
        /// <summary>
        /// Every lookup, registration and deletion in this class matches on this exact name in the
        /// root folder.
        /// </summary>
        private const string TaskName = "PeldeFen";

        /// <summary>
        /// Returns a status message naming the path taken, or the exception text. Failures are
        /// logged and shown in a message box instead of being thrown to the caller.
        /// </summary>
        public string TaskSchedulerLoadCalAp()
        {
            var Msg = "";

            try
            {
                using (var service = new TaskService())
                {
                    // The full definition is built before the existence check, so the same object
                    // serves as the new registration and as the reference for comparison.
                    TaskDefinition td = service.NewTask();
                    td.RegistrationInfo.Description = "PeldeFen-Radiology Display Calibration to DICOM standard";
                    td.RegistrationInfo.Author = "SylaNor Ltd";

                    td.Principal.RunLevel = TaskRunLevel.Highest;

                    td.Settings.DisallowStartIfOnBatteries = false;
                    td.Settings.MultipleInstances = TaskInstancesPolicy.Parallel;           // this allows calibration to be updated when user logged in, or not logged in. 
                    // Running under a group instead of a single account lets the task start for
                    // whoever logs on.
                    td.Principal.GroupId = @"BUILTIN\Users";
                    TriggerCollection triggers = td.Triggers;

                    LogonTrigger LT = new LogonTrigger();
                    LT.Enabled = true;
                    LT.UserId = null;       // runs this task at logon event of any user
                    LT.Delay = TimeSpan.FromSeconds(30);        // delay 30 seconds
                    triggers.Add(LT);
                 
                    // Both the executable path and the working directory come from the process's
                    // current directory when this runs. TaskDefinitionCompare compares these same
                    // two strings, so running from another folder makes an existing task look
                    // different and triggers re-registration.
                    var progpath = Path.Combine(SysEnvironment.CurrentDirectory, "PeldeFenApply.exe");  // point task scheduler to PeldeFenApply.exe                    
                    td.Actions.Add(new ExecAction(progpath, null, SysEnvironment.CurrentDirectory));

                    if (!service.RootFolder.AllTasks.Any(t => t.Name == TaskName))
                    {
                        if (Globals.debug)
                            File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(),
                            SysEnvironment.NewLine + "CalTaskScheduler::TaskSchedulerLoadCalAp() New Scheduled task created");
                        Msg = "New Scheduled task created";
                        service.RootFolder.RegisterTaskDefinition(TaskName, td);
                        // Folder permissions change only when a task is actually registered, not
                        // when a matching task is already present.
                        EnableFolderWriteAcess(ConfigFileUtils.Common.GetDataDirPath());    // change the settings directory to enable writing / modification to files not by user logged in
                    }
                    else
                    {
                        if (Globals.debug)
                            File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(),
                            SysEnvironment.NewLine + "CalTaskScheduler::TaskSchedulerLoadCalAp() Scheduled task not created as already exists"); 
                        Msg = "Scheduled task not created as already exists";

                        // First throws when nothing matches, so this relies on the Any check above
                        // having found the name; any exception here goes to the outer catch.
                        TaskDefinition OldTask = service.RootFolder.GetTasks().First(t => t.Name == TaskName).Definition;        // allow for task has been configured since user installed
                        bool sameTask = TaskDefinitionCompare(OldTask, td);            // had compare method added as scheduled task didn't seem to be updating
                        
                        if (sameTask == false)
                        {
                            if (Globals.debug )
                                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(),
                                SysEnvironment.NewLine + "CalTaskScheduler::TaskSchedulerLoadCalAp() Scheduled task already exists, but about to be recreated as different from expected");
                            Msg = "Scheduled task already exists, but recreated as different from planned";
                            // The old task is removed through a separate TaskService connection
                            // before the new definition is registered under the same name.
                            TaskSchedulerDelCalAp();
                            service.RootFolder.RegisterTaskDefinition(TaskName, td);
                            EnableFolderWriteAcess(ConfigFileUtils.Common.GetDataDirPath());    // change the settings directory to enable writing / modification to files not by user logged in
                        }                      
                    }

                    // check if exists
                    if (!service.RootFolder.AllTasks.Any(t => t.Name == TaskName))
                        throw new ArgumentException("Scheduled calibration task not created. Check adequate user privileges", "Task Scheduler");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged unconditionally, unlike the progress messages above, which
                // are written only when debug is on.
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(),
                SysEnvironment.NewLine + "CalTaskScheduler::TaskSchedulerLoadCal Exception while creating scheduled task. Message: " + ex.Message);

                MessageBox.Show("Calibration will not be applied when user logs in. Error Message: " + ex.Message,
                    "PeldeFen-Apply - Failed to create scheduled task. Application may not have adequate security rights.",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Msg = "Exception. Message: " + ex.Message;
            }
            return Msg;
        }


        /// <summary>
        /// Adds an Allow rule giving the built-in Users group full control of the directory, and
        /// returns false after showing a warning if reading or writing the ACL fails.
        /// </summary>
        public bool EnableFolderWriteAcess(string settingsdir)
        {
            try
            {
                // Trailing separators are trimmed, so "data\\" and "data/" both become "data"
                // before the DirectoryInfo is built.
                settingsdir = settingsdir.TrimEnd(new char[] { '/', '\\' });

                /**** cut the folder you want and save it as a variable */
                DirectoryInfo directoryInfo = new DirectoryInfo(settingsdir);

                /*** Get the directory security from that folder */
                DirectorySecurity security = directoryInfo.GetAccessControl(AccessControlSections.Access);
                // ContainerInherit together with ObjectInherit and no propagation flags applies
                // the rule to this folder, its subfolders and its files.
                security.AddAccessRule(new FileSystemAccessRule("BUILTIN\\Users", FileSystemRights.FullControl,
                                       InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit ,
                                       PropagationFlags.None, AccessControlType.Allow)
                );
                /**** Set the security rules for that folder with the changes */
                directoryInfo.SetAccessControl(security);

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception while changing data directory write properties for directory " + settingsdir + SysEnvironment.NewLine + "Message :" + ex.Message,
                    "Exception enabling SylaNor Data Directory write privleges for BUILTIN\\Users", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Returns the FileSystemRights text of a rule for the built-in Users SID, or "Not defined"
        /// if no rule matches or reading fails.
        /// </summary>
        public string GetDataDirectoryRights(string settingsdir)
        {
            string rights = "Not defined";
            try
            {
                settingsdir = settingsdir.TrimEnd(new char[] { '/', '\\' });
                DirectorySecurity directorydirSecurity = Directory.GetAccessControl(settingsdir);
                DirectoryInfo directoryInfo = new DirectoryInfo(settingsdir);
                DirectorySecurity security = directoryInfo.GetAccessControl(AccessControlSections.Access);
                // Explicit and inherited rules are both read, keyed by SecurityIdentifier, so they
                // can be compared with a SID instead of a localized group name.
                var accessRules = security.GetAccessRules(true, true, typeof(SecurityIdentifier)).OfType<AuthorizationRule>();

                var builtinUsers = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
                foreach (var rule in accessRules)
                {
                    // IdentityReference overloads ==, so this compares SID values. When several
                    // rules match, the last one enumerated sets the result.
                    if (rule.IdentityReference == builtinUsers)
                        rights = ((FileSystemAccessRule)rule).FileSystemRights.ToString();
                }
                return (rights);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception while changing data directory write properties for directory " + settingsdir + SysEnvironment.NewLine + "Message :" + ex.Message,
                    "Exception enabling SylaNor Data Directory write privleges for BUILTIN\\Users", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return (rights);
            }
        }

        /// <summary>
        /// Returns true only when the registration text, run level, battery and instance settings,
        /// principal user and group, every trigger and every action of CurrTask all match their
        /// counterparts in NewTask.
        /// </summary>
        public bool TaskDefinitionCompare(TaskDefinition CurrTask, TaskDefinition NewTask)
        {
            bool same;

            try
            {
                same = false;

                // compare top level properties
                same = CurrTask.RegistrationInfo.Description == NewTask.RegistrationInfo.Description &&
                    CurrTask.RegistrationInfo.Author == NewTask.RegistrationInfo.Author &&
                    CurrTask.Principal.RunLevel == NewTask.Principal.RunLevel &&
                    CurrTask.Settings.DisallowStartIfOnBatteries == NewTask.Settings.DisallowStartIfOnBatteries &&
                    CurrTask.Settings.MultipleInstances == NewTask.Settings.MultipleInstances &&
                    CurrTask.Principal.UserId == NewTask.Principal.UserId &&
                    CurrTask.Principal.GroupId == NewTask.Principal.GroupId;
                       
                // compare each trigger
                foreach ( Trigger trig in CurrTask.Triggers)
                {
                    // Each current trigger is checked against the first NewTask trigger of the
                    // same type. Any type other than boot or logon forces false.
                    switch (trig.TriggerType)
                    {
                        case TaskTriggerType.Boot:
                            BootTrigger newBootTrigger = (BootTrigger)NewTask.Triggers.Find(tr => tr.TriggerType == TaskTriggerType.Boot);
                            // If NewTask has no boot trigger, Find yields null, reading Enabled
                            // throws, and the catch returns false.
                            same = same && (trig.Enabled == newBootTrigger.Enabled) && ((BootTrigger)trig).Delay == newBootTrigger.Delay;
                            break;

                        case TaskTriggerType.Logon:
                            LogonTrigger newLogonTrigger = (LogonTrigger)NewTask.Triggers.Find(tr => tr.TriggerType == TaskTriggerType.Logon);
                            // Only Enabled and Delay are compared. A registered logon trigger that
                            // is enabled with a 30 second delay matches the one built in
                            // TaskSchedulerLoadCalAp.
                            same = same && (trig.Enabled == newLogonTrigger.Enabled) && ((LogonTrigger)trig).Delay == newLogonTrigger.Delay;
                            break;

                        default:
                            same = false;
                            break;
                    }
                }
                // compare each action
                ExecAction ac;

                foreach (var action in CurrTask.Actions)
                {
                    switch (action.ActionType)
                    {
                        case TaskActionType.Execute:
                            ac = (ExecAction)NewTask.Actions.Find(tr => tr.ActionType == TaskActionType.Execute);
                            // Only path and working directory are compared; arguments are not. Any
                            // action type other than execute forces false.
                            same = same && (((ExecAction)action).Path == ac.Path) && (((ExecAction)action).WorkingDirectory == ac.WorkingDirectory);
                            break;

                        default:
                            same = false;
                            break;
                    }            
                }
           
                return(same);
            }
            catch (Exception ex)
            {
                // Log Exceptions, but don't disturb the user
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(),
                SysEnvironment.NewLine + "CalTaskScheduler::TaskDefinitionCompare() Exception while comparing scheduled tasks. Message: " + ex.Message);
                // An exception counts as a difference, so the caller deletes and recreates the
                // task.
                return (false);
            }
        }

        public void TaskSchedulerDelCalAp()
        {
            using (var service = new TaskService())
            {
                // The Any check keeps DeleteTask from being called for a name that is not
                // registered.
                if (service.RootFolder.AllTasks.Any(t => t.Name == TaskName))
                {
                    service.RootFolder.DeleteTask(TaskName, true);
                }
            }
        }
    }

}
