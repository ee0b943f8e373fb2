/*
 * Builds the calibration report for the detected displays, with the first record made to look
 * checked, and shows it. The viewer's text is then matched against the history row, the pass/fail
 * rows and the graph points computed from that same record. HasRow matches one whole line of
 * space-separated cells, and CheckedRecord supplies a record whose check follows the ideal curve.
 * A second test feeds GraphXYDataSoruce a hand-made record to pin down the index scaling and the
 * contrast floor.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using BrasaToCommon;
using ConfigFileUtils;
using Microsoft.Reporting.WinForms;
using MonitorCal;
using Xunit;

namespace PeldeFen.Tests
{
    // The calibration report ReportCal over the display stand-in, read back as the report viewer stand-in shows it
    public class ReportCalTests
    {
        // a row of a shown data set: its cells in the order the report definition declares the fields
        static bool HasRow(string Text, params object[] Cells) =>
            Regex.IsMatch(Text, "(?m)^ *" + string.Join(" +", Cells.Select(c => Regex.Escape(Convert.ToString(c)))) + " *\r?$");

        // an 8-bit GSDF record whose completed check measured the ideal GSDF curve at 18 patches
        static GSDF CheckedRecord(DisplayInfoStruct Display)
        {
            GSDF g = new GSDF(Display) { LambSet = 0.2, LminSet = 1, LmaxSet = 350, LmaxPassCriteria = 350, LumRatioPassCriteria = 250, GSDFPassCriteria = 10 };
            g.InitGSDFCalcArrayLen(true);
            // JNDmin and JNDmax are taken at Lmin and Lmax plus the 0.2 ambient, that is 1.2 and
            // 350.2 cd/m2.
            g.JNDmin = GammaMathClass.JNDIndex(1.2);
            g.JNDmax = GammaMathClass.JNDIndex(350.2);
            g.Check.InitialiseLumData(18);
            for (int i = 0; i < 18; i++)
            {
                // Patch i sits at DDL 15 * i, so the 18 patches run 0, 15, … 255, and its
                // luminance is the one a linear step in JND index gives at that DDL.
                g.Check.DDL[i] = 15 * i;
                g.Check.Luminance[i] = GammaMathClass.Luminance(g.JNDmin + 15 * i * ((g.JNDmax - g.JNDmin) / 255));
            }
            g.LDashMinMeas = g.Check.Luminance[0];
            // Measured minima and maxima exclude ambient, so LambSet is subtracted from the first
            // and last patch luminance.
            g.LminMeas = g.LDashMinMeas - g.LambSet;
            g.LDashMaxMeas = g.Check.Luminance[17];
            g.LmaxMeas = g.LDashMaxMeas - g.LambSet;
            // Marked complete so the report treats this record as checked; CalcIdealDICOMCurve
            // then fills the GSDFLum values the graph rows are compared with.
            g.CheckCompleted = true;
            g.CalcIdealDICOMCurve();
            return g;
        }

        [Fact]
        public void ReportShowsTheCheckedDisplaysPassFailRowsAndGraphData()
        {
            // as the calibration program does at its start, before its report button
            new MyConfig(Globals.ConfigNames.BrasaTo).LoadAppSetting();
            DisplaysInfo Displays = new DisplaysInfo();
            Displays.GetMonitorWin32Info(false);
            // Every display gets a blank record, and only index 0 is replaced by the checked one.
            GSDF[] Records = Displays.Display.Select(d => new GSDF(d)).ToArray();
            GSDF Checked = Records[0] = CheckedRecord(Displays.Display[0]);

            string CalDate = DateTime.Now.ToString();
            DisplayHistConfig History = new DisplayHistConfig(Globals.ConfigNames.Calibration);
            History.AddDisplayHistSection();
            // The row is keyed by CalDate and deleted in the finally block, so it does not remain
            // in the shared config.
            History.UpdateDisplayHist(CalDate, "1", Displays.Display[0].DisplayID, "0.2", Checked.LminMeas.ToString(), Checked.LmaxMeas.ToString(), Checked.GSDFMaxErrorMeasuredCheck + "%", "");
            try
            {
                using (ReportCal Report = new ReportCal(Displays.Display, Records))
                {
                    Report.Show();
                    string Text = Report.Controls.OfType<ReportViewer>().Single().Text;

                    // The second argument is the failure message: the whole report text, to show
                    // what was actually rendered.
                    Assert.True(HasRow(Text, CalDate, "1", Displays.Display[0].DisplayID, "0.2", Checked.LminMeas, Checked.LmaxMeas, Checked.GSDFMaxErrorMeasuredCheck + "%", ""), Text);
                    // one subreport instance, for the checked display only
                    Assert.Single(Regex.Matches(Text, "Report MonitorCal.CalSubReport.rdlc").Cast<Match>());
                    Assert.Contains("DisplayIndex: 0", Text);
                    foreach (PassFailData Row in Checked.GetPassFailData())
                        Assert.True(HasRow(Text, Row.Quantity, Row.SetVal, Row.MeasuredVal, Row.PassCriteria, Row.PassFail), Row.Quantity);
                    // With the 8-bit arrays the graph index is the DDL, so row 75 carries
                    // GSDFLum[75] and patch 5 at DDL 15 * 5 = 75. Row 76 has no patch, so its
                    // measured cell is empty.
                    Assert.True(HasRow(Text, 75d, Checked.GSDFLum[75], Checked.Check.Luminance[5]));
                    Assert.True(HasRow(Text, 76d, Checked.GSDFLum[76], ""));
                    // Cells in order: the JND, the expected value, the +10% and -10% bounds, the
                    // +20% and -20% bounds, then the measured value.
                    Assert.True(HasRow(Text, Checked.Check.dL_LJND[5], Checked.Check.dL_LExpected[5], Checked.Check.dL_LExpected[5] * 1.1,
                        Checked.Check.dL_LExpected[5] * 0.9, Checked.Check.dL_LExpected[5] * 1.2, Checked.Check.dL_LExpected[5] * 0.8, Checked.Check.dL_LMeasured[5]));
                }
            }
            finally
            {
                History.DeleteDisplayHist(CalDate);
            }
        }

        [Fact]
        public void GraphDataPutsCheckPointsOnTheDdlScaleAndFloorsContrast()
        {
            // With 1024 entries, graph index i sits at DDL i / 4. Index 1023 is 255.75, check DDL
            // 10 lands on index 40 and DDL 255 on 1020, and an index with no check point has a
            // null cell.
            GSDF g = new GSDF { GammaArrayLen = 1024, GSDFLum = new double[1024] };
            g.Check.InitialiseLumData(3);
            g.Check.DDL = new[] { 0, 10, 255 };
            g.Check.Luminance = new[] { 1.0, 2.0, 300.0 };
            g.Check.dL_LMeasured = new[] { 0, -0.01, 0.02 };
            ReportCal.GraphXYDataSoruce Graph = new ReportCal.GraphXYDataSoruce();

            var Lum = Graph.GetGraphData(g);
            Assert.Equal(255.75, Lum[1023].ArrayDDLsCheck);
            Assert.Equal(2.0, Lum[40].ArrayMeasuredCheckLum);
            Assert.Equal(300.0, Lum[1020].ArrayMeasuredCheckLum);
            Assert.Null(Lum[41].ArrayMeasuredCheckLum);

            var Contrast = Graph.GetContrastGraphData(g);
            // The three measured values 0, -0.01 and 0.02 yield two points, 0.0001 and 0.02, so no
            // plotted value is zero or negative.
            Assert.Equal(new[] { 0.0001, 0.02 }, Contrast.Select(c => c.dLLMeasured));
        }
    }
}
