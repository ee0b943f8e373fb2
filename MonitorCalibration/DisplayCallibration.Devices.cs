/*
 * Holds shared device state for the calibration form: one photometer instance and one Windows
 * Forms timer, both static so every instance of the form uses the same objects. It also defines an
 * event-argument type carrying a pass count and a monitor power state enumeration.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using ConfigFileUtils;
using System.Linq;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.Security.AccessControl;
using System.Security.Principal;
using BrasaToCommon;
using Microsoft.Win32.TaskScheduler;
using System.Media;

namespace MonitorCalibration
{   
    public partial class DisplayCallibration : System.Windows.Forms.Form
    {      

        private static BrasaToCommon.i1d3Photometer i1d3sensor = new BrasaToCommon.i1d3Photometer();
        private static System.Windows.Forms.Timer timerGeneral = new System.Windows.Forms.Timer();
        public class StateArgs : EventArgs
        {
            public int TimesThrough { get; set; }
        }

        public enum MonitorState
        {
            MonitorStateOn = -1,
            MonitorStateOff = 2,
            MonitorStateStandBy = 1
        };


    }
}
