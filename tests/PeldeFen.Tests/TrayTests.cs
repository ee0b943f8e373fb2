/*
 * Drives the tray's ProcessIcon against the first display. Each test stores a correction ramp in
 * config, starts the tray or calls its static watchdog handler directly, and reads the device ramp
 * back through a new GSDF. The constructor saves and removes the config file, rebuilds it through
 * LoadAppSetting and the history section, and records the device ramp. Dispose disposes the tray's
 * static timers, writes that ramp back, and restores or deletes the config file. Calibration
 * status lives in the static GlobalCalStatus, so it outlasts each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrasaToCommon;
using ConfigFileUtils;
using PeldeFenApplyCal;
using Xunit;

namespace PeldeFen.Tests
{
    // The tray program's jobs on the display stand-in, each from a fresh config file of its own (a
    // new install inside its trial, as the calibration program's first start leaves it); the config
    // file and the display's ramp are put back after.
    public class TrayTests : IDisposable
    {
        readonly string ConfigFile = MyConfig.GetConfigFileName(Globals.ConfigNames.BrasaTo);
        /// <summary>
        /// GetTempFileName creates an empty file, and Dispose deletes it whether or not the config
        /// was copied into it.
        /// </summary>
        readonly string SavedConfig = Path.GetTempFileName();
        readonly bool HadConfig;
        readonly DisplayInfoStruct Disp;
        readonly RAMP RampBefore;

        public TrayTests()
        {
            // HadConfig decides in Dispose whether the saved copy goes back or the test's file is
            // deleted.
            HadConfig = File.Exists(ConfigFile);
            if (HadConfig) File.Copy(ConfigFile, SavedConfig, true);
            File.Delete(ConfigFile);
            // Loading settings with no file present gives the fresh-install config that every test
            // starts from.
            new MyConfig(Globals.ConfigNames.Normal).LoadAppSetting();
            new DisplayHistConfig(Globals.ConfigNames.Calibration).AddDisplayHistSection();

            DisplaysInfo displayInfo = new DisplaysInfo();
            displayInfo.GetMonitorWin32Info(false);
            Disp = displayInfo.Display[0];
            // Captured before any test changes the device, so that Dispose can write it back.
            RampBefore = DeviceRamp().OriginalRamp;
        }

        public void Dispose()
        {
            // The tray's timers would fire in any later message loop of this thread
            foreach (string Name in new[] { "tm1", "tm2", "CheckRAMPTimer" })
                (typeof(ProcessIcon).GetField(Name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null) as Timer)?.Dispose();
            // The device ramp is restored after the timers are disposed, so no timer tick can
            // reapply a stored ramp over it.
            DeviceRamp().SetDICOMRAMP(RampBefore);
            if (HadConfig) File.Copy(SavedConfig, ConfigFile, true); else File.Delete(ConfigFile);
            File.Delete(SavedConfig);
        }

        // The display's ramp as it is now, read back through GSDF
        GSDF DeviceRamp()
        {
            // A new GSDF is made on each call, so OriginalRamp is read at that moment.
            GSDF g = new GSDF(Disp);
            g.InitGSDFCalcArrayLen(true);
            return g;
        }

        // A correction ramp saved for the display as the calibration program saves it
        RAMP StoreRamp()
        {
            // Entry i is i times 200, 190 and 180, so the channels differ from each other; for 256
            // entries the tops are 51000, 48450 and 45900, all within ushort.
            RAMP r = DeviceRamp().InitRAMP();
            for (int i = 0; i < r.Green.Length; i++)
            {
                r.Red[i] = (ushort)(i * 200);
                r.Green[i] = (ushort)(i * 190);
                r.Blue[i] = (ushort)(i * 180);
            }
            DisplaysConfig Config = new DisplaysConfig(Globals.ConfigNames.Calibration);
            Config.AddDisplaySection();
            // Each channel is stored as a comma-joined list of entries, keyed by DisplayID.
            Config.AddDisplayConfElement(new DisplayConfigElement { DisplayID = Disp.DisplayID, GammaRAMPred = string.Join(",", r.Red),
                GammaRAMPgreen = string.Join(",", r.Green), GammaRAMPblue = string.Join(",", r.Blue) });
            return r;
        }

        static void StartTray()
        {
            // The ProcessIcon is disposed right after Display, but its static timers remain, which
            // is why the class Dispose clears them.
            using (ProcessIcon pi = new ProcessIcon()) pi.Display();
        }

        [Fact]
        public void StartAppliesStoredRampAndMarksDisplayApplied()
        {
            RAMP Stored = StoreRamp();
            // The device is set linear first, so a match afterwards can only come from the tray
            // applying the stored ramp.
            DeviceRamp().SetDeviceLinearGammaRamp();

            StartTray();

            RAMP Now = DeviceRamp().OriginalRamp;
            Assert.Equal(Stored.Red, Now.Red);
            Assert.Equal(Stored.Green, Now.Green);
            Assert.Equal(Stored.Blue, Now.Blue);
            Assert.True(GlobalCalStatus.DisplayCalStatus.Single(d => d.Display.DisplayID == Disp.DisplayID).calApplied);
        }

        [Fact]
        public void WatchdogReappliesRampChangedBehindIt()
        {
            RAMP Stored = StoreRamp();
            StartTray();
            // Overwriting the ramp after the tray has applied it is a change made behind the tray;
            // the assert confirms that the change took.
            DeviceRamp().SetDeviceLinearGammaRamp();
            Assert.NotEqual(Stored.Green, DeviceRamp().OriginalRamp.Green);

            // The timer handler is called directly with a null sender, so one check runs without
            // waiting for the timer.
            ProcessIcon.CheckGammaRAMPUnchanged(null, EventArgs.Empty);

            Assert.Equal(Stored.Green, DeviceRamp().OriginalRamp.Green);
        }

        [Fact]
        public void WatchdogReappliesRampOfDisplayConnectedAfterStart()
        {
            RAMP Stored = StoreRamp();
            StartTray();
            GlobalCalStatus.DisplayCalStatus.Clear();   // the display was not there at the start
            DeviceRamp().SetDeviceLinearGammaRamp();
            int Boxes = 0;
            // Any modal form shown during the check runs a message loop in which this timer ticks;
            // each tick closes such forms and counts them, and none are expected.
            using (Timer Closer = new Timer { Interval = 200, Enabled = true })
            {
                Closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => { Boxes++; f.Close(); });
                ProcessIcon.CheckGammaRAMPUnchanged(null, EventArgs.Empty);
            }

            Assert.Equal(0, Boxes);
            Assert.Equal(Stored.Green, DeviceRamp().OriginalRamp.Green);
            Assert.True(GlobalCalStatus.DisplayCalStatus.Single(d => d.Display.DisplayID == Disp.DisplayID).calApplied);
        }

        [Fact]
        public void WatchdogWhoseReapplyIsRefusedMarksDisplayNotApplied()
        {
            StoreRamp();
            StartTray();
            // a display state that can't be written: the driver refuses the ramp
            string StateBefore = Environment.GetEnvironmentVariable("PELDEFEN_DISPLAY_STATE");
            // A path inside a random directory that does not exist, so the display state cannot be
            // written.
            Environment.SetEnvironmentVariable("PELDEFEN_DISPLAY_STATE", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "state"));
            try { ProcessIcon.CheckGammaRAMPUnchanged(null, EventArgs.Empty); }
            finally { Environment.SetEnvironmentVariable("PELDEFEN_DISPLAY_STATE", StateBefore); }

            Assert.False(GlobalCalStatus.DisplayCalStatus.Single(d => d.Display.DisplayID == Disp.DisplayID).calApplied);
        }

        [Fact]
        public void TrialOverAndNoKeyAppliesNothing()
        {
            // The install date as LoadAppSetting stores it, eleven days back
            new MyConfig(Globals.ConfigNames.BrasaTo).AddUpdateAppSettings(ConfigConstants.InstDate.Key, ConfigAppSettings.Crypt(DateTime.Now.AddDays(-11).ToShortDateString()));
            RAMP Stored = StoreRamp();
            GSDF Linear = DeviceRamp();
            Linear.SetDeviceLinearGammaRamp();

            // The fresh config holds no key, so nothing licenses the tray.
            Assert.Equal("", ConfigAppSettings.LicenceKey);

            StartTray();

            // The device ramp must still be the linear one set before the start.
            Assert.Equal(Linear.LinearRamp.Green, DeviceRamp().OriginalRamp.Green);
            Assert.All(GlobalCalStatus.DisplayCalStatus, d => Assert.False(d.calApplied));
        }
    }
}
