/*
 * Collects information about the attached displays from three sources and can show a numbered
 * overlay on each screen. GetMonitorWin32Info walks display adapters and their monitors with
 * EnumDisplayDevices and matches each adapter to a graphics card entry from CommonHardwareInfo. It
 * then adds bounds and bit depth from Screen.AllScreens, stores the list in Display and finally
 * calls GetMonitorInfoFromEDID, which reads WmiMonitorID through WMI and the registry EDID block
 * into MonitorInfoFromEDID. The IdentifyScreens overloads read Display, so GetMonitorWin32Info
 * must run first. They open borderless forms kept in IDForms, which a shared 2.4 second timer or a
 * click closes through CloseScreenNumberForms.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Management;
using System.Runtime.InteropServices;

namespace BrasaToCommon {
    public class DisplaysInfo {
        /// <summary>
        /// Set from the count of Screen.AllScreens, not from the length of Display, so the two can
        /// differ.
        /// </summary>
        public int                      NumMonitors;
        /// <summary>
        /// Each entry's DisplayIndex equals its position in this array, because the index is
        /// incremented once per added monitor; IdentifyScreens relies on that.
        /// </summary>
        public DisplayInfoStruct[]      Display;
        /// <summary>
        /// One entry per WmiMonitorID instance; it keeps its previous value, null at first, when
        /// the WMI pass throws.
        /// </summary>
        public MonitorHardwareInfoFromEDID[] MonitorInfoFromEDID;
        /// <summary>
        /// Called with a null device, it enumerates adapters by index; called with an adapter name,
        /// it enumerates that adapter's monitors; it returns false once the index passes the last
        /// device.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern Boolean EnumDisplayDevices(String lpDevice, UInt32 iDevNum, ref DISPLAY_DEVICE lpDisplayDevice, UInt32 dwFlags);

        /// <summary>
        /// Layout for the Win32 call, with fixed-size inline strings; cb must hold the struct size
        /// before each call.
        /// </summary>
        private struct DISPLAY_DEVICE {
            [MarshalAs(UnmanagedType.U4)]
            public int          cb;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string       DeviceName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string       DeviceString;
            [MarshalAs(UnmanagedType.U4)]
            public DisplayDeviceStateFlags  StateFlags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string       DeviceID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string       DeviceKey;
        }

        [Flags()]
        private enum DisplayDeviceStateFlags : int
        {
            /// <summary>The device is part of the desktop.</summary>
            AttachedToDesktop = 0x1,
            /// <summary>
            /// Only a test for any nonzero flag is made on these values.
            /// </summary>
            MultiDriver = 0x2,
            PrimaryDevice = 0x4,
            /// <summary>Represents a pseudo device used to mirror application drawing for remoting or other purposes.</summary>
            MirroringDriver = 0x8,
            /// <summary>The device is VGA compatible.</summary>
            VGACompatible = 0x10,
            /// <summary>The device is removable; it cannot be the primary display.</summary>
            Removable = 0x20,
            /// <summary>The device has more display modes than its output devices support.</summary>
            ModesPruned = 0x8000000,
            Remote = 0x4000000,
            Disconnect = 0x2000000
        }

        /// <summary>
        /// Dynamic binding resolves Length and the indexer at run time. Zero elements, the padding
        /// in WMI name arrays, are skipped, so {65, 66, 0} gives "AB". A fallback string passed in
        /// is indexed as chars, all above zero, so it comes back unchanged.
        /// </summary>
        public static string decUnit16(dynamic unit16Arr) {
            string     sMonitorName;
            sMonitorName = "";

            for (int i = 0; i < unit16Arr.Length; i++) {
                if (unit16Arr[i]>0) 
                    sMonitorName = sMonitorName + Char.ConvertFromUtf32((int)(unit16Arr[i]));
            }

            return sMonitorName;
        }

        /// <summary>
        /// Builds the list locally and assigns it only after every monitor has been read, so a
        /// failure on any one monitor drops the whole pass.
        /// </summary>
        public void GetMonitorInfoFromEDID(bool debug) {
            List<MonitorHardwareInfoFromEDID> individual_MonitorHardwareInfo = new List<MonitorHardwareInfoFromEDID>();

            // Any exception in this block, such as a null Active value or a short EDID array, ends
            // in the catch below.
            try {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"root\WMI", "SELECT * FROM WmiMonitorID"))
                using (ManagementObjectCollection monitors = searcher.Get())
                foreach (ManagementObject mo in monitors) using (mo) {
                    String                     LogFile      = ConfigFileUtils.Common.GetLogFilePath();
                    String                     InstanceName = mo["InstanceName"].ToString();
                    MonitorHardwareInfoFromEDID LocalHardwareInfo = new MonitorHardwareInfoFromEDID();
                    LocalHardwareInfo.Active             = (Boolean)mo["Active"];
                    LocalHardwareInfo.InstanceName       = InstanceName;
                    // When a WMI property is null, the fallback text passes through decUnit16
                    // unchanged and is stored as is.
                    LocalHardwareInfo.ManufacturerName   = decUnit16(mo["ManufacturerName"] != null ? mo["ManufacturerName"] : "No Manufacturer Name").ToString();
                    LocalHardwareInfo.ProductCodeID      = decUnit16(mo["ProductCodeID"] != null ? mo["ProductCodeID"] : "No EDID Product Code").ToString();
                    LocalHardwareInfo.SerialNumberID     = decUnit16(mo["SerialNumberID"] != null ? mo["SerialNumberID"] : "No EDID Serial Number").ToString();
                    // Week and year are stored as their numeric text, not decoded.
                    LocalHardwareInfo.WeekOfManufacture  = (mo["WeekOfManufacture"] != null ? mo["WeekOfManufacture"] : "No EDID Week").ToString();
                    LocalHardwareInfo.YearOfManufacture  = (mo["YearOfManufacture"] != null ? mo["YearOfManufacture"] : "No EDID Year").ToString();
                    LocalHardwareInfo.UserFriendlyName   = decUnit16(mo["UserFriendlyName"] != null ? mo["UserFriendlyName"] : "No EDID Name").ToString();
                    // Drops the last two characters, so "ABC_0" becomes "ABC"; a name shorter than
                    // two characters throws here.
                    InstanceName = InstanceName.Substring(0, InstanceName.Length - 2);
                    if (InstanceName != null && InstanceName.Length > 0) {
                        string basekey = "SYSTEM\\CurrentControlSet\\Enum\\";
                        // The instance path, minus its suffix, names the device key under
                        // HKLM\SYSTEM\CurrentControlSet\Enum.
                        string key = basekey + InstanceName + "\\Device Parameters\\";
                        LocalHardwareInfo.RegisterPath=key; 
                        // Opened read-only; a missing key leaves the WMI data alone.
                        Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key, false);
                        if (rk != null) try {
                            // A monitor with no "edid" value keeps its WMI data only.
                            if (rk.GetValue("edid") is byte[]) {
                                byte[] edid = (byte[])rk.GetValue("edid");
                                int serialNumber = 0;
                                // Bytes 12 to 15 are read as a little-endian 32-bit number, with
                                // byte 15 most significant. With bytes 12..15 = 01 00 00 00, the
                                // loop gives 0, 0, 0, then (0<<8)+1 = 1. A top byte of 0x80 or
                                // more gives a negative int.
                                for (int i = 15; i >= 12; i--) serialNumber = (serialNumber << 8) + edid[i];
                                LocalHardwareInfo.SerialNumberFromEDID = serialNumber.ToString();
                                // EDID bytes 21 and 22 hold the image width and height in
                                // centimetres, so 53 becomes 530 millimetres.
                                LocalHardwareInfo.ScreenSizeCX = edid[21] * 10;
                                LocalHardwareInfo.ScreenSizeCY = edid[22] * 10;
                            }
                        } finally {
                            // Closes the key even when reading the EDID throws; the exception
                            // still reaches the outer catch.
                            rk.Close();
                        }
                    }
                    individual_MonitorHardwareInfo.Add(LocalHardwareInfo);
                    // Dumps every public field of the record through reflection.
                    if (debug) {
                        String LogFilePath = ConfigFileUtils.Common.GetLogFilePath();
                        File.AppendAllText(LogFilePath, Environment.NewLine);
                        File.AppendAllText(LogFilePath, "############### Start GetMonitorInfoFromEDID #############" + Environment.NewLine);
                        foreach (FieldInfo Field in typeof(MonitorHardwareInfoFromEDID).GetFields()) {
                            File.AppendAllText(LogFilePath, "Name: " + Field.Name + " Value: " + Field.GetValue(LocalHardwareInfo) + Environment.NewLine);
                        }
                        File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "############### End GetMonitorInfoFromEDID #############" + Environment.NewLine);
                    }
                }
            } catch (Exception e) {
                // Logs the error and returns before the assignment, so nothing gathered in this
                // call is kept.
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Exception during GetMonitorInfoFromEDID: Message: " + e.Message + Environment.NewLine);
                return;
            }
            MonitorInfoFromEDID = individual_MonitorHardwareInfo.ToArray();
        }

        /// <summary>
        /// Writes the public fields of obj, as listed by objType, between header lines. A struct
        /// arrives boxed. Each write opens and closes the log file, and a failure is logged rather
        /// than thrown.
        /// </summary>
        public void LogObjProperties(Type objType, object obj, String headerText) {
             try {
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), Environment.NewLine);
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "############### Start " + headerText + "  #############" + Environment.NewLine);
                foreach (FieldInfo Field in objType.GetFields()) {
                    File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Name: " + Field.Name + " Value: " + Field.GetValue(obj) + Environment.NewLine);
                }
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "############### End " + headerText + " #############" + Environment.NewLine);
            } catch (Exception e) {
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Exception while running LogObjProperties: " + e.Message + Environment.NewLine);
            }
        }

        /// <summary>
        /// Builds Display in two passes: Win32 enumeration, then Screen data keyed by adapter name.
        /// It always ends by refreshing the EDID data.
        /// </summary>
        public void GetMonitorWin32Info(bool debug) {
            // Gather a reasonable amount of info about the monitors and displays.
            List<DisplayInfoStruct>   individual_DisplayInfo = new List<DisplayInfoStruct>();
            DisplayInfoStruct         di;

            try {
                CommonHardwareInfo   LocalHardwareInfo = new CommonHardwareInfo();
                DISPLAY_DEVICE       d                 = new DISPLAY_DEVICE();
                char[]               charsToTrim       = { '\\', '.' };
                uint                 iDevNum           = 0;      // Adapter device number
                uint                 iMonDevNum        = 0;      // Monitor device number within the adapter device
                int                  iDisplayIndex     = 0;
                int                  iAdapterIndex     = 0;

                // Provides the GraphicsCardWin32VidControlInfo list searched for each adapter
                // below.
                LocalHardwareInfo.Initialise(false);
                // Must be set before the first call or EnumDisplayDevices fails.
                d.cb = Marshal.SizeOf(d);
                while (EnumDisplayDevices(null, iDevNum, ref d, 0)) {
                    if (debug) LogObjProperties(typeof(DISPLAY_DEVICE), d, "EnumDisplayDevices DisplayAdaptor");
                    // Adapters with no state flags are skipped, but iDevNum still advances so
                    // enumeration continues.
                    if ((int)d.StateFlags != 0 ) {
                        iMonDevNum = 0;
                        DISPLAY_DEVICE   md = new DISPLAY_DEVICE();
                        md.cb = Marshal.SizeOf(md);
                        GraphicsCardInfoStruct MatchedCard = new GraphicsCardInfoStruct();
                        // Matches on the card's PNP ID containing the adapter's DeviceID; when
                        // several match, the last one wins.
                        foreach (GraphicsCardInfoStruct card in LocalHardwareInfo.GraphicsCardWin32VidControlInfo) {
                            if (card.PNPDeviceID.Contains(d.DeviceID)) {
                                MatchedCard = card;
                            }
                        }

                        // iMonDevNum restarts for each adapter while iDisplayIndex keeps counting.
                        // Two monitors on adapter 0 and one on adapter 1 get DisplayIndex 0, 1 and
                        // 2.
                        while (EnumDisplayDevices(d.DeviceName, iMonDevNum, ref md, 0)) {
                            DisplayInfoStruct DisplayInfo = new DisplayInfoStruct();

                            DisplayInfo.AdaptorID           = d.DeviceID;
                            // MatchedCard is never null here, since it starts as a new instance, so
                            // the following line covers a null AdapterBitsPerPixel on the matched
                            // controller.
                            if (MatchedCard != null) DisplayInfo.AdapterBitsPerPixel = MatchedCard.AdapterBitsPerPixel != null ? MatchedCard.AdapterBitsPerPixel : "40";
                            if (DisplayInfo.AdapterBitsPerPixel == null) DisplayInfo.AdapterBitsPerPixel = "40";
                            DisplayInfo.AdaptorIndex        = iDevNum;
                            DisplayInfo.AdaptorKey          = d.DeviceKey;
                            DisplayInfo.AdaptorName         = d.DeviceName;
                            DisplayInfo.AdaptorString       = d.DeviceString;
                            DisplayInfo.DisplayID           = md.DeviceID;
                            DisplayInfo.DisplayIndex        = (uint)iDisplayIndex;
                            DisplayInfo.DisplayKey          = md.DeviceKey;
                            DisplayInfo.DisplayName         = md.DeviceName;
                            // Trim removes the set only at the ends, so "\\.\DISPLAY1\Monitor0"
                            // becomes "DISPLAY1\Monitor0".
                            DisplayInfo.DisplayFriendlyName = md.DeviceName.Trim(charsToTrim);
                            DisplayInfo.DisplayString       = md.DeviceString;
                            if (debug) LogObjProperties(typeof(DISPLAY_DEVICE), md, "EnumDisplayDevices Display");
                            individual_DisplayInfo.Add(DisplayInfo);
                            iMonDevNum++;
                            iDisplayIndex++;
                        }
                        iAdapterIndex++;
                    }
                    iDevNum++;
                    d.cb = Marshal.SizeOf(d);
                }
            } catch (Exception e) {
                // The monitors gathered before the failure are still used below.
                MessageBox.Show("Exception while retreiving Monitor Hardware ID . Message: " + e.Message, "MonitorHardwareID Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Add the Screen Info into the same data structure
            di = new DisplayInfoStruct();
            try {
                NumMonitors = Screen.AllScreens.Count();
                // Zero screens goes to the catch, which reports it; Display is still assigned
                // afterwards.
                if (NumMonitors == 0) throw new Exception("Zero displays detected");
                foreach (Screen screen in Screen.AllScreens) {
                    // Find returns the first entry whose adapter name matches, so only the first
                    // monitor of each adapter gets screen data; the others keep empty bounds and
                    // later get no overlay.
                    di = individual_DisplayInfo.Find(x => x.AdaptorName == screen.DeviceName);
                    if (di != null) {
                        di.ScreenBitsPerPixel = screen.BitsPerPixel;
                        di.ScreenBounds       = screen.Bounds;
                        di.ScreenWorkingArea  = screen.WorkingArea;
                        di.ScreenPrimaryScreen= screen.Primary;
                    }
                }
            } catch (Exception e) {
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Debug Message. InitialiseScreenInfo() Exception while gathering Screen info for: Message: " + e.Message + Environment.NewLine);
                MessageBox.Show("Exception while looping through Screen.AllScreens. Message: " + e.Message, "Screen.AllScreens Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Debug Message. InitialiseScreenInfo() Exception while gathering Screen info for: " + di.DisplayName + Environment.NewLine);
            }
            // Assigned whatever the two passes above managed to collect.
            Display = individual_DisplayInfo.ToArray();

            // Runs last, so one call refreshes both arrays.
            GetMonitorInfoFromEDID(debug);
       }
        /// <summary>
        /// A Windows Forms timer, so Tick is raised on the UI thread; the instance shares it across
        /// calls.
        /// </summary>
        Timer TimerFormClose = new Timer();

        /// <summary>
        /// Handles both the timer Tick and clicks on the overlay forms.
        /// </summary>
        void IdentifyScreenClose(object myObject, EventArgs myEventArgs) {
            CloseScreenNumberForms();
        }

        /// <summary>
        /// Stops the timer first so it cannot fire again on closed forms. The null-conditional
        /// skips slots left null for displays without bounds.
        /// </summary>
        public void CloseScreenNumberForms() {
            TimerFormClose.Stop();
            if (IDForms != null) {
                for (int i = 0; i < IDForms.Length; i++) IDForms[i]?.Close();
            }
            IDForms = null;
        }

        Form[] IDForms = null;
        /// <summary>
        /// OneMonitor is a position in Display, which equals its DisplayIndex; the caller must keep
        /// it in range.
        /// </summary>
        public void IdentifyScreens(int OneMonitor, String GrMessage) {
            // The forms of an earlier call still shown go first.
            CloseScreenNumberForms();
            IDForms = new Form[1];
            TimerFormClose.Interval = 2400;
            // Removing the handler before adding it keeps one Tick handler, however many calls.
            TimerFormClose.Tick -= new EventHandler(IdentifyScreenClose);
            TimerFormClose.Tick += new EventHandler(IdentifyScreenClose);
            TimerFormClose.Start();
            IDForms[0] = DispayMonitorNumberOnOneScreen(Display[OneMonitor], GrMessage);
        }

        /// <summary>
        /// Sizes IDForms to Display and fills it by DisplayIndex, which is valid only because
        /// DisplayIndex equals the array position.
        /// </summary>
        public virtual void IdentifyScreens() {
            CloseScreenNumberForms();
            IDForms = new Form[Display.Count()];
            TimerFormClose.Interval = 2400;
            TimerFormClose.Tick -= new EventHandler(IdentifyScreenClose);
            TimerFormClose.Tick += new EventHandler(IdentifyScreenClose);
            TimerFormClose.Start();
            foreach (DisplayInfoStruct di in Display) {
                IDForms[di.DisplayIndex] = DispayMonitorNumberOnOneScreen(di, "");
            }

        }


        

        /// <summary>
        /// Draws a borderless form over the screen's bounds with a ring and the 1-based display
        /// number. CornflowerBlue is the transparency key, so only the drawing shows. Clicking the
        /// form or the picture closes every form. A display with no screen of its own, such as a
        /// mirrored or inactive monitor, gets no form (null).
        /// </summary>
        private Form DispayMonitorNumberOnOneScreen(DisplayInfoStruct di, String Message) {
            // Empty bounds mean no Screen matched this display in GetMonitorWin32Info.
            if (di.ScreenBounds.IsEmpty) return null;
            double      CircleScreenRatio = 0.1;
            // Shown 1-based while DisplayIndex is 0-based.
            string      sScreenIndex      = (di.DisplayIndex + 1).ToString();
            Font        f                 = new Font("Arial", 200F, FontStyle.Bold);
            Font        fm                = new Font("Arial", 20F, FontStyle.Bold);
            Form        ScreenForm        = new Form();
            PointF      MyPoint           = new PointF();
            PointF      MyPointM          = new PointF();
            Rectangle   r                 = new Rectangle();

            ScreenForm.StartPosition      = FormStartPosition.Manual;
            ScreenForm.Name               = di.DisplayIndex.ToString();
            ScreenForm.BackColor          = Color.CornflowerBlue;
            ScreenForm.AllowTransparency  = true;
            ScreenForm.TransparencyKey    = Color.CornflowerBlue;
            ScreenForm.FormBorderStyle    = FormBorderStyle.None;
            ScreenForm.Click += new EventHandler(IdentifyScreenClose);

            // Bounds are in virtual-screen coordinates.
            ScreenForm.Bounds             = di.ScreenBounds;

            PictureBox pb = new PictureBox();
            pb.Click += new EventHandler(IdentifyScreenClose);

            Bitmap     bitmapTemp = new Bitmap(ScreenForm.ClientRectangle.Width, ScreenForm.ClientRectangle.Height);
            // The circle's area tracks a tenth of the screen area. For 1920x1080, sqrt(0.1 *
            // 2073600) = 455.4, giving 455.
            int        dia        = (int)Math.Sqrt(CircleScreenRatio * di.ScreenBounds.Width * di.ScreenBounds.Height);
            Graphics   formGraph  = Graphics.FromImage(bitmapTemp);
            Pen        pcircle    = new Pen(Color.LightSlateGray);

            pcircle.Width = 20;
            formGraph.Clear(Color.CornflowerBlue);

            // Centred in client coordinates, since the form covers the screen. For 1920x1080 with
            // dia 455: X = 960 - 227 = 733 and Y = 540 - 227 = 313.
            r.X = Math.Abs((di.ScreenBounds.Right - di.ScreenBounds.Left)/2) - dia / 2;
            r.Y = Math.Abs((di.ScreenBounds.Bottom - di.ScreenBounds.Top) / 2) - dia / 2;
            r.Width = dia;
            r.Height = dia;

            formGraph.DrawEllipse(pcircle, r);
            pb.Bounds = ScreenForm.ClientRectangle;
            pb.Image = bitmapTemp;
            pb.Parent = ScreenForm;
            ScreenForm.Controls.Add(pb);

            // Drawing continues on the bitmap the picture box already holds; the Refresh after
            // Show repaints it.
            SizeF stringSize = formGraph.MeasureString(sScreenIndex, f);
            MyPoint.X        = Math.Abs((di.ScreenBounds.Right - di.ScreenBounds.Left) / 2) - (int)stringSize.Width / 2;
            MyPoint.Y        = Math.Abs((di.ScreenBounds.Bottom - di.ScreenBounds.Top) / 2) - (int)stringSize.Height / 2;
            formGraph.DrawString(sScreenIndex, f,  Brushes.LightSlateGray, MyPoint.X, MyPoint.Y);

            if (Message.Length > 0) {
                // At 20 point font write the message above the circle in a filled box.
                SizeF    stringSizeM = formGraph.MeasureString(Message, fm);
                MyPointM.X           = Math.Abs((di.ScreenBounds.Right - di.ScreenBounds.Left) / 2) - (int)stringSizeM.Width / 2;
                int  iBoarder         = 20;
                // Places the box so its bottom edge is r.Y - 20: the top is MyPointM.Y - 20, the
                // height is text height + 40, and MyPointM.Y = r.Y - height - 40.
                MyPointM.Y           = r.Y - ((int)stringSizeM.Height + 2* iBoarder);

                Rectangle rm = new Rectangle((int)MyPointM.X - iBoarder, (int)MyPointM.Y- iBoarder, (int)stringSizeM.Width + 2 * iBoarder, (int)stringSizeM.Height + 2 * iBoarder);

                formGraph.FillRectangle(Brushes.LightSlateGray, rm);
                formGraph.DrawString(Message,  fm, Brushes.WhiteSmoke, MyPointM.X, MyPointM.Y);
            }

            // Fonts, pen and graphics can go now; the bitmap must live while the picture box shows
            // it.
            formGraph.Dispose();
            pcircle.Dispose();
            f.Dispose();
            fm.Dispose();
            // The bitmap goes with the form.
            ScreenForm.FormClosed += (sender, e) => bitmapTemp.Dispose();
            ScreenForm.Show();
            ScreenForm.Refresh();
            ScreenForm.Click += new EventHandler(IdentifyScreenClose);

            return ScreenForm;
        }
    }
}
