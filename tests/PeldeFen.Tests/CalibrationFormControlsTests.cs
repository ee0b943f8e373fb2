/*
 * Drives DisplayCallibration's controls by reflection: each test finds a private button, box or
 * grid by its field name, clicks or sets it, then reads the window's gsdf state, the config files
 * and the recorded message boxes. The constructor saves and deletes the config and Report.bin,
 * points three environment variables into a temp folder, installs a synchronization context that
 * posts to this thread, starts a timer that records and closes modal boxes, and opens the window;
 * Dispose undoes each of these. Waits pump the message loop with Application.DoEvents, because the
 * handlers' awaits resume through that context.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using BrasaToCommon;
using ConfigFileUtils;
using Microsoft.Reporting.WinForms;
using MonitorCal;
using MonitorCalibration;
using Xunit;
using static BrasaToCommon.Globals;

namespace PeldeFen.Tests
{
    // The calibration window's setup, report, history and licence controls, each clicked on a window
    // opened as the program opens it, over the display and photometer stand-ins (40 lux in the room).
    public class CalibrationFormControlsTests : IDisposable
    {
        // a fresh config file and Report.bin (put back after), and a display state, colorimeter
        // settings and task folder of the test's own
        readonly string Tmp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        /// <summary>
        /// The program reads these files at start. Both are deleted in the constructor, so each
        /// window opens as on a first run.
        /// </summary>
        readonly string[] Kept = { MyConfig.GetConfigFileName(ConfigNames.BrasaTo), Path.Combine(Common.GetDataDirPath(), "Report.bin") };
        readonly byte[][] Saved;
        readonly string[] Vars = { "TASKSCHEDULER_DIR", "PELDEFEN_DISPLAY_STATE", "PELDEFEN_COLORIMETER_SETTINGS" };
        readonly string[] VarsBefore;
        string StateFile => Path.Combine(Tmp, Vars[1]);
        string SettingsFile => Path.Combine(Tmp, Vars[2]);
        // "caption: text" of each message box shown, which the timer closes
        readonly List<string> Boxes = new List<string>();
        readonly System.Windows.Forms.Timer Closer = new System.Windows.Forms.Timer { Interval = 200 };
        DisplayCallibration Form;
        readonly SynchronizationContext ContextBefore = SynchronizationContext.Current;

        public CalibrationFormControlsTests()
        {
            // Read before the delete on the next line. A null entry marks a file that did not
            // exist, and Dispose deletes that file instead of writing it back.
            Saved = Kept.Select(f => File.Exists(f) ? File.ReadAllBytes(f) : null).ToArray();
            Array.ForEach(Kept, File.Delete);
            VarsBefore = Vars.Select(Environment.GetEnvironmentVariable).ToArray();
            // Each variable names a path of the same name inside Tmp; for example,
            // PELDEFEN_DISPLAY_STATE becomes Tmp/PELDEFEN_DISPLAY_STATE, which is the path
            // StateFile and SettingsFile rebuild.
            foreach (string v in Vars) Environment.SetEnvironmentVariable(v, Path.Combine(Tmp, v));
            // Diffuser off and 40 lux. Several tests rewrite this file before they click a
            // measuring button.
            File.WriteAllText(SettingsFile, "diffuser=0\nilluminance=40\n");
            WindowsFormsSynchronizationContext.AutoInstall = false;   // or each new control puts Mono's back
            // Installed before Open, so the window's awaits resume on this thread, where WaitFor's
            // DoEvents runs them.
            SynchronizationContext.SetSynchronizationContext(new ThisThread());
            // FormActivateLicence is left open here, because the licence test types into that
            // window and closes it with its own timer.
            Closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is FormActivateLicence)).ToList().ForEach(f =>
            {
                // msgbox_text is read by reflection. If a form has no such field, GetField returns
                // null, the null-conditional yields null, and the part after the colon is left
                // empty.
                Boxes.Add(f.Text + ": " + f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f));
                f.Close();
            });
            Closer.Start();
            Open();
        }

        // Brings the handlers' awaits back to this thread's message loop, as Application.Run's context
        // does (Mono's WindowsFormsSynchronizationContext posts to the first thread that made one).
        sealed class ThisThread : SynchronizationContext
        {
            /// <summary>
            /// BeginInvoke needs a control whose handle exists. Creating that handle in the
            /// constructor ties every Post to the queue of the thread that built the context.
            /// </summary>
            readonly Control Marshaller = new Control();
            public ThisThread() => Marshaller.CreateControl();
            /// <summary>
            /// Only Post is overridden, so Send keeps the base class behaviour and runs the
            /// callback at once on the calling thread.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => Marshaller.BeginInvoke(d, state);
        }

        public void Dispose()
        {
            // The window is disposed first, while the context it posts to is still installed.
            Form.Dispose();
            Closer.Dispose();
            // Restoring AutoInstall and the previous context keeps later tests in the process from
            // inheriting ThisThread.
            WindowsFormsSynchronizationContext.AutoInstall = true;
            SynchronizationContext.SetSynchronizationContext(ContextBefore);
            for (int i = 0; i < Kept.Length; i++)
                if (Saved[i] == null) File.Delete(Kept[i]); else File.WriteAllBytes(Kept[i], Saved[i]);
            // Setting a variable to null removes it, so a variable that was unset before the test
            // is unset again.
            for (int i = 0; i < Vars.Length; i++) Environment.SetEnvironmentVariable(Vars[i], VarsBefore[i]);
            Directory.Delete(Tmp, true);
        }

        // a new start of the program's window
        void Open()
        {
            // Disposing the previous window first keeps only one DisplayCallibration open. Tests
            // also call Open mid-test to act as a restart that must re-read the stored settings.
            Form?.Dispose();
            Form = new DisplayCallibration();
            Form.Show();
            // Processes the messages that Show queued before any control is read.
            Application.DoEvents();
        }

        // the photometer the window keeps for the process, as a new process starts it
        static i1d3Photometer Sensor => (i1d3Photometer)typeof(DisplayCallibration).GetField("i1d3sensor", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        /// <summary>
        /// Stores White LED as this display's photometer calibration type, then empties the static
        /// photometer's calibration list and current calibration. The reopened window therefore has
        /// to load both again, as a new process would.
        /// </summary>
        void StartWithWhiteLedStored()
        {
            new DisplaysConfig(ConfigNames.BrasaTo).DisplaySettingUpdate(Form.gsdf[0].ThisDisplay.DisplayID, "PhotometerCalType", "White LED", false);
            Sensor.PhotomCalList.Clear();
            Sensor.CurrentPhotometerCal = IntPtr.Zero;
            Open();
        }

        /// <summary>
        /// Looks up public and private instance fields by name. A misspelled name makes GetField
        /// return null, and the GetValue call then throws NullReferenceException.
        /// </summary>
        T Get<T>(string Name) => (T)typeof(DisplayCallibration).GetField(Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(Form);

        static void WaitFor(Func<bool> Done)
        {
            // Polls for up to 30 seconds, pumping messages every 20 ms. It returns quietly on
            // timeout, so the asserts that follow report the failure.
            for (DateTime End = DateTime.Now.AddSeconds(30); !Done() && DateTime.Now < End; Thread.Sleep(20)) Application.DoEvents();
        }

        /// <summary>
        /// Takes the row whose first cell equals Quantity and returns its third cell as text.
        /// Single throws if that label is missing or repeated.
        /// </summary>
        string PassFailMeasured(string Quantity) => Get<DataGridView>("dataGridMeasuredTargetVals").Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == Quantity).Cells[2].Value.ToString();

        [Fact]
        public void AmbientLuminanceIsMeasuredWithTheDisplayOffAndKept()
        {
            // At the default 40 lux the result would be 40 × 0.005 = 0.2, the text the box already
            // shows, so WaitFor could not tell when the measurement had finished. 100 lux gives
            // 0.5 instead.
            File.WriteAllText(SettingsFile, "diffuser=0\nilluminance=100\n");
            Get<Button>("buttonMeasureAmbientLuminance").PerformClick();
            // Read straight after the click and before waiting: the first Int32 of the state file
            // holds the display power state while the measurement runs.
            Assert.Equal(2, BitConverter.ToInt32(File.ReadAllBytes(StateFile), 0));   // monitor off
            WaitFor(() => Get<TextBox>("textBoxLamb").Text != "0.2");

            // only the room light reflected: 100 lux at 0.005 cd/m2 per lux
            Assert.Equal("0.5", Get<TextBox>("textBoxLamb").Text);
            Assert.Equal(0.5, Form.gsdf[0].LambSet);
            Assert.Equal(-1, BitConverter.ToInt32(File.ReadAllBytes(StateFile), 0));  // woken again
            // Reopening shows the value was stored, not only held by the form.
            Open();
            Assert.Equal("0.5", Get<TextBox>("textBoxLamb").Text);
        }

        [Fact]
        public void CheckMeasuresWithTheStoredDisplayTechnology()
        {
            StartWithWhiteLedStored();
            // The combo shows the stored type as soon as the window opens.
            Assert.Equal("White LED", Get<ComboBox>("comboBoxDisplayTechnology").SelectedItem);
            Get<Button>("buttonCheckGamma").PerformClick();
            WaitFor(() => Form.gsdf[0].CheckCompleted);
            // The status label names the photometer calibration that the check used.
            Assert.Equal("Photometer Cal type: White LED", Get<ToolStripStatusLabel>("toolStripStatusLabelLostGreySteps").Text);
        }

        [Fact]
        public void RefreshAfterTheTechnologyListFailedToLoadSelectsTheStoredTechnology()
        {
            // With the technology strings file moved away, loading the technology list fails while
            // the window starts. The finally block moves the file back even if opening throws, so
            // later tests find it.
            string Strings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "i1d3SupportFiles", "TechnologyStrings.txt");
            File.Move(Strings, Strings + ".away");
            try { StartWithWhiteLedStored(); }
            finally { File.Move(Strings + ".away", Strings); }
            Get<TabControl>("tabControlCal").SelectedTab = Get<TabPage>("tabPageSetUp");
            Assert.Empty(Get<ComboBox>("comboBoxDisplayTechnology").Items);

            // The refresh runs with the file back in place. Both the combo and the photometer's
            // current calibration must then follow the stored White LED entry.
            Get<Button>("buttonPhotomCalListRefresh").PerformClick();
            Assert.Equal("White LED", Get<ComboBox>("comboBoxDisplayTechnology").SelectedItem);
            Assert.Equal(Sensor.PhotomCalList.Single(c => c.EDRtype == "White LED").calEntry, Sensor.CurrentPhotometerCal);
        }

        [Fact]
        public void IlluminanceIsRefusedWithTheDiffuserOffAndMeasuredWithItOn()
        {
            // The Calibration config is not among the files reset by the constructor, so the
            // history count is taken first and only the increase is checked.
            int HistBefore = new DisplayHistConfig(ConfigNames.Calibration).GetIlluminanceHistorySection().IllumHist.Count;
            // With diffuser=0 this measurement is refused by a message box, which Closer records
            // and closes, and the text box is left empty.
            Get<Button>("buttonMeasureSingleIlluminance").PerformClick();
            Assert.Contains(Boxes, b => b.Contains("requires the diffusor over the lens"));
            Assert.Equal("", Get<TextBox>("textBoxIlluminanceMeasurement").Text);

            // The next click relies on the diffuser setting being read again from the file,
            // without reopening the window.
            File.WriteAllText(SettingsFile, "diffuser=1\nilluminance=40\n");
            Get<Button>("buttonIlluminance").PerformClick();
            Assert.Equal("40", Get<TextBox>("textBoxIlluminanceMeasurement").Text);
            Assert.Equal(40, Form.gsdf[0].DisplayIlluminanceMeasuredLux);
            Assert.Equal("40", PassFailMeasured("Display Illuminance (Lux)"));
            // Exactly one illuminance history entry is added.
            Assert.Equal(HistBefore + 1, new DisplayHistConfig(ConfigNames.Calibration).GetIlluminanceHistorySection().IllumHist.Count);
        }

        [Fact]
        public void ReportAfterARestartShowsTheCheckThatReportBinKeeps()
        {
            // Runs a check on the fresh window, then keeps its Lmax row and calibration date to
            // compare after the restart.
            Get<Button>("buttonCheckGamma").PerformClick();
            WaitFor(() => Form.gsdf[0].CheckCompleted);
            Assert.True(Form.gsdf[0].CheckCompleted);
            PassFailData Lmax = Form.gsdf[0].GetPassFailData().First(p => p.Quantity.StartsWith("Lmax"));
            string CalDate = new DisplayHistConfig(ConfigNames.Calibration).GetDisplayHistorySection().DisplaysHist[0].CalibrationDate;

            // Reopening drops the check held in memory. The report can only show it again through
            // Report.bin, which the constructor had deleted.
            Open();
            Get<Button>("buttonPrintReport").PerformClick();
            // Single expects exactly one report window after the click, and the using block
            // disposes it.
            using (ReportCal Report = Application.OpenForms.OfType<ReportCal>().Single())
            {
                string Text = Report.Controls.OfType<ReportViewer>().Single().Text;
                Assert.Contains("Report MonitorCal.CalSubReport.rdlc", Text);
                // Expects one line with the five Lmax columns in order, separated by spaces.
                // Regex.Escape keeps characters such as '.' literal, and (?m) lets ^ match at
                // every line start.
                Assert.Matches("(?m)^ *" + string.Join(" +", new[] { Lmax.Quantity, Lmax.SetVal, Lmax.MeasuredVal, Lmax.PassCriteria, Lmax.PassFail }.Select(Regex.Escape)), Text);
                Assert.Contains(CalDate, Text);
            }
        }

        [Fact]
        public void AppliedStandardFillsAndStoresThePassCriteria()
        {
            // The standard is picked through the combo, and then the apply button copies its
            // criteria into the boxes.
            Get<ComboBox>("comboBoxWhichStandard").SelectedItem = "AAPM TG18 Secondary";
            Get<Button>("buttonApllySelectedStandard").PerformClick();

            string[] Criteria = { "textBoxLmaxPassCriteria", "textBoxLumRatioPassCriteria", "textBoxGSDFFitPassCriteria", "textBoxUniformityCriteria", "textBoxDisplayIllumianceMax" };
            // The five expected texts are in the same order as the names in Criteria.
            Assert.Equal(new[] { "100", "100", "20", "30", "75" }, Criteria.Select(b => Get<TextBox>(b).Text));
            Assert.Equal(100, Form.gsdf[0].LmaxPassCriteria);
            Assert.Equal(20, Form.gsdf[0].GSDFPassCriteria);
            // Read from the BrasaTo config with an empty default, so a key that was never written
            // fails the comparison.
            Assert.Equal("20", new MyConfig(ConfigNames.BrasaTo).LoadAppSetting(ConfigConstants.GSDFdLlFitPass.Key, ""));
        }

        [Fact]
        public void DeletingSelectedHistoryRowsRemovesThemEvenTheLast()
        {
            DisplayHistConfig History = new DisplayHistConfig(ConfigNames.Calibration);
            // Adds one record for this display, keyed by the current ticks, so the grid has at
            // least one row to select. Earlier records in the Calibration config are selected too.
            History.UpdateDisplayHist(DateTime.Now.Ticks.ToString(), "1", Form.gsdf[0].ThisDisplay.DisplayID, "0.2", "0.5", "300", "3%", "0.01");
            Form.UpdateHistoryDataGrid();
            Get<TabControl>("tabControlCal").SelectedTab = Get<TabPage>("tabPageData");
            Get<DataGridView>("dataGridHistory").SelectAll();

            // Every selected row is deleted, the last one included, and both the grid and the
            // stored history must end up empty.
            Get<Button>("buttonDeleteVeriRecords").PerformClick();

            Assert.Empty(Get<DataGridView>("dataGridHistory").Rows);
            Assert.Equal(0, History.GetDisplayHistorySection().DisplaysHist.Count);
        }

        [Fact]
        public void ChangedSettingsSurviveANewStart()
        {
            // No save button is clicked before the restart at Open, so the change handlers must
            // store each setting as it changes.
            Get<CheckBox>("checkBox8BitDepth").Checked = false;   // 8 bit by default
            Assert.False(Form.gsdf[0].OptimisedFor8Bit);
            Assert.Equal(1024, Form.gsdf[0].GammaArrayLen);
            Get<ComboBox>("LumCheckPointsComboBox").SelectedIndex = 0;
            // The private field follows the combo's index.
            Assert.Equal(0, Get<int>("SelectedGreyPatchCheckSet"));

            Open();
            Assert.False(Get<CheckBox>("checkBox8BitDepth").Checked);
            Assert.Equal(1024, Form.gsdf[0].GammaArrayLen);
            Assert.Equal(0, Get<ComboBox>("LumCheckPointsComboBox").SelectedIndex);
        }

        [Fact]
        public void ActivationIsRefusedByTheLicenceService()
        {
            // Binding to port 0 makes the OS choose a free port. The listener is stopped at once
            // so the licence server can listen on that port.
            TcpListener Free = new TcpListener(IPAddress.Loopback, 0);
            Free.Start();
            int Port = ((IPEndPoint)Free.LocalEndpoint).Port;
            Free.Stop();
            HttpListener Server = LicenceServerStandIn.Program.Start(Port);
            // PostAddr comes from Globals through using static. It is pointed at the local server
            // here and restored in finally, so other tests keep the old address.
            string OldPostAddr = PostAddr;
            PostAddr = "http://127.0.0.1:" + Port + "/";
            // types an activation code into the activation window, and closes it after the answer (or 30 s)
            System.Windows.Forms.Timer User = new System.Windows.Forms.Timer { Interval = 300, Enabled = true };
            // Counts ticks after the code is typed; 100 ticks at 300 ms is about 30 s.
            int Ticks = 0;
            User.Tick += (s, e) => Application.OpenForms.OfType<FormActivateLicence>().ToList().ForEach(f =>
            {
                TextBox Code = (TextBox)f.Controls.Find("textBoxActivationCode", true).Single();
                // On the first tick the box is empty, so the code is typed and Activate is
                // clicked. Later ticks close the window once Closer has recorded a box or the
                // count passes 100.
                if (Code.Text == "") { Code.Text = "ABCD-EFGH-IJKL-MNOP"; ((Button)f.Controls.Find("buttonActivate", true).Single()).PerformClick(); }
                else if (Boxes.Count > 0 || ++Ticks > 100) f.Close();
            });
            try
            {
                Boxes.Clear();
                // The activation window is modal, so PerformClick returns only after User's timer
                // closes it. By then Closer has recorded the refusal box.
                Get<Button>("buttonActivateForm").PerformClick();

                Assert.Contains(Boxes, b => b.StartsWith("PeldeFen - Activate Licence: Licence not activated.") && b.Contains("refused"));
                Assert.Contains("(Unlicenced)", Form.Text);
                Assert.True(Get<Button>("buttonActivateForm").Visible);
            }
            finally
            {
                // Runs even when an assert fails, so no timer, address change or listener outlives
                // the test.
                User.Dispose();
                PostAddr = OldPostAddr;
                Server.Stop();
            }
        }
    }
}
