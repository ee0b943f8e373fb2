/*
 * Exercises the shared library directly: GSDF luminance and JND conversion, the correction ramp
 * built from a synthetic calibration, pass/fail grading, the config classes, tone generation,
 * screen numbering and the licence trial. SyntheticCalibration fills a GSDF's calibration arrays,
 * and CorrectionPairs turns those arrays into a ramp. Several tests write to the one config file,
 * or delete it, and then read it back. FreshInstallIsInTrialAndNotLicensed relies on its own
 * deletion happening before the trial is checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrasaToCommon;
using ConfigFileUtils;
using Xunit;
using static BrasaToCommon.Globals;

// Every test shares the one data folder, config file and display stand-in, so none run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PeldeFen.Tests
{
    public class LibraryTests
    {
        // A display of 0.5 to 300 cd/m2 with gamma 2.2 and a D65 white, measured at the given levels
        static GSDF SyntheticCalibration(int[] Levels)
        {
            GSDF g = new GSDF(new DisplayInfoStruct());
            g.InitGSDFCalcArrayLen(true);
            g.OptimisedFor8Bit = true;
            g.LambSet = 0.2;
            // The calibration arrays are sized to the number of grey levels before they are
            // filled, so entry i describes Levels[i].
            g.Cal.InitialiseLumData(Levels.Length);
            for (int i = 0; i < Levels.Length; i++)
            {
                // The ambient LambSet is added as a measured value would include it: level 0 gives
                // 0.5 + 0 + 0.2 = 0.7 cd/m2 and level 255 gives 0.5 + 299.5 + 0.2 = 300.2.
                double L = 0.5 + 299.5 * Math.Pow(Levels[i] / 255.0, 2.2) + g.LambSet;
                g.Cal.DDL[i] = Levels[i];
                g.Cal.Luminance[i] = L;
                // Every level carries the same D65 chromaticity in its XYZ, Yxy and RGB forms, so
                // the colour-corrected path works on a neutral grey.
                g.Cal.XYZ[i] = i1d3Photometer.D65ColourTargetXYZ(L);
                g.Cal.Yxy[i] = new i1d3Photometer.i1d3YxyCIE1931 { Y = L, x = 0.31271, y = 0.32902 };
                g.Cal.RGBCIE[i] = i1d3Photometer.ConvertXYZtoRGB(g.Cal.XYZ[i]);
            }
            return g;
        }

        /// <summary>
        /// Checks the two GSDF endpoints, that JNDIndex inverts Luminance from 0.1 to 3000 cd/m2,
        /// and the u'v' coordinates of the D65 target.
        /// </summary>
        [Fact]
        public void GsdfLuminanceAndJndIndexRoundTrip()
        {
            // The DICOM GSDF spans JND 1 (0.05 cd/m2) to JND 1023 (3993.4 cd/m2)
            Assert.Equal(0.05, GammaMathClass.Luminance(1), 3);
            Assert.Equal(3993.4, GammaMathClass.Luminance(1023), 0);
            // The ratio is checked rather than the difference, so one 0.5% tolerance holds across
            // the whole range.
            foreach (double L in new[] { 0.1, 1.0, 50.0, 350.0, 3000.0 })
                Assert.InRange(GammaMathClass.Luminance(GammaMathClass.JNDIndex(L)) / L, 0.995, 1.005);
            // u' and v' are ratios of X, Y and Z, so they depend only on chromaticity; the
            // expected values are those of D65.
            Assert.Equal(0.19783, i1d3Photometer.ConvertCIE1931XYZtoUVDashCIE1976(i1d3Photometer.D65ColourTargetXYZ(100)).u_, 4);
            Assert.Equal(0.46833, i1d3Photometer.ConvertCIE1931XYZtoUVDashCIE1976(i1d3Photometer.D65ColourTargetXYZ(100)).v_, 4);
        }

        /// <summary>
        /// Runs the plain path and the colour-corrected path on the same synthetic display.
        /// </summary>
        [Fact]
        public void CorrectionPairsGiveMonotonicRampWithinRangeAndLossChecks()
        {
            foreach (bool ColourCorrect in new[] { false, true })
            {
                // Set index 1 supplies the grey patch levels at which the synthetic display is
                // measured.
                GSDF g = SyntheticCalibration(Patches.Set()[1].GreyPatchs);
                RAMP r = new GammaMathClass().CorrectionPairs(g, ColourCorrect);

                // A channel may stay flat between entries, but it must never fall.
                for (int i = 1; i < r.Red.Length; i++)
                {
                    Assert.True(r.Red[i] >= r.Red[i - 1], "ramp falls at " + i);
                    Assert.True(r.Green[i] >= r.Green[i - 1] && r.Blue[i] >= r.Blue[i - 1]);
                }
                // the checks the calibration form applies before it sets a ramp
                Assert.True(((r.Red[255] >> 8) - (r.Red[0] >> 8)) / 255.0 > 0.3);
                // As on the line above, which compares the high bytes of the end entries (0 and
                // 255 give (255 - 0) / 255 = 1.0 against the 0.3 floor), this is a guard: fewer
                // than 200 of the 255 steps may repeat the previous value.
                Assert.True(Enumerable.Range(1, 255).Count(i => r.Red[i] == r.Red[i - 1]) < 200);
                // without colour correction GSDF spans the measured black to white: 0 to 255
                if (!ColourCorrect) Assert.Equal(new[] { 0, 255 }, new[] { r.Red[0] >> 8, r.Red[255] >> 8 });
            }
        }

        /// <summary>
        /// LmaxMeas 400 passes and 300 fails against 350. Uniformity 10 and 40 against 30, and
        /// illuminance 50 and 100 lux against 75, pass and fail the same way. So Lmax has a lower
        /// bound, and the other two have upper bounds.
        /// </summary>
        [Fact]
        public void PassFailDataGradesPassAndFail()
        {
            GSDF g = new GSDF { LambSet = 0.2, LminSet = 1, LmaxPassCriteria = 350, LumRatioPassCriteria = 250, UniformityPassCriteria = 30, DisplayIlluminancePassCriteria = 75, GSDFPassCriteria = 10 };
            // An 18-point check array is needed for the GSDF rows to be produced; it is left
            // unfilled, so only the presence of the row is asserted.
            g.Check.InitialiseLumData(18);

            g.LmaxMeas = 400; g.LminMeas = 1; g.UniformityMeasured = 10; g.DisplayIlluminanceMeasuredLux = 50;
            PassFailData[] pf = g.GetPassFailData();
            Assert.Equal("Pass", pf.First(p => p.Quantity.StartsWith("Lmax")).PassFail);
            Assert.Equal("Pass", pf.First(p => p.Quantity == "Uniformity").PassFail);
            Assert.Equal("Pass", pf.First(p => p.Quantity.StartsWith("Display Illuminance")).PassFail);
            Assert.Contains(pf, p => p.Quantity == "GSDF Deviation %");

            g.LmaxMeas = 300; g.UniformityMeasured = 40; g.DisplayIlluminanceMeasuredLux = 100;
            pf = g.GetPassFailData();
            Assert.Equal("Fail", pf.First(p => p.Quantity.StartsWith("Lmax")).PassFail);
            Assert.Equal("Fail", pf.First(p => p.Quantity == "Uniformity").PassFail);
            Assert.Equal("Fail", pf.First(p => p.Quantity.StartsWith("Display Illuminance")).PassFail);

            // only an 18 point check is graded against the GSDF criterion
            g.Check.InitialiseLumData(11);
            // With 11 points the row is still produced, but it is graded "na".
            Assert.Equal("na", g.GetPassFailData().First(p => p.Quantity == "Max GSDF Deviation %").PassFail);
        }

        /// <summary>
        /// Every config name resolves to the same file path, so a value written through one name
        /// reads back through any other.
        /// </summary>
        [Fact]
        public void EveryConfigNameOpensTheOneConfigFile()
        {
            string Licence = MyConfig.GetConfigFileName(ConfigNames.BrasaTo);
            foreach (ConfigNames n in new[] { ConfigNames.Normal, ConfigNames.User, ConfigNames.PeldeFen, ConfigNames.Calibration, ConfigNames.displayCalibrationDialogControlSetValues })
                Assert.Equal(Licence, MyConfig.GetConfigFileName(n));

            // A fresh GUID means the value read back can only come from this run.
            string Value = Guid.NewGuid().ToString();
            new MyConfig(ConfigNames.Normal).AddUpdateAppSettings(ConfigConstants.OwnerName.Key, Value);
            Assert.Equal(Value, new MyConfig(ConfigNames.BrasaTo).LoadAppSetting(ConfigConstants.OwnerName.Key, ""));

            DisplaysConfig dc = new DisplaysConfig(ConfigNames.displayCalibrationDialogControlSetValues);
            dc.AddDisplaySection();
            dc.LoadDisplaySetting("TestDisplay", DisplayVar.Lamb);
            // The write goes through one config name and the read through another, which shows
            // that both share the display section.
            dc.UpdateDisplaySetting("TestDisplay", "Lmax", "321");
            Assert.Equal("321", new DisplaysConfig(ConfigNames.User).LoadDisplaySetting("TestDisplay", DisplayVar.Lmax));

            DisplayHistConfig hc = new DisplayHistConfig(ConfigNames.Calibration);
            hc.AddDisplayHistSection();
            hc.AddUniformityHistSection();
            // The date string is the key of the history element, as the DisplaysHist indexer below
            // uses it.
            string Date = DateTime.Now.ToString();
            hc.UpdateDisplayHist(Date, "1", "TestDisplay", "0.2", "1", "300", "5", "0.01");
            hc.UpdateUniformityHist(Date, "1", "TestDisplay", "12");
            DisplayHistConfig read = new DisplayHistConfig(ConfigNames.PeldeFen);
            Assert.Equal("300", read.GetDisplayHistorySection().DisplaysHist[Date].LmaxMeasured);
            // UniformHist is cast before the LINQ match; "12" is the fourth argument given to
            // UpdateUniformityHist.
            Assert.Contains(read.GetIUniformityHistorySection().UniformHist.Cast<UniformityHistConfigElement>(), u => u.CalibrationDate == Date && u.LambSet == "12");
        }

        /// <summary>
        /// A MyConfig must keep writing to its own file after an object for another name has been
        /// made, and UpdateDisplaySetting must add a display element that is missing.
        /// </summary>
        [Fact]
        public void ConfigObjectsKeepTheirOwnFileAndStoreNewDisplays()
        {
            // Deleting the file first makes the write below create it afresh.
            File.Delete(MyConfig.GetConfigFileName(ConfigNames.BrasaTo));
            string Check = MyConfig.GetConfigFileName(ConfigNames.PeldeFenCheck);
            MyConfig Licence = new MyConfig(ConfigNames.BrasaTo);
            // Made after Licence, so that if it redirected Licence's file, the write below would
            // show up as a check file.
            new MyConfig(ConfigNames.PeldeFenCheck);   // another file's object, made after it
            try
            {
                Licence.AddUpdateAppSettings(ConfigConstants.OwnerName.Key, "Owner");
                // Writing through Licence must not create the check file.
                Assert.False(File.Exists(Check));
                Assert.Equal("Owner", new MyConfig(ConfigNames.BrasaTo).LoadAppSetting(ConfigConstants.OwnerName.Key, ""));
            }
            finally { File.Delete(Check); }

            // an update for a display that has no element yet
            DisplaysConfig dc = new DisplaysConfig(ConfigNames.User);
            dc.AddDisplaySection();
            // NewDisplay has no element yet, so this update has to add one for the read to return
            // 321.
            dc.UpdateDisplaySetting("NewDisplay", "Lmax", "321");
            Assert.Equal("321", dc.LoadDisplaySetting("NewDisplay", DisplayVar.Lmax));
        }

        [Fact]
        public void ToneLastsTheRequestedTime()
        {
            SoundToneGenerator Tone = new SoundToneGenerator();
            Tone.GenerateTone(1000, 200);
            // The player is private, so reflection reads it to reach the generated WAV bytes.
            var Player = (System.Media.SoundPlayer)typeof(SoundToneGenerator).GetField("soundPlayer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Tone);
            // Offset 40 of the standard 44-byte WAV header holds the data chunk size: 0.2 s at
            // 44100 Hz is 8820 samples, and at 2 bytes each that is 17640 bytes.
            Tone.StopTone();
            // the data chunk: 0.2 s of 16-bit samples at 44100 Hz
            Assert.Equal(8820 * 2, BitConverter.ToInt32(((MemoryStream)Player.Stream).ToArray(), 40));
        }

        [Fact]
        public void IdentifyShowsOneNumberPerScreenAndClosesTheEarlierOnes()
        {
            DisplaysInfo Info = new DisplaysInfo();
            Info.GetMonitorWin32Info(false);
            // a mirrored monitor: a display with no screen of its own
            Info.Display = Info.Display.Append(new DisplayInfoStruct { DisplayIndex = (uint)Info.Display.Length }).ToArray();
            var Before = Application.OpenForms.Cast<Form>().ToList();
            Info.IdentifyScreens();
            // Single fails unless exactly one new form appeared, so the appended display without a
            // screen adds none.
            Form First = Application.OpenForms.Cast<Form>().Except(Before).Single();
            // The second call must dispose the form from the first call before it shows its own.
            Info.IdentifyScreens();
            Assert.True(First.IsDisposed);
            Form Second = Application.OpenForms.Cast<Form>().Except(Before).Single();
            // The remaining form is disposed as well, which leaves no open form behind for later
            // tests.
            Info.CloseScreenNumberForms();
            Assert.True(Second.IsDisposed);
        }

        [Fact]
        public void FreshInstallIsInTrialAndNotLicensed()
        {
            // A missing config file stands for a fresh install: the trial count comes back as 10,
            // and neither the stored key nor an empty key counts as a valid licence.
            File.Delete(MyConfig.GetConfigFileName(ConfigNames.BrasaTo));
            Assert.Equal(10, LicenceCheck.CheckLicTimeTrial());
            LicSubCheck lic = LicenceCheck.CheckLicAndSubscription();
            Assert.False(lic.ValidLicKey);
            Assert.False(LicenceCheck.CheckLic(""));
        }
    }
}
