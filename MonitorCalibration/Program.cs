using System;
using System.Linq;
using System.Windows.Forms;
using BrasaToCommon;

namespace MonitorCalibration
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Globals.debug = args.Contains("d"); // e.g. d
            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new DisplayCallibration());
        }
    }
}
