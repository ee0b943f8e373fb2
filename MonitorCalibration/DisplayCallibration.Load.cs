/*
 * Sets up the calibration form when it loads. It optionally logs environment details, then loads
 * the user config and asks for owner details when the computer name is missing. It then creates
 * the scheduled task and opens the photometer. It lists graphics card, CPU and display details in
 * dataGridDeviceInfo, builds one GSDF per detected monitor and adds config entries for new
 * monitors. Finally it prepares the charts, tooltips, history sections and licence labels. The
 * fields gsdf and displaysInfo are shared with the display-change handler, which rebuilds them.
 * GammaDataArrayStore writes measurements into the gsdf entry at Display.DisplayIndex, so the
 * arrays must exist before any measurement is stored.
 */
using ConfigFileUtils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Security.Principal;
using System.Windows.Forms;
using BrasaToCommon;
using Microsoft.Win32;
using System.Windows.Forms.DataVisualization.Charting;
using System.Configuration;
using MonitorCal;

namespace MonitorCalibration
{
    public partial class DisplayCallibration : Form
    {

        /// <summary>
        /// Runs in four independent try blocks, so a failure in one stage is reported and the later
        /// stages still run. Order matters: displaysInfo must be filled before gsdf is sized, and
        /// gsdf must exist before the luminance arrays and the chart axis use it.
        /// </summary>
        private async void DisplayCallibration_Load(object sender, EventArgs e)
        {


            try
            {
                // Environment logging happens only in debug mode, and any error in it is only
                // logged.
                if (Globals.debug)
                {
                    // WriteAllText replaces the log file, so each debug-mode load starts a fresh
                    // log and later lines append to it.
                    File.WriteAllText(ConfigFileUtils.Common.GetLogFilePath(), "DisplayCallibration_Load() Started: " + DateTime.Now.ToString("dd/MMM/yyyy HH:mm:ss") + Environment.NewLine);
                    File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Environment PeldeFen version: " + Globals.Version + Environment.NewLine);
                    File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Environment MachineName: " + Environment.MachineName + Environment.NewLine);
                    File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Environment OSVersion: " + Environment.OSVersion + Environment.NewLine);
                    File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Environment Application Startup directory: " + Application.StartupPath + Environment.NewLine);
                    File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Environment BaseDirectory: " + AppDomain.CurrentDomain.BaseDirectory + Environment.NewLine);
                    File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Environment CurrentDirectory: " + Environment.CurrentDirectory + Environment.NewLine);
                    File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Environment Is64BitProcess: " + Environment.Is64BitProcess + Environment.NewLine);
                    File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Environment User Name: " + Environment.UserName + Environment.NewLine);
                    File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Windows Identity: " + WindowsIdentity.GetCurrent().Name + Environment.NewLine);
                    // Queries WMI for the operating system caption and logs one line per returned
                    // object.
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher("select Caption from Win32_OperatingSystem");
                    foreach (ManagementObject os in searcher.Get())
                    {
                        File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Environment Win Version: " + os.Properties["Caption"].Value + Environment.NewLine);
                    }

                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Exception while Loading: " + ex.Message + Environment.NewLine);
            }
            // Points the working directory at the executable's folder, so relative file paths used
            // after this resolve there rather than wherever the app was launched from.
            Environment.CurrentDirectory = System.Windows.Forms.Application.StartupPath;

            // The same config object is used both to load settings and, in the owner dialog
            // branch, to save them.
            MyConfig configFile = new MyConfig(Globals.ConfigNames.User);

            try
            {

                // Clears the grid so rows from any earlier load do not remain.
                dataGridDeviceInfo.Rows.Clear();
                // The load result is kept in appStatus and later shown as a status row.
                appStatus.LoadedConfig = configFile.LoadAppSetting();
                // A computer name shorter than three characters counts as unset; for example, ""
                // or "PC" opens the owner dialog.
                if (ConfigAppSettings.ComputerCommonName.Length < 3)
                {
                    // The dialog is filled with the current settings so the user edits the
                    // existing values.
                    OwnerInformation OwnerInfo = new OwnerInformation();
                    OwnerInfo.CompCommonName = ConfigAppSettings.ComputerCommonName;
                    OwnerInfo.ComLocation = ConfigAppSettings.ComputerLocation;
                    OwnerInfo.OwnerAdress = ConfigAppSettings.OwnerAddress;
                    OwnerInfo.OwnerName = ConfigAppSettings.OwnerName;


                    if (ConfigAppSettings.ComputerCommonName.Length < 3)
                    {
                        // Settings change only when the user confirms. On cancel nothing is saved,
                        // so the same check opens the dialog again on the next load.
                        if (OwnerInfo.ShowDialog() == DialogResult.OK)
                        {
                            // Updates the in-memory settings and the form's text boxes, then
                            // writes each of the four keys to the user config so they survive a
                            // restart.
                            ConfigAppSettings.ComputerCommonName = OwnerInfo.CompCommonName;
                            ConfigAppSettings.ComputerLocation = OwnerInfo.ComLocation;
                            ConfigAppSettings.OwnerAddress = OwnerInfo.OwnerAdress;
                            ConfigAppSettings.OwnerName = OwnerInfo.OwnerName;
                            textBoxComputerCommonName.Text = OwnerInfo.CompCommonName;
                            textBoxComputerLocation.Text = OwnerInfo.ComLocation;
                            textBoxOwnerName.Text = OwnerInfo.OwnerName;
                            textBoxOwnerAddress.Text = OwnerInfo.OwnerAdress;
                            configFile.AddUpdateAppSettings(ConfigConstants.ComputerCommonName.Key, OwnerInfo.CompCommonName);
                            configFile.AddUpdateAppSettings(ConfigConstants.ComputerLocation.Key, OwnerInfo.ComLocation);
                            configFile.AddUpdateAppSettings(ConfigConstants.OwnerName.Key, OwnerInfo.OwnerName);
                            configFile.AddUpdateAppSettings(ConfigConstants.OwnerAddress.Key, OwnerInfo.OwnerAdress);

                        }
                    }

                }
                // Status rows are appended at the bottom. Device info rows inserted later at index
                // 0 appear above them.
                dataGridDeviceInfo.Rows.Add("Status Message", "Config Loaded", appStatus.LoadedConfig.ToString());
                // The .NET version string comes from the registry through the helper and is shown
                // as the next status row.
                appStatus.DotNetVersion = CommonSoftwareInfo.Get45or451FromRegistry();
                dataGridDeviceInfo.Rows.Add("Status Message", ".Net version", appStatus.DotNetVersion);


            }
            catch (Exception ex)
            {
                // Any failure in loading the config or in the owner dialog is logged and shown,
                // and loading continues with the scheduled task.
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Debug Message. DisplayCallibration_Load() Exception while Loading app: " + ex.Message + Environment.NewLine);
                MessageBox.Show("Exception while Loading app: " + ex.Message, "Exception while loading.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


            try
            {
                // The result is stored before the row is added, so the row shows the value just
                // returned.
                appStatus.CreatedScheduledTask = new CalTaskScheduler().TaskSchedulerLoadCalAp();
                dataGridDeviceInfo.Rows.Add("Status Message", "Scheduled task creation", appStatus.CreatedScheduledTask.ToString());
            }
            catch (Exception ex)
            {
                // The assignment above did not complete, so this row shows whatever value
                // CreatedScheduledTask held before the attempt.
                dataGridDeviceInfo.Rows.Add("Status Message", "Scheduled task creation", appStatus.CreatedScheduledTask.ToString());
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Debug Message. DisplayCallibration_Load() Exception while creating scheduled task. Check sufficient admin privileges. Message: " + ex.Message + Environment.NewLine);
                MessageBox.Show("Exception while creating scheduled task. Check sufficient admin privileges. Message: " + ex.Message, "Scheduled task exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


            try
            {

                //Here i1Display3 photmeter is opened
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Debug Message. DisplayCallibration_Load() Start Hardware.Initialise() " + Environment.NewLine);
                // The photometer calibration drop-down is refreshed only when the photometer opens
                // successfully.
                if (i1d3sensor.OpenPhotometer(false)) updatePhotometerCalDropDown();

                // Hardware is kept in a field and first used here to fill the graphics card and
                // CPU sections of the grid.
                Hardware = new CommonHardwareInfo();
                Hardware.Initialise(Globals.debug);
                if (Hardware != null) UpdateGraphicsCardInfoTable(Hardware);
                if (Hardware.CPUHardwareInfo != null) UpdateCPUInfoTable(Hardware.CPUHardwareInfo);

                // Monitor enumeration must run before the selectors, the GSDF array and the
                // display config entries are built, because all of them size themselves from it.
                displaysInfo = new DisplaysInfo();
                if (Globals.debug) File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Debug Message. DisplayCallibration_Load() Start displayInfo.InitialiseScreenInfo()" + Environment.NewLine);
                displaysInfo.GetMonitorWin32Info(Globals.debug);
                if (Globals.debug) File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Debug Message. DisplayCallibration_Load() Completed displayInfo.InitialiseScreenInfo() " + Environment.NewLine);
                // Removing the handler before adding it leaves exactly one subscription even if
                // the load handler runs again. Removing a handler that is not attached does
                // nothing.
                SystemEvents.DisplaySettingsChanged -= new EventHandler(SystemEvents_DisplaySettingsChanged);
                SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingsChanged);

                UpdateDisplayInfoTable(displaysInfo);
                // Sets the gamma measurement timer to tick every 200 ms.
                MeasureGammaTimer.Interval = 200;

                // Selector entries are one-based; for example, DisplayIndex 0 appears as "1".
                foreach (DisplayInfoStruct thisDisplay in displaysInfo.Display)
                {
                    ComboBoxDisplaySelector.Items.Add((thisDisplay.DisplayIndex + 1).ToString());
                    comboBoxSelectDisplayCalFactors.Items.Add((thisDisplay.DisplayIndex + 1).ToString());
                }

                //Get the Cal factor file settings from display config file.

                if (Globals.debug) File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Debug Message. DisplayCallibration_Load. Start GetDisplayConfiguration()" + Environment.NewLine);

                // If the display section is missing it is created and then read back, so
                // DisplaySect is not null below.
                DisplaysConfig DiplayConf = new DisplaysConfig(Globals.ConfigNames.User);
                DisplaysSection DisplaySect;
                DisplaySect = DiplayConf.GetDisplaySection();
                if (DisplaySect == null)
                {
                    DiplayConf.AddDisplaySection();
                    DisplaySect = DiplayConf.GetDisplaySection();
                }

                // gsdf is indexed by monitor position, so gsdf[i] pairs with
                // displaysInfo.Display[i].
                gsdf = new GSDF[displaysInfo.NumMonitors];
                for (int i = 0; i < displaysInfo.NumMonitors; i++)
                {
                    gsdf[i] = new GSDF(displaysInfo.Display[i]);

                    // The LUT write test result for each display is added as a status row, named
                    // by its friendly name.
                    if (gsdf[i].CheckCanWriteDICOMRAMP()) dataGridDeviceInfo.Rows.Add("Status Message", "LUT Write Test", "Passed for :" + displaysInfo.Display[i].DisplayFriendlyName);
                    else dataGridDeviceInfo.Rows.Add("Status Message", "LUT Write Test", "Failed for :" + displaysInfo.Display[i].DisplayFriendlyName);
                    // The 8-bit setting is compared with the exact string "True", so "true" or an
                    // empty value counts as off.
                    gsdf[i].InitGSDFCalcArrayLen(ConfigAppSettings.checkBox8BitDepth == "True");


                }

                for (int i = 0; i < displaysInfo.NumMonitors; i++)
                {
                    // Config entries are matched by count, not by DisplayID. For example, with 2
                    // saved entries and 3 monitors only i = 2 adds an entry, using gsdf[2]'s
                    // DisplayID and the DisplayVar defaults with empty gamma ramps.
                    if ((i + 1) > DisplaySect.Displays.Count)
                    {
                        DisplayConfigElement DisplayConf = new DisplayConfigElement();
                        DisplayConf.DisplayID = gsdf[i].ThisDisplay.DisplayID;
                        DisplayConf.Lamb = DisplayVar.Lamb.Value;
                        DisplayConf.Lmax = DisplayVar.Lmax.Value;
                        DisplayConf.Lmin = DisplayVar.Lmin.Value;
                        DisplayConf.PhotometerCalType = DisplayVar.PhotometerCalType.Value;
                        DisplayConf.GammaRAMPred = "";
                        DisplayConf.GammaRAMPgreen = "";
                        DisplayConf.GammaRAMPblue = "";

                        DiplayConf.AddDisplayConfElement(DisplayConf);
                        // Makes the next read of DisplaysSection come from the file, so it
                        // includes the entry just added.
                        ConfigurationManager.RefreshSection("DisplaysSection");
                    }

                }
                if (Globals.debug) File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Debug Message. DisplayCallibration_Load() Finish GetDisplayConfiguration()" + Environment.NewLine);

                //Declare arrays to hold the cal data
                for (int i = 0; i < displaysInfo.NumMonitors; i++)
                {
                    // The calibration and check arrays are sized to the patch counts of the
                    // selected patch sets. GammaDataArrayStore indexes them by sample, so a sample
                    // must stay below these lengths.
                    gsdf[i].Cal.InitialiseLumData(Patches.Set()[SelectedGreyPatchCalSet].GreyPatchs.Length);
                    gsdf[i].Check.InitialiseLumData(Patches.Set()[SelectedGreyPatchCheckSet].GreyPatchs.Length);
                    // The per-display 8-bit flag uses the same exact "True" comparison as the
                    // array length set earlier.
                    gsdf[i].OptimisedFor8Bit = ConfigAppSettings.checkBox8BitDepth == "True";
                }


                if (Globals.debug) File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Debug Message.DisplayCallibration_Load. Start SetControlsFromConfig()" + Environment.NewLine);


                if (Globals.debug) File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Debug Message. DisplayCallibration_Load. Finish SetControlsFromConfig()" + Environment.NewLine);

                // Each chart gets a blank series spanning the two given points before any data
                // arrive.
                ChartAddBlankSeries(ref ChartLuminance, new PointF(0.1f, 0.1f), new PointF(255, 350));
                ChartLuminance.ChartAreas["ChartArea1"].AxisX.MajorGrid.Enabled = true;
                //Max X should be number of patches; will default overide so need resetting.
                ChartLuminance.ChartAreas["ChartArea1"].AxisX.Maximum = gsdf[Display.DisplayIndex].GammaCorrectionPairs;
                //Set the interval to the grayscale steps (255-1)/(17-1) = 15
                ChartLuminance.ChartAreas["ChartArea1"].AxisX.MajorGrid.Interval = 15;
                // Grid lines, tick marks and labels share interval 15 and offset 0, so they line
                // up at 0, 15, 30 and so on up to 255.
                ChartLuminance.ChartAreas["ChartArea1"].AxisX.MajorGrid.IntervalOffset = 0;
                ChartLuminance.ChartAreas["ChartArea1"].AxisX.MajorTickMark.Interval = 15;
                ChartLuminance.ChartAreas["ChartArea1"].AxisX.MajorTickMark.IntervalOffset = 0;
                ChartLuminance.ChartAreas["ChartArea1"].AxisX.MajorTickMark.Enabled = true;
                ChartLuminance.ChartAreas["ChartArea1"].AxisX.LabelStyle.Interval = 15;
                ChartLuminance.ChartAreas["ChartArea1"].AxisX.LabelStyle.IntervalOffset = 0;

                // The contrast response, JND error and colour charts get their own blank series
                // with their own ranges.
                ChartAddBlankSeries(ref chartContrastResponse, new PointF(0.1f, 0.1f), new PointF(800, 1000));
                ChartAddBlankSeries(ref chartJNDEr, new PointF(0f, 0f), new PointF(255, 10));

                ChartAddBlankSeries(ref chartColour, new PointF(0.150f, 0.420f), new PointF(0.25f, 0.52f));



                // Fills the calibration and history grids from the data available so far.
                UpdateCalDataGrid();
                UpdateHistoryDataGrid();
                // One tooltip instance serves every control. Setting AutomaticDelay after
                // InitialDelay recomputes InitialDelay, AutoPopDelay and ReshowDelay from it. The
                // tips therefore appear after 200 ms and stay for 2000 ms.
                System.Windows.Forms.ToolTip ToolTip1 = new System.Windows.Forms.ToolTip();
                ToolTip1.ShowAlways = true;
                ToolTip1.InitialDelay = 200;
                ToolTip1.AutomaticDelay = 200;
                ToolTip1.SetToolTip(ComboBoxDisplaySelector, "Select display to calibrate.");
                ToolTip1.SetToolTip(buttonPrintReport, "Print report");
                ToolTip1.SetToolTip(buttonActivateForm, "Activate Licence to ensure calibration permanently applied");
                ToolTip1.SetToolTip(buttonMeasureSingleIlluminance, "Measurement light falling on display.");
                ToolTip1.SetToolTip(buttonShowTestImage, "Display test image for visual check of display performance.");
                ToolTip1.SetToolTip(buttonIlluminance, "Illuminance: The amount of light falling onto photometer. Rotate diffusor on photometer to cover lens.");
                ToolTip1.SetToolTip(buttonMeasureAmbientLuminance, "Luminance: The amount of light emitted from. Measure holding photmeter 15 cm off powered off display with photometer facing display.");
                ToolTip1.SetToolTip(textBoxLamb, "The ambient Luminance of display with display switched off");
                ToolTip1.SetToolTip(labelLamb, "The ambient Luminance of display with display switched off");
                ToolTip1.SetToolTip(textBoxLmin, "Set the minimum display black level Luminance excluding ambient luminance. Leave blank to use minimum brightness");
                ToolTip1.SetToolTip(labelLumMin, "Set the minimum display black level Luminance excluding ambient luminance. Leave blank to use minimum brightness");
                ToolTip1.SetToolTip(textBoxLmax, "Set the maximum white level Luminance excluding ambient luminance or leave blank to use maximum brightness");
                ToolTip1.SetToolTip(labelLumMax, "Set the maximum white level Luminance excluding ambient luminance or leave blank to use maximum brightness");


                // Makes sure the calibration, illuminance and uniformity history sections exist
                // before the controls are set from config.
                CheckAddCalHistorySection();
                CheckAddIlluminanceHistorySection();
                CheckAddUniformityHistorySection();

                // Runs after the GSDF objects, charts and history sections are ready.
                SetControlsFromConfig();

                //Customer subcription
                string Descript = LicDataServices.ProcessDecryption(ConfigAppSettings.SubscriptionData, Globals.key);

                // The licence and subscription check result decides which licence buttons and
                // labels are shown.
                LicSubCheck Lic = LicenceCheck.CheckLicAndSubscription();
                updateLicenceLabels(Lic);

            }
            catch (Exception ex)
            {
                // The message box also shows the inner exception, which the log line leaves out.
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Exception while setting defaults. Message: " + ex.Message + Environment.NewLine);
                MessageBox.Show("Message: " + ex.Message + " Inner: " + ex.InnerException, "Exception while setting defaults", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Logged on every load, whether or not debug is on and whether or not a stage failed.
            File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "DisplayCallibration_Load() Completed" + Environment.NewLine);

        }

        /// <summary>
        /// Holds the most recent display-change notification icon so the next change can dispose it
        /// before showing a new one.
        /// </summary>
        NotifyIcon DisplayChangeNotification;

        /// <summary>
        /// Re-enumerates monitors after a display settings change and rebuilds the GSDF array and
        /// the two selectors from the new list.
        /// </summary>
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {

            // Only the icon of the latest change is kept.
            DisplayChangeNotification?.Dispose();
            // The new icon is stored in the field and also kept locally to show the balloon.
            NotifyIcon notification = DisplayChangeNotification = new NotifyIcon()
            {
                Visible = true,
                BalloonTipIcon = ToolTipIcon.Info,
                BalloonTipTitle = "SylaNor PeldeFen ",
                BalloonTipText = "Updating App with display changes"
            };

            // Asks for the balloon to be shown for 5000 ms.
            notification.ShowBalloonTip(5000);

            // Updates displaysInfo in place, so NumMonitors and Display reflect the new layout
            // before the GSDF array is resized.
            displaysInfo.GetMonitorWin32Info(Globals.debug);

            // One GSDF per detected monitor, as at load: a display new at its index gets its own.
            Array.Resize(ref gsdf, displaysInfo.NumMonitors);
            for (int i = 0; i < displaysInfo.NumMonitors; i++)
            {
                // An existing GSDF is kept only when the monitor at the same index has the same
                // DisplayID. For example, with monitors A and B, if B is replaced by C at index 1,
                // gsdf[0] is kept and gsdf[1] is rebuilt. Slots added by Array.Resize are null and
                // are always rebuilt.
                if (gsdf[i] != null && gsdf[i].ThisDisplay.DisplayID == displaysInfo.Display[i].DisplayID) continue;
                gsdf[i] = new GSDF(displaysInfo.Display[i]);
                gsdf[i].InitGSDFCalcArrayLen(ConfigAppSettings.checkBox8BitDepth == "True");
            }

            // Both selectors are cleared and refilled, so their items follow the new monitor order
            // with one-based labels.
            ComboBoxDisplaySelector.Items.Clear();
            comboBoxSelectDisplayCalFactors.Items.Clear();
            foreach (DisplayInfoStruct thisDisplay in displaysInfo.Display)
            {
                ComboBoxDisplaySelector.Items.Add((thisDisplay.DisplayIndex + 1).ToString());
                comboBoxSelectDisplayCalFactors.Items.Add((thisDisplay.DisplayIndex + 1).ToString());
            }
            // Selecting index 0 needs at least one item in each list and may raise the selectors'
            // change events.
            ComboBoxDisplaySelector.SelectedIndex = 0;
            comboBoxSelectDisplayCalFactors.SelectedIndex = 0;

        }

        /// <summary>
        /// The two ValidLicKey checks are opposites, so exactly one branch runs. The post-to-web
        /// button ends up shown only for a valid key with SubScription equal to IsSubscription.No
        /// and is hidden in every other case.
        /// </summary>
        public void updateLicenceLabels(LicSubCheck LicVal)
        {
            if (LicVal.ValidLicKey)
            {
                this.Text = "SylaNor Display Calibration (Licenced) Version :1.5.23";
                toolStripStatusLabelLic.Text = "Software Licenced.";
                buttonActivateForm.Hide();
                buttonRevokeLicence.Show();
                buttonPostToWeb.Hide();
            }
            if (!LicVal.ValidLicKey)
            {
                this.Text = "SylaNor Display Calibration (Unlicenced) Version :1.5.23";
                toolStripStatusLabelLic.Text = "Software unlicenced. Calibrations will not be retained after trial period ends.";
                buttonActivateForm.Show();
                buttonPostToWeb.Hide();
            }

            if (LicVal.ValidLicKey && LicVal.SubScription == IsSubscription.No)
            {
                buttonPostToWeb.Show();
            }

        }

        /// <summary>
        /// Each card's rows are inserted at the top in reverse, so the header ends up above them:
        /// header, Device ID, Video Processor, Monocrome, Driver Version, Bits per pixel. The last
        /// card listed ends up first.
        /// </summary>
        void UpdateGraphicsCardInfoTable(CommonHardwareInfo HrdWrI)
        {

            
            foreach (var item in HrdWrI.GraphicsCardWin32VidControlInfo)
            {
                dataGridDeviceInfo.Rows.Insert(0, new object[] { item.Name, "Bits per pixel", item.AdapterBitsPerPixel });
                dataGridDeviceInfo.Rows.Insert(0, new object[] { item.Name, "Driver Version", item.DriverVersion });
                dataGridDeviceInfo.Rows.Insert(0, new object[] { item.Name, "Monocrome", item.Monochrome });
                dataGridDeviceInfo.Rows.Insert(0, new object[] { item.Name, "Video Processor", item.VideoProcessor });
                dataGridDeviceInfo.Rows.Insert(0, new object[] { item.Name, "Device ID", item.DeviceID });
                dataGridDeviceInfo.Rows.Insert(0, new object[] { "**Graphics Card**", "", "" });
            }
        }

        /// <summary>
        /// Errors while building the display rows are only logged, so any rows already inserted
        /// stay in the grid.
        /// </summary>
        void UpdateDisplayInfoTable(DisplaysInfo di)
        {
            try
            {
                // Sorting descending and then inserting at the top puts displays in ascending name
                // order. For example, names B and A are processed as B then A, so A's block ends
                // up above B's.
                foreach (var item in di.Display.OrderByDescending(x => x.DisplayFriendlyName))
                {
                    dataGridDeviceInfo.Rows.Insert(0, new object[] { item.DisplayFriendlyName.ToString(), "Adapter Bits Per Pixel", item.AdapterBitsPerPixel.ToString() });
                    dataGridDeviceInfo.Rows.Insert(0, new object[] { item.DisplayFriendlyName.ToString(), "Bounds", item.ScreenBounds.ToString() ?? "Not stated" });
                    // The null-conditional operator with a fallback shows "Not stated" when the
                    // adapter or ID value is null.
                    dataGridDeviceInfo.Rows.Insert(0, new object[] { item.DisplayFriendlyName.ToString(), "Adapter", item.AdaptorString?.ToString() ?? "Not stated" });
                    dataGridDeviceInfo.Rows.Insert(0, new object[] { item.DisplayFriendlyName.ToString(), "Adapter ID", item.AdaptorID?.ToString() ?? "Not stated" });
                    dataGridDeviceInfo.Rows.Insert(0, new object[] { item.DisplayFriendlyName.ToString(), "Display ID", item.DisplayID?.ToString() ?? "Not stated" });
                    dataGridDeviceInfo.Rows.Insert(0, new object[] { "**Display**", "", "" });
                }

                // The EDID blocks are inserted after the display blocks, so they appear above them
                // at the top of the grid.
                foreach (var item in di.MonitorInfoFromEDID.OrderByDescending(x => x.UserFriendlyName))
                {
                    dataGridDeviceInfo.Rows.Insert(0, new object[] { item.UserFriendlyName.ToString(), "Serial Number From EDID", item.SerialNumberFromEDID.ToString() ?? "Not stated" });
                    //1.5.12 Take advantage of EDID id from display to link associated serial number.  
                    dataGridDeviceInfo.Rows.Insert(0, new object[] { item.UserFriendlyName.ToString(), "Serial Number ID", item.SerialNumberID.ToString(), "Display ID" });
                    dataGridDeviceInfo.Rows.Insert(0, new object[] { item.UserFriendlyName.ToString(), "Week of Manufacture", item.WeekOfManufacture.ToString() ?? "Not stated" });
                    dataGridDeviceInfo.Rows.Insert(0, new object[] { item.UserFriendlyName.ToString(), "Year of Manufacture", item.YearOfManufacture.ToString() ?? "Not stated" });
                    dataGridDeviceInfo.Rows.Insert(0, new object[] { item.UserFriendlyName.ToString(), "Screen Size CY", item.ScreenSizeCY.ToString() ?? "Not stated" });
                    dataGridDeviceInfo.Rows.Insert(0, new object[] { item.UserFriendlyName.ToString(), "Screen Size CX", item.ScreenSizeCX.ToString() ?? "Not stated" });
                    dataGridDeviceInfo.Rows.Insert(0, new object[] { item.UserFriendlyName.ToString(), "Product Code ID", item.ProductCodeID.ToString() ?? "Not stated" });
                    dataGridDeviceInfo.Rows.Insert(0, new object[] { item.UserFriendlyName.ToString(), "Manufacturer", item.ManufacturerName.ToString() ?? "Not stated" });
                    dataGridDeviceInfo.Rows.Insert(0, new object[] { "**Display VISA Info**", "", "" });

                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Debug Message. UpdateDisplayInfoTable() Exception: " + ex.Message + Environment.NewLine);
            }

        }

        /// <summary>
        /// Rows go in at the top and the header is inserted last, so it sits above the items, which
        /// appear in reverse. For example, [a, b] displays as header, b, a.
        /// </summary>
        void UpdateCPUInfoTable(List<HarwareKVP> HrdWrI)
        {
            foreach (var item in HrdWrI)
            {
                dataGridDeviceInfo.Rows.Insert(0, new object[] { "CPU", item.component, item.info });
            }
            dataGridDeviceInfo.Rows.Insert(0, new object[] { "**CPU Info**", "", "" });
        }


        /// <summary>
        /// Stores one photometer reading at position sample in the gsdf entry at
        /// Display.DisplayIndex. CheckPhase picks the Check arrays when true and the Cal arrays
        /// when false. Both branches store the same set of values.
        /// </summary>
        void GammaDataArrayStore(int sample, int DDL, i1d3Photometer.i1d3XYZCIE1931 XYZ, i1d3Photometer.i1d3YxyCIE1931 Yxy, i1d3Photometer.RGBCIE1931 RGB1931, bool CheckPhase)
        {
            i1d3Photometer.UVDashCIE1976 uvDash;

            // Check and Cal keep separate arrays, so a check run does not overwrite the
            // calibration data.
            if (CheckPhase)
            {
                gsdf[Display.DisplayIndex].Check.DDL[sample] = DDL;
                gsdf[Display.DisplayIndex].Check.Luminance[sample] = Yxy.Y;
                // The reading is converted from CIE 1931 XYZ to CIE 1976 u'v' before its distance
                // from the fixed point (0.19783, 0.46833) is computed.
                uvDash = i1d3Photometer.ConvertCIE1931XYZtoUVDashCIE1976(XYZ);
                // The distance is the Euclidean distance in u'v' and is stored only when Y is at
                // least 5. For example, Y = 3 stores NaN.
                if (Yxy.Y >= 5) gsdf[Display.DisplayIndex].Check.ColorDistD65[sample] = Math.Sqrt((uvDash.u_ - 0.19783) * (uvDash.u_ - 0.19783) + (uvDash.v_ - 0.46833) * (uvDash.v_ - 0.46833));
                else gsdf[Display.DisplayIndex].Check.ColorDistD65[sample] = double.NaN; //small Luminance values cause very large color differences
                // The raw XYZ, Yxy, RGB and u'v' values are kept at the same index as the DDL and
                // luminance.
                gsdf[Display.DisplayIndex].Check.XYZ[sample] = XYZ;
                gsdf[Display.DisplayIndex].Check.Yxy[sample] = Yxy;
                gsdf[Display.DisplayIndex].Check.RGBCIE[sample] = RGB1931;
                gsdf[Display.DisplayIndex].Check.uvDash[sample] = uvDash;
            }
            else
            {

                // Same as the check branch but writes into the calibration arrays, which
                // InitialiseLumData sized from the calibration patch set.
                gsdf[Display.DisplayIndex].Cal.DDL[sample] = DDL;
                gsdf[Display.DisplayIndex].Cal.Luminance[sample] = Yxy.Y;
                uvDash = i1d3Photometer.ConvertCIE1931XYZtoUVDashCIE1976(XYZ);
                // Uses the same Y >= 5 threshold and reference point as the check branch, so
                // calibration and check distances can be compared.
                if (Yxy.Y >= 5) gsdf[Display.DisplayIndex].Cal.ColorDistD65[sample] = Math.Sqrt((uvDash.u_ - 0.19783) * (uvDash.u_ - 0.19783) + (uvDash.v_ - 0.46833) * (uvDash.v_ - 0.46833));
                else gsdf[Display.DisplayIndex].Cal.ColorDistD65[sample] = double.NaN; //small Luminance values cause very large color differences
                // The stored values stay aligned by sample with the DDL and luminance arrays
                // written above.
                gsdf[Display.DisplayIndex].Cal.XYZ[sample] = XYZ;
                gsdf[Display.DisplayIndex].Cal.Yxy[sample] = Yxy;

                gsdf[Display.DisplayIndex].Cal.RGBCIE[sample] = RGB1931;
                gsdf[Display.DisplayIndex].Cal.uvDash[sample] = uvDash;
            }
        }

    }
}
