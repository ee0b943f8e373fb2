/*
 * Starts the tray app. It logs start and exit with the Windows user name and shows the tray icon,
 * then runs a message loop with no main form until Application.Exit is called from the menu. The
 * using block then disposes the icon.
 */
using System;
using System.Windows.Forms;
using ConfigFileUtils;
using BrasaToCommon;

using System.IO;


namespace PeldeFenApplyCal
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Registered before the loop starts, so an exit through Application.Exit is logged by
            // LogClose.
            Application.ApplicationExit += LogClose.OnApplicationExit;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Disposal runs after Application.Run returns, which adds the close line and removes
            // the icon.
            using (ProcessIcon pi = new ProcessIcon())
            {
                try
                {
                    string LocalUserName = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                    string LogLine = "App start: " + System.DateTime.Now.ToString() + "  " + LocalUserName + System.Environment.NewLine;

                    // Start-log failures are ignored so the icon still appears.
                    File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), LogLine);
                }
                catch (Exception) { }
                    pi.Display();
                // Make sure the application runs!
                Application.Run();
            }
        }
    }
    public static class LogClose
    {
        public static void OnApplicationExit(object sender, EventArgs e)
        {
            try
            {
                string LocalUserName = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                string LogLine = "App close: " + System.DateTime.Now.ToString() + "  " + LocalUserName + System.Environment.NewLine;

                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), LogLine);
            }
            catch (Exception er)
            {
                // If the normal log path fails, the error goes to PeldeFenApplyCal.Log, resolved
                // against the current working directory.
                File.AppendAllText("PeldeFenApplyCal.Log", "Exception while Exiting app: " + er.Message + System.Environment.NewLine);
            }

        }
    }
}
