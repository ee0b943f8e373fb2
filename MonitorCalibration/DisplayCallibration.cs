/*
 * Loads saved settings into the display calibration dialog, filters typed numbers, pads charts,
 * and declares two Win32 calls. The constructor builds the designer controls and puts PicBox
 * inside ScreenPatchForm, with clicks on either going to PauseStopPatchFormNo.
 * SetControlsFromConfig fills the grey patch set and standard lists, restores check boxes and text
 * boxes from ConfigAppSettings, and picks the display. It then loads that display's luminance
 * values, decrypts the licence data and finally refreshes the grids. displaysInfo must be assigned
 * before SetControlsFromConfig runs, because it reads displaysInfo.Display to find the saved
 * monitor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using BrasaToCommon;

using static BrasaToCommon.DisplayCalStandardsClass;
using Newtonsoft.Json;
using MonitorCalibration.Properties;
using System.Management;
using System.Drawing.Printing;
using System.Drawing.Text;
using Microsoft.Win32.TaskScheduler;

using System.Runtime.InteropServices;
using System.Media;
using static BrasaToCommon.CommonTestImages;
using System.Runtime;
using System.Threading;
using System.Security.Principal;

namespace MonitorCalibration
{
    public partial class DisplayCallibration : Form
    {
        public AppStatus appStatus = new AppStatus();
        PrintDocument docToPrint = new PrintDocument();
        public DisplaysInfo displaysInfo;
        /// <summary>
        /// Starts as a fresh instance, so the fallback to the first display in
        /// SetControlsFromConfig runs only if this field has been set to null; per-display settings
        /// are looked up by its DisplayID.
        /// </summary>
        DisplayInfoStruct Display = new DisplayInfoStruct();
        public GSDF[] gsdf;
        ConfigFileUtils.Common common = new ConfigFileUtils.Common();

        public i1d3Photometer.i1d3YxyCIE1931 dYxyCalc = new i1d3Photometer.i1d3YxyCIE1931();
        public i1d3Photometer.i1d3XYZCIE1931 dXYZMeasure = new i1d3Photometer.i1d3XYZCIE1931();
        public i1d3Photometer.RGBCIE1931 RGBCalc = new i1d3Photometer.RGBCIE1931();
        public CommonHardwareInfo Hardware;
        GammaMathClass GammaCal = new GammaMathClass();
        private ushort[] GammaEdit = new ushort[256];
        /// <summary>
        /// One patch window and picture box per dialog; the constructor nests PicBox inside
        /// ScreenPatchForm and routes clicks on both to the same handler.
        /// </summary>
        Form ScreenPatchForm = new Form();
        PictureBox PicBox = new PictureBox();
        bool CheckingPhase = true;
        int MeasurmentNo = 0;
        /// <summary>
        /// Index into the grey patch set list, copied from ComboBoxLumCalPoints.SelectedIndex; -1
        /// when nothing is selected.
        /// </summary>
        int SelectedGreyPatchCalSet = 0;
        int SelectedGreyPatchCheckSet = 0;
        CommonTestImages TestImage = new CommonTestImages();
        /// <summary>
        /// Fixed at nine entries; any code that writes here must keep its index within 0 to 8.
        /// </summary>
        private double[] UniformityMeasurments = new double[9];
        public LicenceData SubscriptionData;
        public DialogResult diaResult = new DialogResult();
        private static IntPtr ptrToInt32;
        private int UniformityPoint;
        private IContainer components = null;

        private GroupBox DisplayCalibrationgroupBox;
        private System.Windows.Forms.Timer MeasureGammaTimer;
        private TabPage tabPageData;
        private DataGridView dataGridViewMeasureVals;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn DDL;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private Label label6;
        private TabPage tabPageDLGraph;
        private Chart chartContrastResponse;
        private TabPage tabPageSetUp;
        private Label label1;
        private ComboBox LumCheckPointsComboBox;
        private Button buttonApllySelectedStandard;
        private GroupBox groupBoxPassCriteria;
        private Label labelGSDFFitPassCriteria;
        private Label labeLmaxPassCriteria;
        private Label labelLumRatioPassCriteria;
        private TextBox textBoxGSDFFitPassCriteria;
        private TextBox textBoxLmaxPassCriteria;
        private TextBox textBoxLumRatioPassCriteria;
        private GroupBox groupBox2;
        private Label labelDisplayCalFactComboBox;
        private ComboBox comboBoxSelectDisplayCalFactors;
        private CheckBox checkBoxSetSameCalFacgtorsForAll;
        private TextBox textBoxLmin;
        private Label labelLamb;
        private Label labelLumMax;
        private TextBox textBoxLamb;
        private TextBox textBoxLmax;
        private Label labelLumMin;
        private Button buttonMeasureAmbientLuminance;
        private Button buttonIlluminance;
        private TextBox textBoxIlluminanceMeasurement;
        private Label label10;
        private ComboBox comboBoxWhichStandard;
        private DataGridView dataGridViewStandardsValues;
        private DataGridViewTextBoxColumn ValueName;
        private DataGridViewTextBoxColumn Value;
        private CheckBox checkBoxAutoMeasureAndCheck;
        private ComboBox ComboBoxLumCalPoints;
        private Label LuminacePatcheslabel;
        private TabPage tabPageMeasure;
        private DataGridView dataGridMeasuredTargetVals;
        private Button buttonCaliGamma;
        private Button buttonExitDisplayCal;
        private Chart ChartLuminance;
        private Button buttonCheckGamma;
        private ComboBox ComboBoxDisplaySelector;
        private Label Displaylabel;
        private Button ButtonIdentifyMonitors;
        private TabControl tabControlCal;
        private DataGridView dataGridHistory;
        private Label label11;
        private Button buttonPrintReport;
        private PrintDialog printDialog1;
        private Button buttonShowTestImage;
        private Label label12;
        private DataGridViewTextBoxColumn CalDate;
        private DataGridViewTextBoxColumn DisplayNo;
        private DataGridViewTextBoxColumn Lamb;
        private DataGridViewTextBoxColumn Lmin;
        private DataGridViewTextBoxColumn Lmax;
        private DataGridViewTextBoxColumn DICOMConform;
        private Button buttonActivateForm;
        private Button buttonMeasureSingleIlluminance;
        private TabPage tabPageJNDError;
        private Chart chartJNDEr;
        private ComboBox comboBoxTestImage;
        private Label label14;
        private TextBox textBoxUniformityCriteria;
        private Button buttonMeasureUniformity;
        private Panel panel3;
        private Panel panel1;
        private GroupBox groupBox4;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabelBitDepth;
        private ToolStripStatusLabel toolStripStatusLabelLic;
        private CheckBox checkBox8BitDepth;
        private Button buttonDeleteVeriRecords;
        private CheckBox checkBoxUniformBeep;
        private Label label15;
        private DataGridView dataGridDeviceInfo;
        private DataGridViewTextBoxColumn Device;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
        private ToolStripStatusLabel toolStripIntTime;
        private ToolStripStatusLabel toolStripStatusLabelLostGreySteps;
        private LinkLabel linkLabelHelpFile;
        private TextBox textBoxDisplayIllumianceMax;
        private Label labelDisplayIllumanceMax;
        private DataGridViewTextBoxColumn Qty;
        private DataGridViewTextBoxColumn SetValue;
        private DataGridViewTextBoxColumn MeasuredValue;
        private DataGridViewTextBoxColumn Criteria;
        private DataGridViewTextBoxColumn Pass;
        private PictureBox pictureBoxInstruct;
        private TextBox textBoxInstruct;
        private Button buttonPostToWeb;
        private TabPage tabPageColAcc;
        private Chart chartColour;
        private CheckBox checkBoxCIED65;
        private GroupBox groupBox1;
        private Label label9;
        private ComboBox comboBoxReminderMonths;
        private CheckBox checkBoxAutoReminer;
        private Label label7;
        private ComboBox comboBoxDisplayTechnology;
        private Label labelCantLoadPhomoeterCals;
        private Button buttonPhotomCalListRefresh;
        private TabPage tabPageUserSetUp;
        private Button buttonRevokeLicence;
        private Button buttonCheckLic;
        private GroupBox groupBox3;
        private GroupBox groupBoxOwnerInformation;
        private TextBox textBoxOwnerAddress;
        private Label label3;
        private Label label5;
        private TextBox textBoxOwnerName;
        private GroupBox groupBoxComputerIdentifyingInformation;
        private Label label2;
        private TextBox textBoxComputerLocation;
        private Label Label4;
        private TextBox textBoxComputerCommonName;
        private Label label8;

        /// <summary>
        /// Order matters here: the lists are filled before selections are restored, the indices are
        /// read after the selections, and the grids are refreshed last so they see every loaded
        /// value.
        /// </summary>
        public void SetControlsFromConfig()
        {
            try
            {
                // Reads per-display values such as Lamb, Lmin, Lmax and photometer type, each
                // keyed by a display's DisplayID.
                ConfigFileUtils.DisplaysConfig dispConfig = new ConfigFileUtils.DisplaysConfig(Globals.ConfigNames.displayCalibrationDialogControlSetValues);

                // Both combo boxes receive the same names in the same order, so a selected index
                // in either maps to the same position in Patches.Set().
                foreach (GreyArray greyarr in Patches.Set())
                {
                    ComboBoxLumCalPoints.Items.Add(greyarr.Name);
                    LumCheckPointsComboBox.Items.Add(greyarr.Name);
                }

                // The saved set names are matched against the names just added; if a saved name is
                // not in the list, the index read later reflects no match.
                ComboBoxLumCalPoints.SelectedItem = ConfigAppSettings.LuminanceCalPatchSet;
                LumCheckPointsComboBox.SelectedItem = ConfigAppSettings.LuminanceCheckPatchSet;

                // Settings are stored as text and compared exactly, so only the string "True"
                // checks a box; "true", "False" or an empty value all leave it unchecked.
                checkBox8BitDepth.Checked = ("True" == ConfigAppSettings.checkBox8BitDepth);
                checkBoxUniformBeep.Checked = ("True" == ConfigAppSettings.checkBoxUniformBeep);
                checkBoxCIED65.Checked = ("True" == ConfigAppSettings.checkBoxCIED65);

                // Must run after the SelectedItem assignments above, otherwise these indices would
                // not reflect the restored choice.
                SelectedGreyPatchCalSet = ComboBoxLumCalPoints.SelectedIndex;
                SelectedGreyPatchCheckSet = LumCheckPointsComboBox.SelectedIndex;

                checkBoxAutoMeasureAndCheck.Checked = ("True" == ConfigAppSettings.checkBoxAutoMeasureAndCheck);
                checkBoxSetSameCalFacgtorsForAll.Checked = ("True" == ConfigAppSettings.checkBoxSetSameCalFacgtorsForAll);

                // With one set of factors shared by all displays, the per-display factor selector
                // and its label are hidden; otherwise both are shown.
                if (checkBoxSetSameCalFacgtorsForAll.Checked)
                {
                    comboBoxSelectDisplayCalFactors.Hide();
                    labelDisplayCalFactComboBox.Hide();
                }

                else
                {
                    comboBoxSelectDisplayCalFactors.Show();
                    labelDisplayCalFactComboBox.Show();
                }


                this.comboBoxWhichStandard.Items.AddRange(BrasaToCommon.DisplayCalStandardsClass.GetListofStandardsByName().ToArray());

                this.comboBoxWhichStandard.SelectedItem = ConfigAppSettings.comboBoxWhichStandard;

                // Finds the standard whose Title equals the selected text; Array.Find gives the
                // element type's default when no title matches.
                common.luminanceStandard = Array.Find(LumStandards, p => p.Title == (string)comboBoxWhichStandard.SelectedItem);


                // Looks for the display whose DisplayID equals the saved monitor ID; disp stays
                // null when that monitor is not currently present.
                DisplayInfoStruct disp = Array.Find(this.displaysInfo.Display, d => d.DisplayID.Equals(ConfigAppSettings.comboBoxWhichMonitor));

                // Selector items are one-based text: a DisplayIndex of 0 selects "1" and 2 selects
                // "3"; with no match the first display, "1", is chosen.
                string selDisplay = "1";
                if (null != disp)
                    selDisplay = (disp.DisplayIndex + 1).ToString();

                ComboBoxDisplaySelector.SelectedItem = selDisplay;
                comboBoxSelectDisplayCalFactors.SelectedItem = selDisplay;
                // Always starts on the first test image, whatever was chosen before.
                comboBoxTestImage.SelectedIndex = 0;

                textBoxLmaxPassCriteria.Text = ConfigAppSettings.LmaxPass;
                textBoxLumRatioPassCriteria.Text = ConfigAppSettings.LumRatioPass;
                textBoxGSDFFitPassCriteria.Text = ConfigAppSettings.GSDFdLlFitPass;
                textBoxUniformityCriteria.Text = ConfigAppSettings.Uniformity;
                textBoxDisplayIllumianceMax.Text = ConfigAppSettings.DisplayIlluminance;

                textBoxComputerCommonName.Text = ConfigAppSettings.ComputerCommonName;
                textBoxComputerLocation.Text = ConfigAppSettings.ComputerLocation;
                textBoxOwnerName.Text = ConfigAppSettings.OwnerName;
                textBoxOwnerAddress.Text = ConfigAppSettings.OwnerAddress;
                checkBoxAutoReminer.Checked = ("True" == ConfigAppSettings.checkBoxSetCalibratioReminder);
                comboBoxReminderMonths.SelectedItem = ConfigAppSettings.comboBoxReminderMonths;

                // Falls back to the first entry, which needs displaysInfo.Display to hold at least
                // one display.
                if (null == Display)
                    Display = displaysInfo.Display[0];

                this.textBoxLamb.Text = dispConfig.LoadDisplaySetting(Display.DisplayID, DisplayVar.Lamb);
                this.textBoxLmin.Text = dispConfig.LoadDisplaySetting(Display.DisplayID, DisplayVar.Lmin);
                this.textBoxLmax.Text = dispConfig.LoadDisplaySetting(Display.DisplayID, DisplayVar.Lmax);
                string Photomtech = dispConfig.LoadDisplaySetting(Display.DisplayID, DisplayVar.PhotometerCalType);
                // FindIndex returns -1 when no photometer calibration has a matching EDRtype, and
                // an index of -1 leaves the technology box with no selection.
                comboBoxDisplayTechnology.SelectedIndex = i1d3sensor.PhotomCalList.FindIndex(item => item.EDRtype == Photomtech);

                string strenc = ConfigAppSettings.SubscriptionData;
                // Only a decrypted result longer than 50 characters is treated as licence JSON; a
                // shorter one, such as an empty string, leaves SubscriptionData unchanged.
                string result = BrasaToCommon.LicDataServices.ProcessDecryption(strenc, BrasaToCommon.Globals.key);
                if (result.Length > 50)
                    SubscriptionData = JsonConvert.DeserializeObject<LicenceData>(result);

                // Runs after every text box above is filled, since the defaults are read from
                // those boxes.
                SetDefaultValuesFromTextBoxes();



                UpdateCalDataGrid();
                UpdateHistoryDataGrid();


            }
            catch (Exception ex)
            {
                // Any exception stops the remaining steps; controls set before the failure keep
                // their new values, and the message is appended to the log file and also shown to
                // the user.
                System.IO.File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Debug Message. SetControlsFromConfig() Exception: " + ex.Message + Environment.NewLine);
                MessageBox.Show("Set Controls From Config Exception: " + ex.Message, "SetControlsFromConfig() Exception .",  MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }

        /// <summary>
        /// Builds the designer controls and attaches the patch window's click handling; a failure
        /// is reported in a message box and not rethrown, so the form may be only partly set up.
        /// </summary>
        public DisplayCallibration()
        {


            try
            {
                InitializeComponent();
                 // Removing the handler before adding it leaves exactly one subscription; removing
                 // a handler that was never added does nothing.
                 ScreenPatchForm.Click -= new System.EventHandler(PauseStopPatchFormNo);
                PicBox.Click -= new System.EventHandler(PauseStopPatchFormNo);
                ScreenPatchForm.Click += new System.EventHandler(PauseStopPatchFormNo);
                PicBox.Click += new System.EventHandler(PauseStopPatchFormNo);
                // PicBox becomes a child of the patch window, so it is shown and disposed along
                // with ScreenPatchForm.
                ScreenPatchForm.Controls.Add(PicBox);
         
            }
            catch(Exception ex)
            {
                MessageBox.Show("DisplayCallibration Exception : " + ex.Message, "DisplayCallibration() Exception .",  MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }
        /// <summary>
        /// Attach to a TextBox's KeyPress event; setting Handled drops the key, so only digits, one
        /// decimal point and control keys such as backspace reach the box.
        /// </summary>
        public void NumericOnly_KeyPress(object sender, KeyPressEventArgs e)
        {
            // allows 0-9, backspace
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != '.'))
            {
                // Letters, spaces and a minus sign all end up here, so negative values cannot be
                // typed.
                e.Handled = true;
            }

            // allows 1 decimal point
            if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
            {
                // The sender is treated as a TextBox; with "12.5" already in the box a second '.'
                // is dropped, while "12" accepts one.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Adds an invisible two-point line from min to max, hidden from the legend, so automatic
        /// axis ranges stretch to cover both corners even when the real series span less; for
        /// example min (0,0) and max (255,500) keep the axes at least that wide.
        /// </summary>
        void ChartAddBlankSeries(ref Chart chart, PointF min, PointF max)
        {
            // Series names must be unique within a chart, so a second call on the same chart fails
            // unless the earlier "Blank" series was removed.
            chart.Series.Add("Blank");
            chart.Series["Blank"].ChartType = SeriesChartType.Line;
            chart.Series["Blank"].Color = Color.Transparent;
            chart.Series["Blank"].Points.AddXY(min.X, min.Y);
            chart.Series["Blank"].Points.AddXY(max.X, max.Y);
            chart.Series["Blank"].IsVisibleInLegend = false;
        }

        /// <summary>
        /// Win32 SendMessage from user32.dll: sends a message with two integer parameters straight
        /// to the window handle and returns the result the window gives back.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, int hMsg, int wParam, int lParam);
        /// <summary>
        /// Win32 mouse_event from user32.dll: produces mouse input, with dwFlags choosing the
        /// action and dx, dy giving movement or position.
        /// </summary>
        [DllImport("user32.dll")]
        static extern void mouse_event(Int32 dwFlags, Int32 dx, Int32 dy, Int32 dwData, UIntPtr dwExtraInfo);

    }
}
