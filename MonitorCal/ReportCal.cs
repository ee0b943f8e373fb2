/*
 * Builds a printable calibration report in a ReportViewer form from the stored calibration
 * history, the configured luminance standard, the monitors found by a Win32 query, CPU and
 * graphics card details, and owner settings. On load, each dataset is wrapped in a
 * ReportDataSource whose Name must match a dataset in the embedded report, parameters are set, and
 * a subreport handler is attached. For every subreport instance, DisplaySubRept reads its
 * DisplayIndex parameter and adds luminance-curve, contrast-response, pass/fail and header
 * datasets built from the GSDF entry at that index. ScreenData and CPUData are filled during load
 * and read again by the header builder, so subreport processing relies on load having run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


using static BrasaToCommon.Globals;
using MonitorCal.Properties;
using Microsoft.Reporting.WinForms;
using Microsoft.Win32;
using System.IO;
using System.Security.Cryptography;

using System.Net.NetworkInformation;
using Newtonsoft.Json;
using BrasaToCommon;
using ConfigFileUtils;
using static BrasaToCommon.DisplayCalStandardsClass;

namespace MonitorCal
{
    public partial class ReportCal : Form
    {
        Common common = new Common();
        /// <summary>
        /// The display and GSDF arrays are only stored here; later calls index both with the same
        /// display number taken from a subreport parameter.
        /// </summary>
        public ReportCal(DisplayInfoStruct[] display, GSDF[] gsdf)
        {
            InitializeComponent();
            disp = display;
            gsdfp = gsdf;
        }
        DisplayInfoStruct[] disp;
        GSDF[] gsdfp;
        DisplayInfoStruct[] ScreenData;
        CommonHardwareInfo Hardware;
        List<HarwareKVP> CPUData;

        /// <summary>
        /// There is no await in the body, so all of it runs synchronously on the UI thread when the
        /// form loads.
        /// </summary>
        private async void ReportCal_Load(object sender, EventArgs e)
        {

            List<DisplayHistConfigElement> CalHistData = GetHist();


            ReportDataSource CalHistDataSource = new ReportDataSource();
            CalHistDataSource.Name = "DataSetCalHist";
            CalHistDataSource.Value = CalHistData;
            // CalibrationDate is compared as a string, so the latest is whichever value sorts last
            // in string order. First throws InvalidOperationException when the history is empty.
            string lastCalDate = CalHistData.OrderByDescending(x => x.CalibrationDate).First().CalibrationDate;

            List<ValuePairs> StndInfo = GetApplicableStandardInfo();
            ReportDataSource ApplicStnd = new ReportDataSource();
            ApplicStnd.Name = "DataSetApplicStnd";
            ApplicStnd.Value = StndInfo;

            ScreenData = GetScreenInfo();
            ReportDataSource MonitorInfoDataSource = new ReportDataSource();
            MonitorInfoDataSource.Name = "DataSetDispInf";
            MonitorInfoDataSource.Value = ScreenData;

            Hardware = new CommonHardwareInfo();
            Hardware.Initialise(false);
            // Kept in a field because GetReportTitleInfo reads the CPU name again while subreports
            // are processed.
            CPUData = Hardware.CPUHardwareInfo;

            ReportDataSource CPUInfoDataSource = new ReportDataSource();
            CPUInfoDataSource.Name = "DataSetCPUInfo";
            CPUInfoDataSource.Value = CPUData;

            ReportDataSource GraphicsCardInfoDataSource = new ReportDataSource();
            GraphicsCardInfoDataSource.Name = "DataSetGraphicsCard";
            GraphicsCardInfoDataSource.Value = Hardware.GraphicsCardInfoKVP();



            ReportParameterCollection parms = new ReportParameterCollection();
            parms.Add(new ReportParameter("ParamOwnerName", ConfigAppSettings.OwnerName));
            parms.Add(new ReportParameter("ParamOwnerAddress", ConfigAppSettings.OwnerAddress));
            parms.Add(new ReportParameter("ParamCompComName", ConfigAppSettings.ComputerCommonName));
            parms.Add(new ReportParameter("ParamCompLocatDesc", ConfigAppSettings.ComputerLocation));

            // Find returns null when no entry has this component name, and reading info then
            // throws NullReferenceException; the same holds for the next two lookups.
            parms.Add(new ReportParameter("ParamComputerName", CPUData.Find(x => x.component == "Name").info));
            parms.Add(new ReportParameter("ParamComputerManuf", CPUData.Find(x => x.component == "Manufacturer").info));
            parms.Add(new ReportParameter("ParamComputerSN", CPUData.Find(x => x.component == "Baseboard SN").info));
            LicSubCheck CheckLick = LicenceCheck.CheckLicAndSubscription();
            // An empty string is passed for a valid key, so the notice text appears only on
            // unlicensed copies.
            parms.Add(new ReportParameter("ParamLicenced", CheckLick.ValidLicKey ? "" : "Unlicensed Copy of Software"));
            parms.Add(new ReportParameter("ReportDate", lastCalDate));

            // Each name added above has to match a parameter declared in the embedded report
            // definition.
            reportViewer1.LocalReport.SetParameters(parms);


            reportViewer1.LocalReport.DataSources.Add(CalHistDataSource);
            reportViewer1.LocalReport.DataSources.Add(ApplicStnd);
            reportViewer1.LocalReport.DataSources.Add(MonitorInfoDataSource);
            reportViewer1.LocalReport.DataSources.Add(CPUInfoDataSource);
            reportViewer1.LocalReport.DataSources.Add(GraphicsCardInfoDataSource);

            // Subscribed after the data sources are added; the handler runs once for each
            // subreport instance the engine renders.
            reportViewer1.LocalReport.SubreportProcessing += DisplaySubRept;

            string PDFName = "PeldeFen_" + Hardware.HwInfo.ComputerName + "_" + lastCalDate;
            // Characters that are illegal in file names are replaced, so a slash in the date
            // string becomes an underscore. DisplayName serves as the default file name when the
            // report is exported.
            foreach (char c in System.IO.Path.GetInvalidFileNameChars()) PDFName = PDFName.Replace(c, '_');
            reportViewer1.LocalReport.DisplayName = PDFName;

            reportViewer1.RefreshReport();
        }
        /// <summary>
        /// Row shape for the luminance curve chart. The check luminance is nullable so points
        /// without a measurement stay empty.
        /// </summary>
        public class GSDFLumGraphData
        {
            public double ArrayDDLsCheck { get; set; }
            public double? ArrayMeasuredCheckLum { get; set; }
            public double ArrayMeasuredIdealLum { get; set; }
        }
        /// <summary>
        /// Row shape with expected and measured dL/L values for check and calibration runs.
        /// </summary>
        public class GSDFLumResponseGraphData
        {
            public double ArraydL_LMeasuredCheck { get; set; }
            public double ArraydL_LMeasuredCheckJND { get; set; }
            public double ArraydL_LMeasuredCal { get; set; }
            public double ArraydL_LMeasuredCalJND { get; set; }
            public double ArraydL_LExpectedCheck { get; set; }
            public double ArraydL_LExpectedCal { get; set; }
        }
        public class GraphData
        {
            public string gLabel { get; set; }
            public double Xval { get; set; }
            public double Yval { get; set; }
        }
        /// <summary>
        /// Row shape for the contrast-response chart: the ideal dL/L, bands at plus and minus 10
        /// and 20 percent of it, and the measured value.
        /// </summary>
        public class GraphDataContResp
        {
            public double XvalCR { get; set; }
            public double dLLIdeal { get; set; }
            public double plus10percnt { get; set; }
            public double minus10percnt { get; set; }
            public double plus20percnt { get; set; }
            public double minus20percnt { get; set; }

            public double dLLMeasured { get; set; }
        }

        public class GraphXYDataSoruce
        {
            public List<GSDFLumGraphData> GetGraphData(GSDF gsdf)
            {
                List<GSDFLumGraphData> LRGraph = new List<GSDFLumGraphData>();


                double xdata = 0;
                // Scales array indices onto the DDL axis. With 256 correction pairs and an array
                // length of 1024, the step is 0.25, so index 4 plots at 1.0.
                double dispPCT = (double)gsdf.GammaCorrectionPairs / gsdf.GammaArrayLen;

                for (int i = 0; i < gsdf.GammaArrayLen; i++)
                {
                    xdata = i * dispPCT;
                    LRGraph.Add(new GSDFLumGraphData { ArrayDDLsCheck = xdata, ArrayMeasuredIdealLum = gsdf.GSDFLum[i] });
                }

                for (int i = 0; i < gsdf.Check.DDL.Length; i++)
                {
                    // Matching uses exact double equality, so a check DDL is attached only when it
                    // equals some i * step. With a step of 0.25, DDL 3 matches index 12; DDLs that
                    // match nothing are ignored.
                    GSDFLumGraphData dd = LRGraph.Find(x => x.ArrayDDLsCheck == gsdf.Check.DDL[i]);
                    if (dd != null) dd.ArrayMeasuredCheckLum = gsdf.Check.Luminance[i];

                }
                return LRGraph;
            }
            public List<GraphDataContResp> GetContrastGraphData(GSDF gsdf)
            {
                double ideal = 0;
                List<GraphDataContResp> LRGraph = new List<GraphDataContResp>();

                // Index 0 is skipped, so the list holds NumPoints - 1 rows.
                for (int i = 1; i < gsdf.Check.NumPoints; i++)
                {
                    ideal = gsdf.Check.dL_LExpected[i];
                    // Measured values of zero or below are replaced by 0.0001 so every row still
                    // carries a measured point. With ideal 0.05 the bands are 0.055, 0.045, 0.06
                    // and 0.04.
                    if (gsdf.Check.dL_LMeasured[i] > 0)
                        LRGraph.Add(new GraphDataContResp
                        {
                            XvalCR = gsdf.Check.dL_LJND[i],
                            dLLIdeal = ideal,
                            plus10percnt = ideal * 1.1,
                            minus10percnt = ideal * 0.9,
                            plus20percnt = ideal * 1.2,
                            minus20percnt = ideal * 0.8,
                            dLLMeasured = gsdf.Check.dL_LMeasured[i]
                        });
                    else
                        LRGraph.Add(new GraphDataContResp
                        {
                            XvalCR = gsdf.Check.dL_LJND[i],
                            dLLIdeal = ideal,
                            plus10percnt = ideal * 1.1,
                            minus10percnt = ideal * 0.9,
                            plus20percnt = ideal * 1.2,
                            minus20percnt = ideal * 0.8,
                            dLLMeasured = .0001
                        });
                }

                return LRGraph;
            }
        }

        private void DisplaySubRept(object sender, SubreportProcessingEventArgs e)
        {
            ReportDataSource r = new ReportDataSource();
            // Values.First throws when the parameter has no values, and int.Parse throws on
            // non-numeric text. The parsed number indexes gsdfp and disp directly.
            int dispNo = int.Parse(e.Parameters["DisplayIndex"].Values.First());
            e.DataSources.Add(r);
            // Each call adds one named data source to the same event args, so one subreport
            // receives all four datasets.
            SubReportLuminanceGraph(dispNo, e);
            SubReportContrastRepGraph(dispNo, e);
            SubReportPassFailData(dispNo, e);
            SubReportScreenInfo(dispNo, e);
        }
        private void SubReportPassFailData(int DispIndex, SubreportProcessingEventArgs e)
        {
            ReportDataSource r = new ReportDataSource();
            r.Name = "DataSetPassFailTable";
            // GetPassFailData on the selected GSDF entry supplies the table rows.
            r.Value = gsdfp[DispIndex].GetPassFailData();
            e.DataSources.Add(r);
        }
        private void SubReportScreenInfo(int DispIndex, SubreportProcessingEventArgs e)
        {
            ReportDataSource r = new ReportDataSource();
            r.Name = "SubHeaderBlock";
            r.Value = GetReportTitleInfo(DispIndex);
            e.DataSources.Add(r);
        }

        private void SubReportLuminanceGraph(int DispIndex, SubreportProcessingEventArgs e)
        {
            GraphXYDataSoruce gd = new GraphXYDataSoruce();
            DisplayInfoStruct nm = disp[DispIndex];
            ReportDataSource r = new ReportDataSource();
            r.Name = "DataSetGSDFLumGraphData";
            // The GSDF entry for this display supplies the ideal curve and any matching check
            // luminances.
            r.Value = gd.GetGraphData(gsdfp[DispIndex]);
            e.DataSources.Add(r);
        }
        private void SubReportContrastRepGraph(int DispIndex, SubreportProcessingEventArgs e)
        {
            GraphXYDataSoruce gd = new GraphXYDataSoruce();
            DisplayInfoStruct nm = disp[DispIndex];
            ReportDataSource r = new ReportDataSource();
            r.Name = "DataSetGSDFContRespGraphData";
            // Rows come from the check points of the selected display.
            r.Value = gd.GetContrastGraphData(gsdfp[DispIndex]);
            e.DataSources.Add(r);
        }

        /// <summary>
        /// Copies every element of the display history section from the named configuration into a
        /// list, preserving the section's order.
        /// </summary>
        public List<DisplayHistConfigElement> GetHist()
        {
            List<DisplayHistConfigElement> HistData = new List<DisplayHistConfigElement>();


            DisplayHistConfig dhc = new DisplayHistConfig(ConfigNames.PeldeFen);
            DisplaysHistSection his = dhc.GetDisplayHistorySection();
            foreach (DisplayHistConfigElement dispElem in his.DisplaysHist)
            {
                HistData.Add(dispElem);
            }
            return HistData;
        }
        public DisplayInfoStruct[] GetScreenInfo()
        {
            DisplaysInfo displayInfo = new DisplaysInfo();
            // The query returns every monitor currently present. The loop below then drops each
            // one whose GSDF check is not marked completed.
            displayInfo.GetMonitorWin32Info(false);
            List<DisplayInfoStruct> dIS = displayInfo.Display.ToList();

            foreach (GSDF g in gsdfp)
            {
                // This removes the entry found by DisplayIndex, so DisplayIndex must be a valid
                // position in displayInfo.Display. List.Remove returns false rather than throwing when
                // the entry is already gone.
                if (!g.CheckCompleted) dIS.Remove(displayInfo.Display[g.ThisDisplay.DisplayIndex]);

            }

            // Only displays with a completed check remain, so ScreenData can hold fewer entries
            // than the display array.
            return dIS.ToArray();
        }

        public class SubHeaderInfo
        {
            public string Label { get; set; }
            public string Value { get; set; }
        }

        public List<ValuePairs> GetApplicableStandardInfo()
        {
            // Reads the selected standard's title, falling back to the stored default when the
            // setting is absent.
            MyConfig mc = new MyConfig(ConfigNames.PeldeFen);
            String Standard = mc.LoadAppSetting(ConfigConstants.comboBoxWhichStandard.Key, ConfigConstants.comboBoxWhichStandard.Value);

            // Array.Find returns null when no standard has this exact title, and that null is what
            // gets passed on.
            LuminanceStandard useThis = Array.Find(LumStandards, p => p.Title == Standard);
            return DisplayCalStandardsClass.ReturnListofStandardDisplay(useThis);
        }


        /// <summary>
        /// Builds the label/value rows for a subreport heading. The Date row uses the current date,
        /// unlike the ReportDate parameter, which uses the last calibration date.
        /// </summary>
        public List<SubHeaderInfo> GetReportTitleInfo(int display)
        {
            DisplayInfoStruct DispStr = null;
            // If several entries share the index, the last one wins. If none match, for example
            // because that display's check was not completed, DispStr stays null and the Display
            // rows below throw NullReferenceException.
            foreach (DisplayInfoStruct d in ScreenData) if (display == d.DisplayIndex) DispStr = d;

            return new List<SubHeaderInfo>
            {
                new SubHeaderInfo{Label = "Date" , Value = DateTime.Now.ToShortDateString()},
                new SubHeaderInfo{Label = "Owner" , Value = ConfigAppSettings.OwnerName},
                new SubHeaderInfo{Label = "CPU" , Value = CPUData.Find(x => x.component == "Name").info},
                new SubHeaderInfo{Label = "Display" , Value = DispStr.DisplayFriendlyName},
                new SubHeaderInfo{Label = "Display Name" , Value = DispStr.DisplayString},
                new SubHeaderInfo{Label = "Display ID" , Value = DispStr.DisplayID},
                new SubHeaderInfo{Label = "Graphics Card" , Value =DispStr.AdaptorString }
            };
        }
    }
}
