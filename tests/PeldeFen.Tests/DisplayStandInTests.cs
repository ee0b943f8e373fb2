/*
 * Exercises the display and photometer layer without the calibration window: finding the display,
 * writing and reading gamma ramps, choosing photometer calibrations, measuring, the diffuser
 * error, and a full correct-then-check pass. Each test gets temp files for the display state and
 * the colorimeter settings through two environment variables, restored in Dispose. Measure shows a
 * grey patch in a form the way a run does and reads the photometer; MeasureSet repeats it over a
 * patch set and stores each result in a MeasuredData.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrasaToCommon;
using Xunit;
using static BrasaToCommon.i1d3Photometer;

namespace PeldeFen.Tests
{
    // The display and photometer jobs on the native stand-ins, each on a display state and a
    // photometer settings file of its own (identity ramp, diffuser off, 40 lux).
    public class DisplayStandInTests : IDisposable
    {
        readonly string StateFile = Path.GetTempFileName();
        readonly string SettingsFile = Path.GetTempFileName();
        readonly string StateBefore = Environment.GetEnvironmentVariable("PELDEFEN_DISPLAY_STATE");
        readonly string SettingsBefore = Environment.GetEnvironmentVariable("PELDEFEN_COLORIMETER_SETTINGS");
        readonly Form ScreenPatchForm = new Form();
        readonly PictureBox PicBox = new PictureBox();
        readonly i1d3Photometer Sensor = new i1d3Photometer();
        readonly DisplaysInfo Displays = new DisplaysInfo();
        readonly DisplayInfoStruct Disp;

        public DisplayStandInTests()
        {
            // GetTempFileName creates an empty file. Deleting it leaves no display state, which
            // the tests expect to read as the identity ramp.
            File.Delete(StateFile);
            File.WriteAllText(SettingsFile, "diffuser=0\nilluminance=40\n");
            Environment.SetEnvironmentVariable("PELDEFEN_DISPLAY_STATE", StateFile);
            Environment.SetEnvironmentVariable("PELDEFEN_COLORIMETER_SETTINGS", SettingsFile);
            ScreenPatchForm.Controls.Add(PicBox);
            Displays.GetMonitorWin32Info(false);
            Disp = Displays.Display[0];
        }

        public void Dispose()
        {
            // Closes the device handle before releasing the photometer library, in that order, for
            // every test.
            Sensor.i1d3PDeviceClose(Sensor.i1d3Handle);
            Sensor.i1d3PDestroy();
            ScreenPatchForm.Dispose();
            Environment.SetEnvironmentVariable("PELDEFEN_DISPLAY_STATE", StateBefore);
            Environment.SetEnvironmentVariable("PELDEFEN_COLORIMETER_SETTINGS", SettingsBefore);
            File.Delete(StateFile);
            File.Delete(SettingsFile);
        }

        GSDF NewGsdf()
        {
            GSDF g = new GSDF(Disp);
            g.InitGSDFCalcArrayLen(true);
            g.OptimisedFor8Bit = true;
            return g;
        }

        // Shows the grey patch as the calibration run does and measures it
        i1d3Status_t Measure(int Grey, out i1d3XYZCIE1931 XYZ, out i1d3YxyCIE1931 Yxy, out RGBCIE1931 RGB)
        {
            // DoEvents lets the patch paint before the photometer reads it.
            new CommonTestImages().DisplayPatch(ScreenPatchForm, PicBox, Disp, Grey);
            Application.DoEvents();
            return Sensor.MeasuredXYZLuminanceWithDiffusorCheck(Sensor.i1d3Handle, Sensor.m_LumUnits, Sensor.m_MeasMode, out XYZ, out Yxy, out RGB, out long IntTime);
        }

        // Measures a patch set into Data as MeasureGammaTimer_Tick and GammaDataArrayStore do
        void MeasureSet(GSDF g, MeasuredData Data, int[] Set)
        {
            // Sizes the arrays to the patch count before index i is written.
            Data.InitialiseLumData(Set.Length);
            for (int i = 0; i < Set.Length; i++)
            {
                Assert.Equal(i1d3Status_t.i1d3StatusSuccess, Measure(Set[i], out i1d3XYZCIE1931 XYZ, out i1d3YxyCIE1931 Yxy, out RGBCIE1931 RGB));
                // LambSet is added to the measured Y, so each stored luminance includes the
                // ambient part, as the run's data does.
                Yxy.Y = Yxy.Y + g.LambSet;
                Data.DDL[i] = Set[i];
                Data.Luminance[i] = Yxy.Y;
                Data.XYZ[i] = XYZ;
                Data.Yxy[i] = Yxy;
                Data.RGBCIE[i] = RGB;
            }
        }

        [Fact]
        public void GetMonitorWin32InfoFindsStandInDisplayWithScreenBounds()
        {
            Assert.Single(Displays.Display);
            Assert.Equal(Screen.AllScreens[0].DeviceName, Disp.AdaptorName);
            Assert.Equal(Screen.AllScreens[0].Bounds, Disp.ScreenBounds);
            Assert.False(string.IsNullOrEmpty(Disp.DisplayID));
        }

        [Fact]
        public void RampWrittenWithSetDICOMRAMPIsReadBack()
        {
            GSDF g = NewGsdf();
            // 65535 at index 255 is the top of the identity ramp: 255 × 257.
            Assert.Equal(65535, g.OriginalRamp.Green[255]);   // identity until a ramp is set
            Assert.True(g.CheckCanWriteDICOMRAMP());

            RAMP r = g.InitRAMP();
            // Steps of 200, 150 and 100 stay inside ushort: the largest value is 255 × 200 =
            // 51000.
            for (int i = 0; i < 256; i++) { r.Red[i] = (ushort)(i * 200); r.Green[i] = (ushort)(i * 150); r.Blue[i] = (ushort)(i * 100); }
            Assert.True(g.SetDICOMRAMP(r));
            // A second GSDF reads the ramp back from the device state rather than from g.
            GSDF Other = new GSDF(Disp);
            Assert.True(Other.GetDeviceGammaRampM());
            Assert.Equal(r.Red, Other.OriginalRamp.Red);
            Assert.Equal(r.Green, Other.OriginalRamp.Green);
            Assert.Equal(r.Blue, Other.OriginalRamp.Blue);
        }

        [Fact]
        public void PatchIsMeasuredAsTheDisplayResponsePredicts()
        {
            Assert.True(Sensor.OpenPhotometer(true));
            // The generic calibration is current after opening; the test then switches to the last
            // entry and reads it back.
            Assert.Contains("__Generic CMF__", Sensor.PhotomCalList.Select(c => c.EDRtype));
            Assert.Equal("__Generic CMF__", Sensor.GetPhotometerCurrentCal(Sensor.i1d3Handle));
            CalEntryDesc Other = Sensor.PhotomCalList.Last();
            Assert.Equal(i1d3Status_t.i1d3StatusSuccess, Sensor.i1d3PSetCalibration(Sensor.i1d3Handle, Other.calEntry));
            Assert.Equal(Other.EDRtype, Sensor.GetPhotometerCurrentCal(Sensor.i1d3Handle));

            // black 0.5, white 300, gamma 2.2 through the identity ramp, plus 40 lux reflected at 0.005
            Assert.Equal(i1d3Status_t.i1d3StatusSuccess, Measure(128, out i1d3XYZCIE1931 XYZ, out i1d3YxyCIE1931 Yxy, out RGBCIE1931 RGB));
            // 128/255 ≈ 0.502, raised to 2.2 gives ≈ 0.2195; times 299.5 that is ≈ 65.7, and
            // adding 0.5 and 0.2 gives ≈ 66.4 cd/m², checked to two decimals.
            Assert.Equal(0.5 + 299.5 * Math.Pow(128 / 255.0, 2.2) + 0.2, Yxy.Y, 2);
            // 0.3127, 0.3290 is the D65 white point, checked to three decimals.
            Assert.Equal(0.3127, Yxy.x, 3);
            Assert.Equal(0.3290, Yxy.y, 3);
        }

        [Fact]
        public void CorrectionRampBringsCheckSetWithinGsdfPassCriterion()
        {
            GSDF g = NewGsdf();
            // 0.2 matches the 40 lux in the settings file times 0.005.
            g.LambSet = 0.2;
            g.GSDFPassCriteria = 10;
            Assert.True(Sensor.OpenPhotometer(true));
            // A linear ramp first, so the calibration set measures the display's raw response.
            Assert.True(g.SetDeviceLinearGammaRamp());

            // Set 1 is measured into Cal and set 2 into Check. The completion flags are set by
            // hand, as the run would set them after each set.
            MeasureSet(g, g.Cal, Patches.Set()[1].GreyPatchs);
            g.CalCompleted = true;

            // Uncorrected, the gamma 2.2 display fails the check
            MeasureSet(g, g.Check, Patches.Set()[2].GreyPatchs);
            g.CheckCompleted = true;
            new GammaMathClass().CalIdealCurve(ref g, false);
            Assert.Equal("Fail", g.GSDFMaxErrorPassFail);

            // Cleared while the correction is built and the check is measured again, then set once
            // the new data is in.
            g.CheckCompleted = false;
            // The correction ramp is built from the Cal data and written to the display before the
            // check is measured again.
            g.CorrectedRAMP = new GammaMathClass().CorrectionPairs(g, false);
            Assert.True(g.SetDICOMRAMP(g.CorrectedRAMP));

            MeasureSet(g, g.Check, Patches.Set()[2].GreyPatchs);
            g.CheckCompleted = true;
            new GammaMathClass().CalIdealCurve(ref g, false);
            // On failure the message reports the measured deviation.
            Assert.True(g.GSDFMaxErrorMeasuredCheck <= g.GSDFPassCriteria, "GSDF deviation " + g.GSDFMaxErrorMeasuredCheck + " %");
            Assert.Equal("Pass", g.GSDFMaxErrorPassFail);
        }

        [Fact]
        public void DiffusorOverTheLensGivesTheErrorStatus()
        {
            Assert.True(Sensor.OpenPhotometer(true));
            // The settings are rewritten without an illuminance line, and then reset to diffuser
            // off for the second measurement.
            File.WriteAllText(SettingsFile, "diffuser=1\n");
            // With the diffuser on, the measurement returns this status instead of success.
            Assert.Equal(i1d3Status_t.i1d3ErrorIntTimePolarizer, Measure(255, out i1d3XYZCIE1931 XYZ, out i1d3YxyCIE1931 Yxy, out RGBCIE1931 RGB));
            File.WriteAllText(SettingsFile, "diffuser=0\n");
            Assert.Equal(i1d3Status_t.i1d3StatusSuccess, Measure(255, out XYZ, out Yxy, out RGB));
        }
    }
}
