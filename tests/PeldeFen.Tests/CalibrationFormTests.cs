/*
 * Opens DisplayCallibration as on a first start, then runs its load, calibration, check,
 * uniformity and display-change paths, calling private handlers by reflection. The constructor
 * saves and removes the config and Report.bin, points the three environment variables into a temp
 * folder, starts a timer that answers modal dialogs, and shows the window, so each test begins
 * after load has run. Measurement runs are driven by RunTicks, which fires MeasureGammaTimer's
 * tick itself instead of waiting for its interval.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BrasaToCommon;
using ConfigFileUtils;
using Microsoft.Win32.TaskScheduler;
using MonitorCalibration;
using Xunit;

namespace PeldeFen.Tests
{
    // The calibration program's window as a new user starts it: a fresh config file (kept, with
    // Report.bin, and put back after), its own display state, colorimeter settings and task folder;
    // the dialogs it shows are answered here.
    public class CalibrationFormTests : IDisposable
    {
        readonly string Tmp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        readonly string[] Kept = { MyConfig.GetConfigFileName(Globals.ConfigNames.BrasaTo), Path.Combine(Common.GetDataDirPath(), "Report.bin") };
        readonly byte[][] Saved;
        readonly string[] Vars = { "TASKSCHEDULER_DIR", "PELDEFEN_DISPLAY_STATE", "PELDEFEN_COLORIMETER_SETTINGS" };
        readonly string[] VarsBefore;
        readonly System.Windows.Forms.Timer Answerer = new System.Windows.Forms.Timer { Interval = 200 };
        readonly DisplayCallibration Cal;

        public CalibrationFormTests()
        {
            Saved = Kept.Select(f => File.Exists(f) ? File.ReadAllBytes(f) : null).ToArray();
            Array.ForEach(Kept, File.Delete);
            VarsBefore = Vars.Select(Environment.GetEnvironmentVariable).ToArray();
            File.WriteAllText(Path.Combine(Tmp, "colorimeter"), "diffuser=0\nilluminance=40\n");
            // Vars[2], the colorimeter settings, points at the file written above; the other two
            // variables point at paths named after themselves.
            foreach (string v in Vars) Environment.SetEnvironmentVariable(v, Path.Combine(Tmp, v == Vars[2] ? "colorimeter" : v));
            // Every modal form is answered, including the OwnerInformation dialog that a first
            // start shows.
            Answerer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(Answer);
            Answerer.Start();
            // Created only after the variables are set, so the window reads the temp paths.
            Cal = new DisplayCallibration();
            Cal.Show();
        }

        public void Dispose()
        {
            // The screen-number forms are closed through displaysInfo before the window is
            // disposed.
            Cal.displaysInfo.CloseScreenNumberForms();
            Cal.Dispose();
            Answerer.Dispose();
            for (int i = 0; i < Kept.Length; i++)
                if (Saved[i] == null) File.Delete(Kept[i]); else File.WriteAllBytes(Kept[i], Saved[i]);
            for (int i = 0; i < Vars.Length; i++) Environment.SetEnvironmentVariable(Vars[i], VarsBefore[i]);
            Directory.Delete(Tmp, true);
        }

        // The owner dialog gets a name and OK; message boxes are closed (with the check straight after
        // calibrating, the program keeps the ramp without asking)
        static void Answer(Form f)
        {
            // Setting DialogResult on a modal form closes it and gives that result back to
            // ShowDialog.
            if (f is OwnerInformation o) { o.CompCommonName = "Test PC"; o.DialogResult = DialogResult.OK; }
            else f.Close();
        }

        /// <summary>
        /// Non-public instance members only, so Get and Call reach the window's private fields and
        /// handlers.
        /// </summary>
        static readonly BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        T Get<T>(string Name) => (T)typeof(DisplayCallibration).GetField(Name, Private).GetValue(Cal);
        /// <summary>
        /// Invokes an event handler with the (sender, EventArgs) pair that a click would pass.
        /// </summary>
        void Call(string Name, object Sender) => typeof(DisplayCallibration).GetMethod(Name, Private).Invoke(Cal, new[] { Sender, EventArgs.Empty });
        GSDF Gsdf => Cal.gsdf[0];

        // Fires MeasureGammaTimer's tick as soon as the program arms it, once the patch shown is painted
        void RunTicks(Func<bool> Done)
        {
            // Gives up after one minute even if Done never becomes true.
            var Timer = Get<System.Windows.Forms.Timer>("MeasureGammaTimer");
            for (DateTime End = DateTime.Now.AddMinutes(1); !Done() && DateTime.Now < End; )
            {
                Thread.Sleep(50);
                Application.DoEvents();
                // Keeps pumping until the program enables the timer again.
                if (!Timer.Enabled) continue;
                // Stopping the timer first keeps its real interval from ticking the same arming a
                // second time.
                Timer.Stop();
                // OnTick is protected, so it is called by reflection to raise Tick.
                typeof(System.Windows.Forms.Timer).GetMethod("OnTick", Private).Invoke(Timer, new object[] { EventArgs.Empty });
            }
        }

        [Fact]
        public void LoadFillsDeviceGridAndDisplaySelectorAndRegistersLogonTask()
        {
            // Each row becomes the text of cells 1 and 2 joined by ": ", which is the form of the
            // expected strings below.
            var Rows = Get<DataGridView>("dataGridDeviceInfo").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value + ": " + r.Cells[2].Value).ToList();
            Assert.Contains("LUT Write Test: Passed for :" + Cal.displaysInfo.Display[0].DisplayFriendlyName, Rows);
            Assert.Contains("Scheduled task creation: New Scheduled task created", Rows);
            Assert.Equal(new object[] { "1" }, Get<ComboBox>("ComboBoxDisplaySelector").Items.Cast<object>());
            Assert.Equal("1", Get<ComboBox>("ComboBoxDisplaySelector").SelectedItem);
            // The name Answer typed into the owner dialog reached the config.
            Assert.Equal("Test PC", ConfigAppSettings.ComputerCommonName);
            using (var Service = new TaskService())
                Assert.Equal("PeldeFen", Service.RootFolder.GetTasks().Single().Name);
        }

        [Fact]
        public void AutoCalibrationAppliesRampPassesCheckAndKeepsHistoryAndReport()
        {
            // With auto measure and check on, the calibration run continues into the check, so
            // RunTicks waits for CheckCompleted.
            Get<CheckBox>("checkBoxAutoMeasureAndCheck").Checked = true;
            Call("CalibrateGammabutton_Click", Get<Button>("buttonCaliGamma"));
            RunTicks(() => Gsdf.CheckCompleted);

            Assert.Equal("Pass", Gsdf.GSDFMaxErrorPassFail);
            // A new GSDF reads the ramp from the device, so the comparison shows the corrected
            // ramp was written to the display and not only held in memory.
            GSDF Device = new GSDF(Cal.displaysInfo.Display[0]);
            Assert.True(Device.GetDeviceGammaRampM());
            Assert.Equal(Gsdf.CorrectedRAMP.Green, Device.OriginalRamp.Green);
            DisplayConfigElement Stored = new DisplaysConfig(Globals.ConfigNames.Calibration).GetDisplaySection().Displays[Device.ThisDisplay.DisplayID];
            Assert.Equal(string.Join(",", Gsdf.CorrectedRAMP.Red), Stored.GammaRAMPred);
            Assert.Equal(1, Get<DataGridView>("dataGridHistory").Rows.Count);
            Assert.Single(new DisplayHistConfig(Globals.ConfigNames.Calibration).GetDisplayHistorySection().DisplaysHist);
            // Kept[1] is Report.bin, which the constructor deleted, so the run must have written
            // it again.
            Assert.True(File.Exists(Kept[1]));
        }

        [Fact]
        public void CalibrationEndsWhenThePhotometerStopsAnswering()
        {
            Call("CalibrateGammabutton_Click", Get<Button>("buttonCaliGamma"));
            var Sensor = (i1d3Photometer)typeof(DisplayCallibration).GetField("i1d3sensor", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Closing the handle mid-run makes the following measurements fail. The exit button
            // becoming enabled again is taken as the sign that the run ended.
            Sensor.i1d3PDeviceClose(Sensor.i1d3Handle);    // unplugged during the run
            RunTicks(() => Get<Button>("buttonExitDisplayCal").Enabled);

            Assert.True(Get<Button>("buttonExitDisplayCal").Enabled);
            Assert.False(Gsdf.CalCompleted);
        }

        [Fact]
        public void DisplayConnectedAfterTheStartGetsItsOwnCalibration()
        {
            // An empty gsdf array is how the window looks when no display was present at start, so
            // the settings-changed handler has to build the entry.
            Cal.gsdf = new GSDF[0];    // the window opened before the display was connected
            Call("SystemEvents_DisplaySettingsChanged", null);

            Assert.Equal(Cal.displaysInfo.Display[0].DisplayID, Gsdf.ThisDisplay.DisplayID);
            // 0.2 is the ambient luminance the new entry starts with in these tests.
            Assert.Equal(0.2, Gsdf.LambSet);
        }

        [Fact]
        public void UniformityRunStoresItsResult()
        {
            Call("buttonMeasureUniformity_Click", Get<Button>("buttonMeasureUniformity"));
            RunTicks(() => Gsdf.UniformityMeasured != null);

            // A wide range: only a plausible positive percentage is required.
            Assert.InRange((double)Gsdf.UniformityMeasured, 0.001, 200);
            var Row = Get<DataGridView>("dataGridMeasuredTargetVals").Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "Uniformity");
            // The grid shows the value rounded to one decimal with a percent sign.
            Assert.Equal(GammaMathClass.ScaledRound((double)Gsdf.UniformityMeasured, 1) + "%", Row.Cells[2].Value);
            // The history keeps the unrounded value, in the element's LambSet field.
            Assert.Equal(Gsdf.UniformityMeasured.ToString(), new DisplayHistConfig(Globals.ConfigNames.Calibration).GetIUniformityHistorySection().UniformHist.Cast<UniformityHistConfigElement>().Single().LambSet);
        }
    }
}
