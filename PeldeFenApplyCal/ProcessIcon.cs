/*
 * Runs the tray icon and the calibration cycle. Display puts the icon in the tray and records each
 * display reported by DisplaysInfo in GlobalCalStatus as not calibrated; if a licence key or trial
 * is active, it then calls ApplyCalibrations. ApplyCalibrations writes each stored corrected gamma
 * ramp to its matching display, marks its status and appends to the log. Outcomes are reported
 * through WinForms timers held in static fields, and each balloon handler stops and disposes its
 * timer so it fires once. CheckRAMPTimer keeps calling CheckGammaRAMPUnchanged, which rewrites any
 * ramp found altered.
 */
using System;
using System.Windows.Forms;
using PeldeFenApplyCal.Properties;
using System.Linq;
using BrasaToCommon;
using ConfigFileUtils;
using System.Collections.Generic;
using System.IO;

namespace PeldeFenApplyCal
{
    class ProcessIcon : IDisposable
    {
        public ProcessIcon()
        {
            // Instantiate the NotifyIcon object.
            ni = new NotifyIcon();
            
        }
        /// <summary>
        /// The tray icon itself; it stays visible until Dispose.
        /// </summary>
        NotifyIcon ni;
        /// <summary>
        /// Static so the static tick handlers can stop and dispose them; a new Timer is assigned
        /// each time a balloon is scheduled.
        /// </summary>
        static Timer tm1, tm2;              //used for balloon timing
        static Timer CheckRAMPTimer;
        /// <summary>
        /// Must run before ApplyCalibrations, which looks up the status entries created here.
        /// Set-up errors outside ApplyCalibrations, which catches its own, are shown in a message
        /// box and the app keeps running.
        /// </summary>
        public async void Display()
        {
            try
            {
                // Put the icon in system tray, allow it react to mouse clicks.
                ni.MouseClick += new MouseEventHandler(ni_MouseClick);
                ni.Icon = Resources.favicon;
                ni.Text = "PeldeFen - Radiology Display Calibation";
                ni.Visible = true;

                // Attach a context menu.
                ni.ContextMenuStrip = new ContextMenus().Create();


                DisplaysInfo displayInfo = new DisplaysInfo();
                displayInfo.GetMonitorWin32Info(false);

                // Cleared first so a repeated call does not duplicate entries; each display starts
                // with calApplied false, which becomes true only after its ramp is written.
                GlobalCalStatus.DisplayCalStatus.Clear();

                foreach (DisplayInfoStruct disp in displayInfo.Display)
                {
                    CalStatus cs = new CalStatus();
                    cs.calApplied = false;
                    cs.Display = disp;

                    GlobalCalStatus.DisplayCalStatus.Add(cs);
                }

                LicSubCheck LicActive = LicenceCheck.CheckLicAndSubscription();
                // Calibration is applied when the key is valid or the trial check returns a
                // positive count; with zero or less, only the unlicensed balloon is scheduled.
                if (LicActive.ValidLicKey || LicenceCheck.CheckLicTimeTrial()>0)
                {
                    ApplyCalibrations();
                }
                else
                {
                    //not valid software licence key, notify users
                    tm1 = new Timer();
                    // Shows the unlicensed balloon 20 s after start-up.
                    tm1.Interval = 20000;
                    tm1.Tick += new EventHandler(NotLicencedNotifcation);
                    tm1.Start();
                }

            }
            catch (Exception er)
            {
                System.Windows.Forms.MessageBox.Show(
                    "Exception while setting up PeldeFen: Message: " + er.Message, "PeldeFen Error",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
                               
        }

        private void Form1_Load(object sender, System.EventArgs e)
        {
        }

        // This bit applies the calibrations
        public static void ApplyCalibrations()
        {
            // Log lines are collected here and appended to the log file in one pass at the end, so
            // lines added before an exception are still written.
            List<string> DebugFile = new List<string>();


            try
            {
                bool rampApplied = false;
                // Starts true and only a failed SetDICOMRAMP clears it. Displays with no match or
                // no stored ramp leave it unchanged, so even when nothing is applied the "applied"
                // balloon and the ramp monitor still start.
                bool allCalsApplied = true;
                DebugFile.Add("Started to read configurations. " + System.DateTime.Now.ToLocalTime().ToString());
                //== Load config

                MyConfig myConfig = new MyConfig(Globals.ConfigNames.Normal);
                myConfig.LoadAppSetting();


                DisplaysConfig ConfigDisplays = new DisplaysConfig(Globals.ConfigNames.Normal);
                // Test if config file exists
                if (ConfigDisplays == null)
                {
                    throw new System.ArgumentException("Config file null. Try running PeldeFen-Cal calibration software to generate missing files.", "PeldeFen.Config");
                }

                BrasaToCommon.DisplaysSection ConfigDisplaysSection = ConfigDisplays.GetDisplaySection();

                // Test if config file has display info- this will fail if Displays config file was not found
                if (ConfigDisplaysSection == null)
                {
                    // A missing display section goes to the catch below as a message box and a log
                    // line; no balloon or monitor is scheduled then.
                    throw new System.ArgumentException("No display calibrations to apply. Try calibrating a display with PeldeFen");
                }

                DisplayHistConfig ConfigDisplayHist = new DisplayHistConfig(Globals.ConfigNames.Normal);
                BrasaToCommon.DisplaysHistSection ConfigDisplayHistSec = ConfigDisplayHist.GetDisplayHistorySection();
 
                // == Get display parameters
                BrasaToCommon.DisplaysInfo displayInfo = new BrasaToCommon.DisplaysInfo();

                displayInfo.GetMonitorWin32Info(false);

                //need to save the values as well to allow reverification against current window state after File Save / Load 
                int maxArrayLen = Math.Max(displayInfo.NumMonitors, ConfigDisplaysSection.Displays.Count);
                // One slot per display index, sized to the larger of the connected-monitor count
                // and the stored-display count; only slots of stored displays that are connected
                // get filled.
                BrasaToCommon.GSDF[] TestGSDFCalAppsComp = new BrasaToCommon.GSDF[maxArrayLen];
                // Delay for the applied or not-applied balloon; its handler is attached only after
                // the loop has decided which one applies.
                tm2 = new Timer();
                tm2.Interval = 5000;


                if (ConfigDisplaysSection != null)  //no cals to apply - exit
                {
                    foreach (BrasaToCommon.DisplayConfigElement Display in ConfigDisplaysSection.Displays)
                    {
                        // find the display by Display ID


                        var di = Array.Find(displayInfo.Display, d => d.DisplayID.Equals(Display.DisplayID));
                        // Stored displays with no connected DisplayID match are skipped and do not
                        // affect allCalsApplied.
                        if (di != null)
                        {

                            // A fresh GSDF is created and sized by the bit-depth setting before
                            // the stored ramp is loaded into it by reference.
                            TestGSDFCalAppsComp[di.DisplayIndex] = new BrasaToCommon.GSDF(di);
                            TestGSDFCalAppsComp[di.DisplayIndex].InitGSDFCalcArrayLen(ConfigAppSettings.checkBox8BitDepth == "True"); //8bit depth - range 0-67

                            ConfigDisplays.LoadCorrectedGammaRAMP(di.DisplayID, ref TestGSDFCalAppsComp[di.DisplayIndex]);

                            int ArraySum;

                            // A green channel that sums to zero is treated as having no stored
                            // calibration, and the display is skipped.
                            ArraySum = TestGSDFCalAppsComp[di.DisplayIndex].CorrectedRAMP.Green.Select(x => (int)x).Sum();

    
                            if (ArraySum > 0)
                            {
                                // Overwritten for each display, so only the current display's
                                // result is used.
                                rampApplied = TestGSDFCalAppsComp[di.DisplayIndex].SetDICOMRAMP(TestGSDFCalAppsComp[di.DisplayIndex].CorrectedRAMP);
                                if (rampApplied)
                                {
                                    // Relies on Display having added an entry for this DisplayID;
                                    // without one Find returns null, and the exception ends the
                                    // loop in the catch below.
                                    GlobalCalStatus.DisplayCalStatus.Find(d => d.Display.DisplayID == di.DisplayID).calApplied = true;
                                    DebugFile.Add(rampApplied + " Set Gamma Ramp for " + di.DisplayID);
                                }
                                else
                                {
                                    DebugFile.Add("PeldeFenApplyCal::ApplyCalibrations() Failed to Set Gamma Ramp for " + di.DisplayID + " Display Index : "
                                        + di.DisplayIndex);
                                    
                                    GlobalCalStatus.DisplayCalStatus.Find(d => d.Display.DisplayID == di.DisplayID).calApplied = false;
                                    allCalsApplied = false;
                                }
                            }

                        }
                    }

                    // Success schedules the applied balloon and starts ramp monitoring; any failed
                    // display schedules only the not-applied warning, and no monitoring starts.
                    if (allCalsApplied == true)
                    {
                        tm2.Tick += new EventHandler(CallibrationAppliedNotifcation);
                        tm2.Start();

                        CheckRAMPTimer = new Timer();
                        // First check after 60 s; CheckGammaRAMPUnchanged then lengthens the
                        // interval to 15 min.
                        CheckRAMPTimer.Interval = 60000;        //one min then increase
                        CheckRAMPTimer.Tick += new EventHandler(CheckGammaRAMPUnchanged);
                        CheckRAMPTimer.Start();

                    }
                    else
                    {
                        tm2.Tick += new EventHandler(NoCalsAppliedNotifcation);
                        tm2.Start();
                    }
                }
                else
                {
                    tm2.Tick += new EventHandler(NoCalsAppliedNotifcation);
                    tm2.Start();
                }             
                // Check for months since calibration - show notification


                //== Test for no. months since last calibration

                String setCalibratioReminder;
                int monthsReminder;

                DateTime LastCalDate;
                


                // A reminder is due when the flag is "True" and the last calibration plus the
                // reminder months is before now. For example, with 12 months and a calibration 13
                // months ago, the due date is a month past, so the balloon is scheduled. A
                // non-numeric months value parses to 0, making any past calibration due.
                setCalibratioReminder = ConfigAppSettings.checkBoxSetCalibratioReminder;
                int.TryParse(ConfigAppSettings.comboBoxReminderMonths, out monthsReminder);

                // The last history entry counts as the latest calibration. With no history the
                // date is set one month beyond the reminder period, so an enabled reminder always
                // fires.
                if (ConfigDisplayHistSec.DisplaysHist.Count>0)
                    LastCalDate = DateTime.Parse(ConfigDisplayHistSec.DisplaysHist[ConfigDisplayHistSec.DisplaysHist.Count - 1].CalibrationDate);
                else
                    LastCalDate = System.DateTime.Now.AddMonths(-1* (monthsReminder + 1));

                //calculate recal date, only when the user wants the reminder
                if (setCalibratioReminder == "True" && LastCalDate.AddMonths(monthsReminder) < System.DateTime.Now)
                {
                    // Shows the calibration-due balloon 90 s later, after the 5 s outcome balloon.
                    tm1 = new Timer();
                    tm1.Interval = 90000; //90 secs after
                    tm1.Tick += new EventHandler(CalDueNotifcation);
                    tm1.Start();
                }
            }
            catch (Exception er)
            {
                System.Windows.Forms.MessageBox.Show("Error: " + er.Message, "Exception applying display calibration ",
                                   System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                // The error is also logged, and the log is still written below.
                DebugFile.Add("Exception applying calibrations : " + er.Message);
            }
            // write the log
            try
            {
                // Failures writing the log are ignored, so logging cannot stop the app.
                foreach (string log in DebugFile)
                {
                    System.IO.File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), log + System.Environment.NewLine);                 
                 }
             }

             catch (Exception)
             {
             }

        }
        /// <summary>
        /// Tick handler: for each stored display that is connected and has a non-zero ramp, it
        /// reads the device ramp. If any of the red, green or blue channels differs from the stored
        /// corrected ramp, it writes the stored ramp again and records the result in that display's
        /// status.
        /// </summary>
        public static void CheckGammaRAMPUnchanged(object sender, EventArgs e)
        {
            // Removing and re-adding the same handler keeps one subscription while the interval
            // changes from 60 s to 900 s (15 min); the timer is re-armed before the checks, so it
            // keeps running even if this tick throws.
            CheckRAMPTimer.Tick -= new EventHandler(CheckGammaRAMPUnchanged);
            CheckRAMPTimer.Interval = 900000;               //15 mins
            CheckRAMPTimer.Tick += new EventHandler(CheckGammaRAMPUnchanged);
            CheckRAMPTimer.Start();
            try
            {
                //== Load config

                MyConfig myConfig = new MyConfig(Globals.ConfigNames.Normal);
                myConfig.LoadAppSetting();


                DisplaysConfig ConfigDisplays = new DisplaysConfig(Globals.ConfigNames.Normal);

                BrasaToCommon.DisplaysSection ConfigDisplaysSection = ConfigDisplays.GetDisplaySection();
                // Test if config file has display info- this will fail if Displays config file was not found
                if (ConfigDisplaysSection == null)
                {
                    throw new System.ArgumentException("No display calibrations to apply. Try calibrating a display", "PeldeFen.Cconfig");
                }

                // == Get display parameters
                BrasaToCommon.DisplaysInfo displayInfo = new BrasaToCommon.DisplaysInfo();

                displayInfo.GetMonitorWin32Info(false);

                //need to save the values as well to allow reverification against current window state after File Save / Load 
                int maxArrayLen = Math.Max(displayInfo.NumMonitors, ConfigDisplaysSection.Displays.Count);
                // Rebuilt on every tick, so the current display set and stored config are used.
                BrasaToCommon.GSDF[] TestGSDFCalAppsComp = new BrasaToCommon.GSDF[maxArrayLen];

                if (ConfigDisplaysSection != null)  //no cals to apply - exit
                {
                    // Set only when a reapply succeeds, so one balloon covers all displays
                    // refreshed in this tick, and failed reapplies show none.
                    bool RecalRequired = false;

                    foreach (BrasaToCommon.DisplayConfigElement Display in ConfigDisplaysSection.Displays)
                    {
                        // find the display by Display ID


                        var di = Array.Find(displayInfo.Display, d => d.DisplayID.Equals(Display.DisplayID));
                        if (di != null)
                        {

                            TestGSDFCalAppsComp[di.DisplayIndex] = new BrasaToCommon.GSDF(di);
                            TestGSDFCalAppsComp[di.DisplayIndex].InitGSDFCalcArrayLen(ConfigAppSettings.checkBox8BitDepth == "True"); //8bit depth - range 0-67

                            ConfigDisplays.LoadCorrectedGammaRAMP(di.DisplayID, ref TestGSDFCalAppsComp[di.DisplayIndex]);

                            int ArraySum;

                            ArraySum = TestGSDFCalAppsComp[di.DisplayIndex].CorrectedRAMP.Green.Select(x => (int)x).Sum();

                            if (ArraySum > 0)
                            {

                                TestGSDFCalAppsComp[di.DisplayIndex].GetDeviceGammaRampM();


                                // test if gammaRAMP is the same as corrected RAMP, else reapply as ramp has been changed -
                                // problem is timing. if reapplied before another process finished, then this apply not
                                // applies etc. - so poll the ramp every so often and - do once for slower PCs?

                                if (!(TestGSDFCalAppsComp[di.DisplayIndex].OriginalRamp.Red.SequenceEqual(TestGSDFCalAppsComp[di.DisplayIndex].CorrectedRAMP.Red)
                                && TestGSDFCalAppsComp[di.DisplayIndex].OriginalRamp.Green.SequenceEqual(TestGSDFCalAppsComp[di.DisplayIndex].CorrectedRAMP.Green)
                                && TestGSDFCalAppsComp[di.DisplayIndex].OriginalRamp.Blue.SequenceEqual(TestGSDFCalAppsComp[di.DisplayIndex].CorrectedRAMP.Blue)))
                                {
                                    // Reapplies the stored ramp if any of the three channels
                                    // differs from it. A display connected since start-up gets
                                    // its status entry here.
                                    bool reapplied = TestGSDFCalAppsComp[di.DisplayIndex].SetDICOMRAMP(TestGSDFCalAppsComp[di.DisplayIndex].CorrectedRAMP);
                                    CalStatus cs = GlobalCalStatus.DisplayCalStatus.Find(d => d.Display.DisplayID == di.DisplayID);
                                    if (cs == null) GlobalCalStatus.DisplayCalStatus.Add(cs = new CalStatus { Display = di });
                                    cs.calApplied = reapplied;

                                    if (reapplied) RecalRequired = true;
                                }
                            }

                        }
                    }

                    if (RecalRequired)
                        CallibrationRefreshed();
                }
            }

            catch (Exception gammaException)
            {

                // The dialog shows fixed text; the exception message goes only to the log.
                System.Windows.Forms.MessageBox.Show("Error", "Exception applying display calibration ",
                                                              System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Exception applying calibrations : " + gammaException.Message + System.Environment.NewLine);
            }

        }

        //=============================
        public static void CalDueNotifcation(object sender, EventArgs e)
        {
            // Stops and disposes tm1, so this balloon shows once per scheduling.
            tm1.Stop();                     //stop the timer and dispose  - close the balloons 
            tm1.Dispose();

            NotifyIcon notification = new NotifyIcon()
            {
                Visible = true,
                Icon = Resources.favicon,
                BalloonTipIcon = ToolTipIcon.Info,
                BalloonTipTitle = "SylaNor PeldeFen ",
                BalloonTipText = "Radiology display calibration due"
            };

            // Waits slightly longer than the tip timeout before disposing, because disposing the
            // icon removes its balloon.
            notification.ShowBalloonTip(5000);
            WaitShowingBalloon(6000);

            notification.Dispose();         // release the balloon for next time

        }
        //=============================
        public static void NoCalsAppliedNotifcation(object sender, EventArgs e)
        {
            // Same one-shot pattern, on tm2.
            tm2.Stop();                     //stop the timer and dispose  - close the balloons 
            tm2.Dispose();

            NotifyIcon notification = new NotifyIcon()
            {
                Visible = true,
                Icon = Resources.favicon,
                BalloonTipIcon = ToolTipIcon.Warning,
                BalloonTipTitle = "SylaNor PeldeFen ",
                BalloonTipText = "Radiology display calibrations not applied"
            };

            notification.ShowBalloonTip(5000);
            // Waits 1 s past the 5 s tip timeout before the icon is disposed.
            WaitShowingBalloon(6000);

            notification.Dispose();         // release the balloon for next time

        }

        /// <summary>
        /// Attached in Display when no licence or trial is active; its balloon stays longer and
        /// opens the activation form through ActLic when clicked.
        /// </summary>
        public void NotLicencedNotifcation(object sender, EventArgs e)
        {


            tm1.Stop();                     //stop the timer and dispose  - close the balloons 
            tm1.Dispose();



            string TipText = "Software not licenced - Radiology display calibration Not Applied. ";
            NotifyIcon notification = new NotifyIcon()
            {
                Visible = true,
                Icon = Resources.favicon,
                BalloonTipIcon = ToolTipIcon.Warning,
                BalloonTipTitle = "SylaNor PeldeFen ",
                BalloonTipText = TipText
            };

            notification.BalloonTipClicked += new System.EventHandler(ActLic);

            // 10 s tip; the wait below runs 100 ms longer so the balloon can finish and be
            // clicked.
            notification.ShowBalloonTip(10000);
            WaitShowingBalloon(10100);

            notification.Dispose();         // release the balloon for next time

        }
        //=============================

        //=============================
        public static async void CallibrationAppliedNotifcation(object sender, EventArgs e)
        {

            // The tip text is built in stages, each later case replacing the earlier text. The
            // base message gains the days until the next calibration while that date lies ahead.
            // When the date is past, the overdue message stands alone, and when the key is
            // invalid, the trial message replaces everything.
            tm2.Stop();                     //stop the timer and dispose  - close the balloons 
            tm2.Dispose();

                string TipText = "Radiology display calibration applied. ";
            NotifyIcon notification = new NotifyIcon()
            {
                Visible = true,
                Icon = Resources.favicon,
                BalloonTipIcon = ToolTipIcon.Warning,
                BalloonTipTitle = "SylaNor PeldeFen",
                BalloonTipText = TipText
            };


            int monthsReminder;
            // An unparsable setting gives 0 months, so the due date equals the last calibration
            // date.
            int.TryParse(ConfigAppSettings.comboBoxReminderMonths, out monthsReminder);

            DisplayHistConfig DisplayHistory = new DisplayHistConfig(Globals.ConfigNames.Normal);

            BrasaToCommon.DisplaysHistSection ConfigDisplaysHist = DisplayHistory.GetDisplayHistorySection();
            if (ConfigDisplaysHist.DisplaysHist.Count > 0)
            {
                DateTime LastCalDate = DateTime.Parse(ConfigDisplaysHist.DisplaysHist[ConfigDisplaysHist.DisplaysHist.Count - 1].CalibrationDate);
                // TotalDays is truncated toward zero: 10.7 days left shows as 10, and 0.5 days
                // overdue gives -0.5, which becomes 0 and reads as due in 0 days.
                int DaysRemaining = (int)(LastCalDate.AddMonths(monthsReminder) - DateTime.Now).TotalDays;
                if (DaysRemaining >= 0)
                {
                    TipText = TipText + Environment.NewLine + Environment.NewLine + " Calibration next due in " + DaysRemaining + " days." + Environment.NewLine;
                    notification.BalloonTipIcon = ToolTipIcon.Info;
                }
                else
                {
                    notification.BalloonTipIcon = ToolTipIcon.Warning;
                    // This replaces the "applied" message rather than adding to it.
                    TipText = "Calibration overdue by " + (-DaysRemaining) + " days." +Environment.NewLine;
                }

            }

            // check for active licence and time trial - display info text
            LicSubCheck LicCheck = LicenceCheck.CheckLicAndSubscription();
            if (!LicCheck.ValidLicKey)
            {
                int trialDaysLeft = LicenceCheck.CheckLicTimeTrial();
                // Replaces any date text; the trial count is shown as returned, whatever its
                // value.
                TipText = "Software not licenced - Radiology display calibration applied. " + trialDaysLeft + " days of trial remaining.";
            }




            // Assigned only now, after all cases, overwriting the text set in the initializer.
            notification.BalloonTipText = TipText;

            // Clicking opens the activation form even when the key is valid.
            notification.BalloonTipClicked += new System.EventHandler(ActLic);



            notification.ShowBalloonTip(6000);
            WaitShowingBalloon(6100);

            notification.Dispose();         // release the balloon for next time

        }
        //=============================
        public static void CallibrationRefreshed()
        {


            // Called from CheckGammaRAMPUnchanged on the timer's thread and shown at once, with no
            // timer of its own.
            string TipText = "Radiology display calibration altered by an seperate application. PeldeFen calibration reapplied. ";
            NotifyIcon notification = new NotifyIcon()
            {
                Visible = true,
                Icon = Resources.favicon,
                BalloonTipIcon = ToolTipIcon.Warning,
                BalloonTipTitle = "SylaNor PeldeFen ",
                BalloonTipText = TipText
            };

            notification.ShowBalloonTip(5000);
            // Waits just past the 5-second tip timeout so the balloon shows before the icon is
            // disposed.
            WaitShowingBalloon(5100);


            notification.Dispose();         // release the balloon for next time

        }

        /// <summary>
        /// Opens the form without blocking and keeps no reference, so each click opens a new form.
        /// </summary>
        private static void ActLic(object sender, EventArgs e)
        {
            FormActivateLicence FormAct = new FormActivateLicence();
            FormAct.Show();
        }

        /// <summary>
        /// Waits while the messages go on being handled, so the balloon is drawn and its click
        /// reaches ActLic before the icon is disposed.
        /// </summary>
        static void WaitShowingBalloon(int Milliseconds)
        {
            // Pumps pending messages every 50 ms until the deadline; 6000 ms gives about 120
            // passes. Timer ticks and menu clicks are handled during the wait, so other handlers
            // can run before this returns.
            for (DateTime End = DateTime.Now.AddMilliseconds(Milliseconds); DateTime.Now < End; System.Threading.Thread.Sleep(50))
                Application.DoEvents();
        }

        /// <summary>
        /// Called by the using block in Program.Main once Application.Run returns; it logs an
        /// orderly close and removes the tray icon.
        /// </summary>
        public void Dispose()
        {
            File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(),
                "Orderly close via exit & dispose " + System.DateTime.Now.ToLongDateString() + System.Environment.NewLine);



            ni.Dispose();
        }

        /// <summary>
        /// Left clicks do nothing; right clicks open the attached ContextMenuStrip through
        /// NotifyIcon itself.
        /// </summary>
        private void ni_MouseClick(object sender, MouseEventArgs e)
        {
            // Handle mouse button clicks.
            if (e.Button == MouseButtons.Left)
            {
            }
        }
    }

}
