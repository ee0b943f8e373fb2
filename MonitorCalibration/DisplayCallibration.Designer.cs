using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace MonitorCalibration
{
    partial class DisplayCallibration
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ChartArea chartArea1 = new ChartArea();
            Series series1 = new Series();
            Series series2 = new Series();
            Series series3 = new Series();
            ChartArea chartArea2 = new ChartArea();
            Series series4 = new Series();
            Series series5 = new Series();
            Series series6 = new Series();
            Series series7 = new Series();
            Series series8 = new Series();
            Series series9 = new Series();
            Series series10 = new Series();
            ChartArea chartArea3 = new ChartArea();
            Series series11 = new Series();
            ChartArea chartArea4 = new ChartArea();
            Series series12 = new Series();
            Series series13 = new Series();
            Series series14 = new Series();
            Series series15 = new Series();
            Series series16 = new Series();
            Series series17 = new Series();
            this.MeasureGammaTimer = new Timer(this.components);
            this.printDialog1 = new PrintDialog();
            this.statusStrip = new StatusStrip();
            this.toolStripStatusLabelLic = new ToolStripStatusLabel();
            this.toolStripStatusLabelBitDepth = new ToolStripStatusLabel();
            this.toolStripIntTime = new ToolStripStatusLabel();
            this.toolStripStatusLabelLostGreySteps = new ToolStripStatusLabel();
            this.panel1 = new Panel();
            this.DisplayCalibrationgroupBox = new GroupBox();
            this.Displaylabel = new Label();
            this.ComboBoxDisplaySelector = new ComboBox();
            this.ButtonIdentifyMonitors = new Button();
            this.buttonCaliGamma = new Button();
            this.buttonCheckGamma = new Button();
            this.checkBoxAutoMeasureAndCheck = new CheckBox();
            this.buttonMeasureUniformity = new Button();
            this.buttonMeasureSingleIlluminance = new Button();
            this.label12 = new Label();
            this.comboBoxTestImage = new ComboBox();
            this.buttonShowTestImage = new Button();
            this.buttonPrintReport = new Button();
            this.buttonExitDisplayCal = new Button();
            this.pictureBoxInstruct = new PictureBox();
            this.textBoxInstruct = new TextBox();
            this.buttonActivateForm = new Button();
            this.linkLabelHelpFile = new LinkLabel();
            this.panel3 = new Panel();
            this.tabControlCal = new TabControl();
            this.tabPageSetUp = new TabPage();
            this.groupBox2 = new GroupBox();
            this.labelDisplayCalFactComboBox = new Label();
            this.comboBoxSelectDisplayCalFactors = new ComboBox();
            this.checkBoxSetSameCalFacgtorsForAll = new CheckBox();
            this.labelLamb = new Label();
            this.textBoxLamb = new TextBox();
            this.buttonMeasureAmbientLuminance = new Button();
            this.labelLumMin = new Label();
            this.textBoxLmin = new TextBox();
            this.labelLumMax = new Label();
            this.textBoxLmax = new TextBox();
            this.label7 = new Label();
            this.comboBoxDisplayTechnology = new ComboBox();
            this.labelCantLoadPhomoeterCals = new Label();
            this.buttonPhotomCalListRefresh = new Button();
            this.label8 = new Label();
            this.textBoxIlluminanceMeasurement = new TextBox();
            this.buttonIlluminance = new Button();
            this.groupBox4 = new GroupBox();
            this.LuminacePatcheslabel = new Label();
            this.ComboBoxLumCalPoints = new ComboBox();
            this.label1 = new Label();
            this.LumCheckPointsComboBox = new ComboBox();
            this.checkBox8BitDepth = new CheckBox();
            this.checkBoxCIED65 = new CheckBox();
            this.checkBoxUniformBeep = new CheckBox();
            this.groupBoxPassCriteria = new GroupBox();
            this.label10 = new Label();
            this.comboBoxWhichStandard = new ComboBox();
            this.buttonApllySelectedStandard = new Button();
            this.labeLmaxPassCriteria = new Label();
            this.textBoxLmaxPassCriteria = new TextBox();
            this.labelLumRatioPassCriteria = new Label();
            this.textBoxLumRatioPassCriteria = new TextBox();
            this.labelGSDFFitPassCriteria = new Label();
            this.textBoxGSDFFitPassCriteria = new TextBox();
            this.label14 = new Label();
            this.textBoxUniformityCriteria = new TextBox();
            this.labelDisplayIllumanceMax = new Label();
            this.textBoxDisplayIllumianceMax = new TextBox();
            this.dataGridViewStandardsValues = new DataGridView();
            this.ValueName = new DataGridViewTextBoxColumn();
            this.Value = new DataGridViewTextBoxColumn();
            this.label15 = new Label();
            this.dataGridDeviceInfo = new DataGridView();
            this.Device = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn9 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn10 = new DataGridViewTextBoxColumn();
            this.tabPageMeasure = new TabPage();
            this.dataGridMeasuredTargetVals = new DataGridView();
            this.Qty = new DataGridViewTextBoxColumn();
            this.SetValue = new DataGridViewTextBoxColumn();
            this.MeasuredValue = new DataGridViewTextBoxColumn();
            this.Criteria = new DataGridViewTextBoxColumn();
            this.Pass = new DataGridViewTextBoxColumn();
            this.ChartLuminance = new Chart();
            this.tabPageData = new TabPage();
            this.label6 = new Label();
            this.dataGridViewMeasureVals = new DataGridView();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.DDL = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.label11 = new Label();
            this.dataGridHistory = new DataGridView();
            this.CalDate = new DataGridViewTextBoxColumn();
            this.DisplayNo = new DataGridViewTextBoxColumn();
            this.Lamb = new DataGridViewTextBoxColumn();
            this.Lmin = new DataGridViewTextBoxColumn();
            this.Lmax = new DataGridViewTextBoxColumn();
            this.DICOMConform = new DataGridViewTextBoxColumn();
            this.buttonDeleteVeriRecords = new Button();
            this.tabPageDLGraph = new TabPage();
            this.chartContrastResponse = new Chart();
            this.tabPageJNDError = new TabPage();
            this.chartJNDEr = new Chart();
            this.tabPageColAcc = new TabPage();
            this.chartColour = new Chart();
            this.tabPageUserSetUp = new TabPage();
            this.groupBoxComputerIdentifyingInformation = new GroupBox();
            this.Label4 = new Label();
            this.textBoxComputerCommonName = new TextBox();
            this.label2 = new Label();
            this.textBoxComputerLocation = new TextBox();
            this.groupBoxOwnerInformation = new GroupBox();
            this.label5 = new Label();
            this.textBoxOwnerName = new TextBox();
            this.label3 = new Label();
            this.textBoxOwnerAddress = new TextBox();
            this.groupBox1 = new GroupBox();
            this.checkBoxAutoReminer = new CheckBox();
            this.label9 = new Label();
            this.comboBoxReminderMonths = new ComboBox();
            this.groupBox3 = new GroupBox();
            this.buttonCheckLic = new Button();
            this.buttonRevokeLicence = new Button();
            this.buttonPostToWeb = new Button();
            this.statusStrip.SuspendLayout();
            this.panel1.SuspendLayout();
            this.DisplayCalibrationgroupBox.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxInstruct)).BeginInit();
            this.panel3.SuspendLayout();
            this.tabControlCal.SuspendLayout();
            this.tabPageSetUp.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBoxPassCriteria.SuspendLayout();
            ((ISupportInitialize)(this.dataGridViewStandardsValues)).BeginInit();
            ((ISupportInitialize)(this.dataGridDeviceInfo)).BeginInit();
            this.tabPageMeasure.SuspendLayout();
            ((ISupportInitialize)(this.dataGridMeasuredTargetVals)).BeginInit();
            ((ISupportInitialize)(this.ChartLuminance)).BeginInit();
            this.tabPageData.SuspendLayout();
            ((ISupportInitialize)(this.dataGridViewMeasureVals)).BeginInit();
            ((ISupportInitialize)(this.dataGridHistory)).BeginInit();
            this.tabPageDLGraph.SuspendLayout();
            ((ISupportInitialize)(this.chartContrastResponse)).BeginInit();
            this.tabPageJNDError.SuspendLayout();
            ((ISupportInitialize)(this.chartJNDEr)).BeginInit();
            this.tabPageColAcc.SuspendLayout();
            ((ISupportInitialize)(this.chartColour)).BeginInit();
            this.tabPageUserSetUp.SuspendLayout();
            this.groupBoxComputerIdentifyingInformation.SuspendLayout();
            this.groupBoxOwnerInformation.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // MeasureGammaTimer
            this.MeasureGammaTimer.Interval = 200;
            // printDialog1
            this.printDialog1.UseEXDialog = true;
            // statusStrip
            this.statusStrip.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusLabelLic,
            this.toolStripStatusLabelBitDepth,
            this.toolStripIntTime,
            this.toolStripStatusLabelLostGreySteps});
            this.statusStrip.Location = new Point(0, 898);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new Size(1240, 22);
            // toolStripStatusLabelLic
            this.toolStripStatusLabelLic.Name = "toolStripStatusLabelLic";
            this.toolStripStatusLabelLic.Size = new Size(0, 17);
            // toolStripStatusLabelBitDepth
            this.toolStripStatusLabelBitDepth.Name = "toolStripStatusLabelBitDepth";
            this.toolStripStatusLabelBitDepth.Size = new Size(0, 17);
            // toolStripIntTime
            this.toolStripIntTime.Name = "toolStripIntTime";
            this.toolStripIntTime.Size = new Size(0, 17);
            // toolStripStatusLabelLostGreySteps
            this.toolStripStatusLabelLostGreySteps.Name = "toolStripStatusLabelLostGreySteps";
            this.toolStripStatusLabelLostGreySteps.Size = new Size(0, 17);
            // panel1
            this.panel1.Controls.Add(this.DisplayCalibrationgroupBox);
            this.panel1.Controls.Add(this.pictureBoxInstruct);
            this.panel1.Controls.Add(this.textBoxInstruct);
            this.panel1.Controls.Add(this.buttonActivateForm);
            this.panel1.Controls.Add(this.linkLabelHelpFile);
            this.panel1.Dock = DockStyle.Left;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(260, 898);
            // DisplayCalibrationgroupBox
            this.DisplayCalibrationgroupBox.Controls.Add(this.Displaylabel);
            this.DisplayCalibrationgroupBox.Controls.Add(this.ComboBoxDisplaySelector);
            this.DisplayCalibrationgroupBox.Controls.Add(this.ButtonIdentifyMonitors);
            this.DisplayCalibrationgroupBox.Controls.Add(this.buttonCaliGamma);
            this.DisplayCalibrationgroupBox.Controls.Add(this.buttonCheckGamma);
            this.DisplayCalibrationgroupBox.Controls.Add(this.checkBoxAutoMeasureAndCheck);
            this.DisplayCalibrationgroupBox.Controls.Add(this.buttonMeasureUniformity);
            this.DisplayCalibrationgroupBox.Controls.Add(this.buttonMeasureSingleIlluminance);
            this.DisplayCalibrationgroupBox.Controls.Add(this.label12);
            this.DisplayCalibrationgroupBox.Controls.Add(this.comboBoxTestImage);
            this.DisplayCalibrationgroupBox.Controls.Add(this.buttonShowTestImage);
            this.DisplayCalibrationgroupBox.Controls.Add(this.buttonPrintReport);
            this.DisplayCalibrationgroupBox.Controls.Add(this.buttonExitDisplayCal);
            this.DisplayCalibrationgroupBox.Location = new Point(6, 6);
            this.DisplayCalibrationgroupBox.Name = "DisplayCalibrationgroupBox";
            this.DisplayCalibrationgroupBox.Size = new Size(248, 452);
            this.DisplayCalibrationgroupBox.Text = "Display Calibration";
            // Displaylabel
            this.Displaylabel.AutoSize = true;
            this.Displaylabel.Location = new Point(12, 28);
            this.Displaylabel.Name = "Displaylabel";
            this.Displaylabel.Text = "Display";
            // ComboBoxDisplaySelector
            this.ComboBoxDisplaySelector.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboBoxDisplaySelector.Location = new Point(90, 24);
            this.ComboBoxDisplaySelector.Name = "ComboBoxDisplaySelector";
            this.ComboBoxDisplaySelector.Size = new Size(60, 21);
            this.ComboBoxDisplaySelector.SelectedIndexChanged += new System.EventHandler(this.ComboBoxDisplaySelector_SelectedIndexChanged);
            // ButtonIdentifyMonitors
            this.ButtonIdentifyMonitors.Location = new Point(12, 56);
            this.ButtonIdentifyMonitors.Name = "ButtonIdentifyMonitors";
            this.ButtonIdentifyMonitors.Size = new Size(224, 30);
            this.ButtonIdentifyMonitors.Text = "Identify Monitors";
            this.ButtonIdentifyMonitors.Click += new System.EventHandler(this.ButtonIdentifyMonitors_Click);
            // buttonCaliGamma
            this.buttonCaliGamma.Location = new Point(12, 94);
            this.buttonCaliGamma.Name = "buttonCaliGamma";
            this.buttonCaliGamma.Size = new Size(224, 40);
            this.buttonCaliGamma.Text = "Calibrate";
            this.buttonCaliGamma.Click += new System.EventHandler(this.CalibrateGammabutton_Click);
            this.buttonCaliGamma.MouseEnter += new System.EventHandler(this.buttonCaliGamma_MouseEnter);
            this.buttonCaliGamma.MouseLeave += new System.EventHandler(this.DisplayIconInPictureBox_MouseLeave);
            // buttonCheckGamma
            this.buttonCheckGamma.Location = new Point(12, 142);
            this.buttonCheckGamma.Name = "buttonCheckGamma";
            this.buttonCheckGamma.Size = new Size(224, 40);
            this.buttonCheckGamma.Text = "Check";
            this.buttonCheckGamma.Click += new System.EventHandler(this.CheckGammabutton_Click);
            this.buttonCheckGamma.MouseEnter += new System.EventHandler(this.buttonCaliGamma_MouseEnter);
            this.buttonCheckGamma.MouseLeave += new System.EventHandler(this.DisplayIconInPictureBox_MouseLeave);
            // checkBoxAutoMeasureAndCheck
            this.checkBoxAutoMeasureAndCheck.Location = new Point(12, 188);
            this.checkBoxAutoMeasureAndCheck.Name = "checkBoxAutoMeasureAndCheck";
            this.checkBoxAutoMeasureAndCheck.Size = new Size(224, 20);
            this.checkBoxAutoMeasureAndCheck.Text = "Check straight after calibrating";
            this.checkBoxAutoMeasureAndCheck.CheckedChanged += new System.EventHandler(this.checkBoxAutoMeasureAndCheck_CheckedChanged);
            // buttonMeasureUniformity
            this.buttonMeasureUniformity.Location = new Point(12, 214);
            this.buttonMeasureUniformity.Name = "buttonMeasureUniformity";
            this.buttonMeasureUniformity.Size = new Size(224, 30);
            this.buttonMeasureUniformity.Text = "Uniformity";
            this.buttonMeasureUniformity.Click += new System.EventHandler(this.buttonMeasureUniformity_Click);
            this.buttonMeasureUniformity.MouseEnter += new System.EventHandler(this.buttonCaliGamma_MouseEnter);
            this.buttonMeasureUniformity.MouseLeave += new System.EventHandler(this.DisplayIconInPictureBox_MouseLeave);
            // buttonMeasureSingleIlluminance
            this.buttonMeasureSingleIlluminance.Location = new Point(12, 252);
            this.buttonMeasureSingleIlluminance.Name = "buttonMeasureSingleIlluminance";
            this.buttonMeasureSingleIlluminance.Size = new Size(224, 30);
            this.buttonMeasureSingleIlluminance.Text = "Display Illuminance";
            this.buttonMeasureSingleIlluminance.Click += new System.EventHandler(this.buttonIlluminance_Click);
            // label12
            this.label12.AutoSize = true;
            this.label12.Location = new Point(12, 294);
            this.label12.Name = "label12";
            this.label12.Text = "Test image";
            // comboBoxTestImage
            this.comboBoxTestImage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTestImage.Items.AddRange(new object[] {
            "Black",
            "Grey",
            "White",
            "Black Patch",
            "White Patch",
            "TG18-LN",
            "Viewing Angle",
            "Simple Test",
            "TG270 pQC",
            "TG270 sQC"});
            this.comboBoxTestImage.Location = new Point(90, 290);
            this.comboBoxTestImage.Name = "comboBoxTestImage";
            this.comboBoxTestImage.Size = new Size(146, 21);
            // buttonShowTestImage
            this.buttonShowTestImage.Location = new Point(12, 318);
            this.buttonShowTestImage.Name = "buttonShowTestImage";
            this.buttonShowTestImage.Size = new Size(224, 30);
            this.buttonShowTestImage.Text = "Show Test Image";
            this.buttonShowTestImage.Click += new System.EventHandler(this.buttonShowTestImage_Click);
            // buttonPrintReport
            this.buttonPrintReport.Location = new Point(12, 356);
            this.buttonPrintReport.Name = "buttonPrintReport";
            this.buttonPrintReport.Size = new Size(224, 30);
            this.buttonPrintReport.Text = "Print Report";
            this.buttonPrintReport.Click += new System.EventHandler(this.buttonPrintReport_Click);
            // buttonExitDisplayCal
            this.buttonExitDisplayCal.Location = new Point(12, 404);
            this.buttonExitDisplayCal.Name = "buttonExitDisplayCal";
            this.buttonExitDisplayCal.Size = new Size(224, 36);
            this.buttonExitDisplayCal.Text = "Exit";
            this.buttonExitDisplayCal.Click += new System.EventHandler(this.buttonExitDisplayCal_Click);
            // pictureBoxInstruct
            this.pictureBoxInstruct.BorderStyle = BorderStyle.FixedSingle;
            this.pictureBoxInstruct.Location = new Point(6, 466);
            this.pictureBoxInstruct.Name = "pictureBoxInstruct";
            this.pictureBoxInstruct.Size = new Size(248, 170);
            this.pictureBoxInstruct.SizeMode = PictureBoxSizeMode.Zoom;
            // textBoxInstruct
            this.textBoxInstruct.Location = new Point(6, 642);
            this.textBoxInstruct.Multiline = true;
            this.textBoxInstruct.Name = "textBoxInstruct";
            this.textBoxInstruct.ReadOnly = true;
            this.textBoxInstruct.Size = new Size(248, 140);
            // buttonActivateForm
            this.buttonActivateForm.Location = new Point(6, 790);
            this.buttonActivateForm.Name = "buttonActivateForm";
            this.buttonActivateForm.Size = new Size(248, 32);
            this.buttonActivateForm.Text = "Activate Licence";
            this.buttonActivateForm.Click += new System.EventHandler(this.buttonActivateForm_Click);
            // linkLabelHelpFile
            this.linkLabelHelpFile.AutoSize = true;
            this.linkLabelHelpFile.Location = new Point(6, 834);
            this.linkLabelHelpFile.Name = "linkLabelHelpFile";
            this.linkLabelHelpFile.Text = "Help";
            this.linkLabelHelpFile.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelHelpFile_LinkClicked);
            // panel3
            this.panel3.Controls.Add(this.tabControlCal);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(260, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(980, 898);
            // tabControlCal
            this.tabControlCal.Controls.Add(this.tabPageSetUp);
            this.tabControlCal.Controls.Add(this.tabPageMeasure);
            this.tabControlCal.Controls.Add(this.tabPageData);
            this.tabControlCal.Controls.Add(this.tabPageDLGraph);
            this.tabControlCal.Controls.Add(this.tabPageJNDError);
            this.tabControlCal.Controls.Add(this.tabPageColAcc);
            this.tabControlCal.Controls.Add(this.tabPageUserSetUp);
            this.tabControlCal.Dock = DockStyle.Fill;
            this.tabControlCal.Location = new Point(0, 0);
            this.tabControlCal.Name = "tabControlCal";
            this.tabControlCal.SelectedIndex = 0;
            this.tabControlCal.Size = new Size(980, 898);
            // tabPageSetUp
            this.tabPageSetUp.Controls.Add(this.groupBox2);
            this.tabPageSetUp.Controls.Add(this.groupBox4);
            this.tabPageSetUp.Controls.Add(this.groupBoxPassCriteria);
            this.tabPageSetUp.Controls.Add(this.dataGridViewStandardsValues);
            this.tabPageSetUp.Controls.Add(this.label15);
            this.tabPageSetUp.Controls.Add(this.dataGridDeviceInfo);
            this.tabPageSetUp.Location = new Point(4, 22);
            this.tabPageSetUp.Name = "tabPageSetUp";
            this.tabPageSetUp.Size = new Size(972, 872);
            this.tabPageSetUp.Text = "Set Up";
            // groupBox2
            this.groupBox2.Controls.Add(this.labelDisplayCalFactComboBox);
            this.groupBox2.Controls.Add(this.comboBoxSelectDisplayCalFactors);
            this.groupBox2.Controls.Add(this.checkBoxSetSameCalFacgtorsForAll);
            this.groupBox2.Controls.Add(this.labelLamb);
            this.groupBox2.Controls.Add(this.textBoxLamb);
            this.groupBox2.Controls.Add(this.buttonMeasureAmbientLuminance);
            this.groupBox2.Controls.Add(this.labelLumMin);
            this.groupBox2.Controls.Add(this.textBoxLmin);
            this.groupBox2.Controls.Add(this.labelLumMax);
            this.groupBox2.Controls.Add(this.textBoxLmax);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.comboBoxDisplayTechnology);
            this.groupBox2.Controls.Add(this.labelCantLoadPhomoeterCals);
            this.groupBox2.Controls.Add(this.buttonPhotomCalListRefresh);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.textBoxIlluminanceMeasurement);
            this.groupBox2.Controls.Add(this.buttonIlluminance);
            this.groupBox2.Location = new Point(8, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(470, 250);
            this.groupBox2.Text = "Calibration Factors";
            // labelDisplayCalFactComboBox
            this.labelDisplayCalFactComboBox.AutoSize = true;
            this.labelDisplayCalFactComboBox.Location = new Point(12, 26);
            this.labelDisplayCalFactComboBox.Name = "labelDisplayCalFactComboBox";
            this.labelDisplayCalFactComboBox.Text = "Factors for display";
            // comboBoxSelectDisplayCalFactors
            this.comboBoxSelectDisplayCalFactors.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSelectDisplayCalFactors.Location = new Point(150, 22);
            this.comboBoxSelectDisplayCalFactors.Name = "comboBoxSelectDisplayCalFactors";
            this.comboBoxSelectDisplayCalFactors.Size = new Size(60, 21);
            this.comboBoxSelectDisplayCalFactors.SelectedIndexChanged += new System.EventHandler(this.comboBoxSelectDisplayCalFactors_SelectedIndexChanged);
            // checkBoxSetSameCalFacgtorsForAll
            this.checkBoxSetSameCalFacgtorsForAll.Checked = true;
            this.checkBoxSetSameCalFacgtorsForAll.Location = new Point(230, 23);
            this.checkBoxSetSameCalFacgtorsForAll.Name = "checkBoxSetSameCalFacgtorsForAll";
            this.checkBoxSetSameCalFacgtorsForAll.Size = new Size(228, 20);
            this.checkBoxSetSameCalFacgtorsForAll.Text = "Same factors for all displays";
            this.checkBoxSetSameCalFacgtorsForAll.CheckedChanged += new System.EventHandler(this.checkBoxSetSameCalFacgtorsForAll_CheckedChanged);
            // labelLamb
            this.labelLamb.AutoSize = true;
            this.labelLamb.Location = new Point(12, 58);
            this.labelLamb.Name = "labelLamb";
            this.labelLamb.Text = "Ambient luminance Lamb (cd/m2)";
            // textBoxLamb
            this.textBoxLamb.Location = new Point(230, 55);
            this.textBoxLamb.Name = "textBoxLamb";
            this.textBoxLamb.Size = new Size(80, 20);
            this.textBoxLamb.KeyPress += new KeyPressEventHandler(this.NumericOnly_KeyPress);
            this.textBoxLamb.Validating += new CancelEventHandler(this.textBoxLamb_Validating);
            // buttonMeasureAmbientLuminance
            this.buttonMeasureAmbientLuminance.Location = new Point(320, 52);
            this.buttonMeasureAmbientLuminance.Name = "buttonMeasureAmbientLuminance";
            this.buttonMeasureAmbientLuminance.Size = new Size(138, 26);
            this.buttonMeasureAmbientLuminance.Text = "Measure Lamb";
            this.buttonMeasureAmbientLuminance.Click += new System.EventHandler(this.buttonMeasureAmbientLuminance_Click);
            // labelLumMin
            this.labelLumMin.AutoSize = true;
            this.labelLumMin.Location = new Point(12, 88);
            this.labelLumMin.Name = "labelLumMin";
            this.labelLumMin.Text = "Target black level Lmin (cd/m2)";
            // textBoxLmin
            this.textBoxLmin.Location = new Point(230, 85);
            this.textBoxLmin.Name = "textBoxLmin";
            this.textBoxLmin.Size = new Size(80, 20);
            this.textBoxLmin.KeyPress += new KeyPressEventHandler(this.NumericOnly_KeyPress);
            this.textBoxLmin.Validated += new System.EventHandler(this.textBoxLmin_Validated);
            // labelLumMax
            this.labelLumMax.AutoSize = true;
            this.labelLumMax.Location = new Point(12, 118);
            this.labelLumMax.Name = "labelLumMax";
            this.labelLumMax.Text = "Target white level Lmax (cd/m2)";
            // textBoxLmax
            this.textBoxLmax.Location = new Point(230, 115);
            this.textBoxLmax.Name = "textBoxLmax";
            this.textBoxLmax.Size = new Size(80, 20);
            this.textBoxLmax.KeyPress += new KeyPressEventHandler(this.NumericOnly_KeyPress);
            this.textBoxLmax.Validating += new CancelEventHandler(this.textBoxLmax_Validating);
            // label7
            this.label7.AutoSize = true;
            this.label7.Location = new Point(12, 150);
            this.label7.Name = "label7";
            this.label7.Text = "Display technology";
            // comboBoxDisplayTechnology
            this.comboBoxDisplayTechnology.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDisplayTechnology.Location = new Point(150, 146);
            this.comboBoxDisplayTechnology.Name = "comboBoxDisplayTechnology";
            this.comboBoxDisplayTechnology.Size = new Size(308, 21);
            this.comboBoxDisplayTechnology.Validating += new CancelEventHandler(this.comboBoxDisplayTechnology_Validating);
            this.comboBoxDisplayTechnology.SelectedIndexChanged += new System.EventHandler(this.comboBoxDisplayTechnology_SelectedIndexChanged);
            // labelCantLoadPhomoeterCals
            this.labelCantLoadPhomoeterCals.AutoSize = true;
            this.labelCantLoadPhomoeterCals.ForeColor = Color.Red;
            this.labelCantLoadPhomoeterCals.Location = new Point(12, 180);
            this.labelCantLoadPhomoeterCals.Name = "labelCantLoadPhomoeterCals";
            this.labelCantLoadPhomoeterCals.Text = "Photometer calibrations not loaded";
            // buttonPhotomCalListRefresh
            this.buttonPhotomCalListRefresh.Location = new Point(320, 174);
            this.buttonPhotomCalListRefresh.Name = "buttonPhotomCalListRefresh";
            this.buttonPhotomCalListRefresh.Size = new Size(138, 26);
            this.buttonPhotomCalListRefresh.Text = "Refresh List";
            this.buttonPhotomCalListRefresh.Click += new System.EventHandler(this.buttonPhotomCalListRefresh_Click);
            // label8
            this.label8.AutoSize = true;
            this.label8.Location = new Point(12, 214);
            this.label8.Name = "label8";
            this.label8.Text = "Illuminance at display (lux)";
            // textBoxIlluminanceMeasurement
            this.textBoxIlluminanceMeasurement.Location = new Point(230, 211);
            this.textBoxIlluminanceMeasurement.Name = "textBoxIlluminanceMeasurement";
            this.textBoxIlluminanceMeasurement.ReadOnly = true;
            this.textBoxIlluminanceMeasurement.Size = new Size(80, 20);
            // buttonIlluminance
            this.buttonIlluminance.Location = new Point(320, 208);
            this.buttonIlluminance.Name = "buttonIlluminance";
            this.buttonIlluminance.Size = new Size(138, 26);
            this.buttonIlluminance.Text = "Measure Illuminance";
            this.buttonIlluminance.Click += new System.EventHandler(this.buttonIlluminance_Click);
            // groupBox4
            this.groupBox4.Controls.Add(this.LuminacePatcheslabel);
            this.groupBox4.Controls.Add(this.ComboBoxLumCalPoints);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.LumCheckPointsComboBox);
            this.groupBox4.Controls.Add(this.checkBox8BitDepth);
            this.groupBox4.Controls.Add(this.checkBoxCIED65);
            this.groupBox4.Controls.Add(this.checkBoxUniformBeep);
            this.groupBox4.Location = new Point(8, 266);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(470, 160);
            this.groupBox4.Text = "Measurement Options";
            // LuminacePatcheslabel
            this.LuminacePatcheslabel.AutoSize = true;
            this.LuminacePatcheslabel.Location = new Point(12, 26);
            this.LuminacePatcheslabel.Name = "LuminacePatcheslabel";
            this.LuminacePatcheslabel.Text = "Calibration grey patches";
            // ComboBoxLumCalPoints
            this.ComboBoxLumCalPoints.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboBoxLumCalPoints.Location = new Point(180, 22);
            this.ComboBoxLumCalPoints.Name = "ComboBoxLumCalPoints";
            this.ComboBoxLumCalPoints.Size = new Size(278, 21);
            this.ComboBoxLumCalPoints.SelectedIndexChanged += new System.EventHandler(this.Luminance_Patches_comboBox_SelectedIndexChanged);
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 56);
            this.label1.Name = "label1";
            this.label1.Text = "Check grey patches";
            // LumCheckPointsComboBox
            this.LumCheckPointsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.LumCheckPointsComboBox.Location = new Point(180, 52);
            this.LumCheckPointsComboBox.Name = "LumCheckPointsComboBox";
            this.LumCheckPointsComboBox.Size = new Size(278, 21);
            this.LumCheckPointsComboBox.SelectedIndexChanged += new System.EventHandler(this.LumCheckPointsComboBox_SelectedIndexChanged);
            // checkBox8BitDepth
            this.checkBox8BitDepth.Location = new Point(12, 82);
            this.checkBox8BitDepth.Name = "checkBox8BitDepth";
            this.checkBox8BitDepth.Size = new Size(446, 20);
            this.checkBox8BitDepth.Text = "Optimise for 8 bit graphics";
            this.checkBox8BitDepth.CheckedChanged += new System.EventHandler(this.checkBox8BitDepth_CheckedChanged);
            // checkBoxCIED65
            this.checkBoxCIED65.Location = new Point(12, 106);
            this.checkBoxCIED65.Name = "checkBoxCIED65";
            this.checkBoxCIED65.Size = new Size(446, 20);
            this.checkBoxCIED65.Text = "Correct grey tracking to CIE D65 white";
            this.checkBoxCIED65.CheckedChanged += new System.EventHandler(this.checkBoxCIED65_CheckedChanged);
            // checkBoxUniformBeep
            this.checkBoxUniformBeep.Location = new Point(12, 130);
            this.checkBoxUniformBeep.Name = "checkBoxUniformBeep";
            this.checkBoxUniformBeep.Size = new Size(446, 20);
            this.checkBoxUniformBeep.Text = "Beep at each uniformity reading";
            this.checkBoxUniformBeep.CheckedChanged += new System.EventHandler(this.checkBoxUniformBeep_CheckedChanged);
            // groupBoxPassCriteria
            this.groupBoxPassCriteria.Controls.Add(this.label10);
            this.groupBoxPassCriteria.Controls.Add(this.comboBoxWhichStandard);
            this.groupBoxPassCriteria.Controls.Add(this.buttonApllySelectedStandard);
            this.groupBoxPassCriteria.Controls.Add(this.labeLmaxPassCriteria);
            this.groupBoxPassCriteria.Controls.Add(this.textBoxLmaxPassCriteria);
            this.groupBoxPassCriteria.Controls.Add(this.labelLumRatioPassCriteria);
            this.groupBoxPassCriteria.Controls.Add(this.textBoxLumRatioPassCriteria);
            this.groupBoxPassCriteria.Controls.Add(this.labelGSDFFitPassCriteria);
            this.groupBoxPassCriteria.Controls.Add(this.textBoxGSDFFitPassCriteria);
            this.groupBoxPassCriteria.Controls.Add(this.label14);
            this.groupBoxPassCriteria.Controls.Add(this.textBoxUniformityCriteria);
            this.groupBoxPassCriteria.Controls.Add(this.labelDisplayIllumanceMax);
            this.groupBoxPassCriteria.Controls.Add(this.textBoxDisplayIllumianceMax);
            this.groupBoxPassCriteria.Location = new Point(486, 8);
            this.groupBoxPassCriteria.Name = "groupBoxPassCriteria";
            this.groupBoxPassCriteria.Size = new Size(478, 210);
            this.groupBoxPassCriteria.Text = "Pass Criteria";
            // label10
            this.label10.AutoSize = true;
            this.label10.Location = new Point(12, 26);
            this.label10.Name = "label10";
            this.label10.Text = "Standard";
            // comboBoxWhichStandard
            this.comboBoxWhichStandard.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxWhichStandard.Location = new Point(80, 22);
            this.comboBoxWhichStandard.Name = "comboBoxWhichStandard";
            this.comboBoxWhichStandard.Size = new Size(260, 21);
            this.comboBoxWhichStandard.SelectedIndexChanged += new System.EventHandler(this.comboBoxWhichStandard_SelectedIndexChanged);
            // buttonApllySelectedStandard
            this.buttonApllySelectedStandard.Location = new Point(350, 20);
            this.buttonApllySelectedStandard.Name = "buttonApllySelectedStandard";
            this.buttonApllySelectedStandard.Size = new Size(116, 26);
            this.buttonApllySelectedStandard.Text = "Apply Standard";
            this.buttonApllySelectedStandard.Click += new System.EventHandler(this.buttonApllySelectedStandard_Click);
            // labeLmaxPassCriteria
            this.labeLmaxPassCriteria.AutoSize = true;
            this.labeLmaxPassCriteria.Location = new Point(12, 60);
            this.labeLmaxPassCriteria.Name = "labeLmaxPassCriteria";
            this.labeLmaxPassCriteria.Text = "Lmax at least (cd/m2)";
            // textBoxLmaxPassCriteria
            this.textBoxLmaxPassCriteria.Location = new Point(260, 57);
            this.textBoxLmaxPassCriteria.Name = "textBoxLmaxPassCriteria";
            this.textBoxLmaxPassCriteria.Size = new Size(80, 20);
            this.textBoxLmaxPassCriteria.KeyPress += new KeyPressEventHandler(this.NumericOnly_KeyPress);
            this.textBoxLmaxPassCriteria.Validated += new System.EventHandler(this.PassCriteria_Validated);
            // labelLumRatioPassCriteria
            this.labelLumRatioPassCriteria.AutoSize = true;
            this.labelLumRatioPassCriteria.Location = new Point(12, 88);
            this.labelLumRatioPassCriteria.Name = "labelLumRatioPassCriteria";
            this.labelLumRatioPassCriteria.Text = "Luminance ratio Lmax/Lmin at least";
            // textBoxLumRatioPassCriteria
            this.textBoxLumRatioPassCriteria.Location = new Point(260, 85);
            this.textBoxLumRatioPassCriteria.Name = "textBoxLumRatioPassCriteria";
            this.textBoxLumRatioPassCriteria.Size = new Size(80, 20);
            this.textBoxLumRatioPassCriteria.KeyPress += new KeyPressEventHandler(this.NumericOnly_KeyPress);
            this.textBoxLumRatioPassCriteria.Validated += new System.EventHandler(this.PassCriteria_Validated);
            // labelGSDFFitPassCriteria
            this.labelGSDFFitPassCriteria.AutoSize = true;
            this.labelGSDFFitPassCriteria.Location = new Point(12, 116);
            this.labelGSDFFitPassCriteria.Name = "labelGSDFFitPassCriteria";
            this.labelGSDFFitPassCriteria.Text = "GSDF contrast response within (%)";
            // textBoxGSDFFitPassCriteria
            this.textBoxGSDFFitPassCriteria.Location = new Point(260, 113);
            this.textBoxGSDFFitPassCriteria.Name = "textBoxGSDFFitPassCriteria";
            this.textBoxGSDFFitPassCriteria.Size = new Size(80, 20);
            this.textBoxGSDFFitPassCriteria.KeyPress += new KeyPressEventHandler(this.NumericOnly_KeyPress);
            this.textBoxGSDFFitPassCriteria.Validated += new System.EventHandler(this.PassCriteria_Validated);
            // label14
            this.label14.AutoSize = true;
            this.label14.Location = new Point(12, 144);
            this.label14.Name = "label14";
            this.label14.Text = "Uniformity within (%)";
            // textBoxUniformityCriteria
            this.textBoxUniformityCriteria.Location = new Point(260, 141);
            this.textBoxUniformityCriteria.Name = "textBoxUniformityCriteria";
            this.textBoxUniformityCriteria.Size = new Size(80, 20);
            this.textBoxUniformityCriteria.KeyPress += new KeyPressEventHandler(this.NumericOnly_KeyPress);
            this.textBoxUniformityCriteria.Validated += new System.EventHandler(this.PassCriteria_Validated);
            // labelDisplayIllumanceMax
            this.labelDisplayIllumanceMax.AutoSize = true;
            this.labelDisplayIllumanceMax.Location = new Point(12, 172);
            this.labelDisplayIllumanceMax.Name = "labelDisplayIllumanceMax";
            this.labelDisplayIllumanceMax.Text = "Illuminance at display at most (lux)";
            // textBoxDisplayIllumianceMax
            this.textBoxDisplayIllumianceMax.Location = new Point(260, 169);
            this.textBoxDisplayIllumianceMax.Name = "textBoxDisplayIllumianceMax";
            this.textBoxDisplayIllumianceMax.Size = new Size(80, 20);
            this.textBoxDisplayIllumianceMax.KeyPress += new KeyPressEventHandler(this.NumericOnly_KeyPress);
            this.textBoxDisplayIllumianceMax.Validated += new System.EventHandler(this.PassCriteria_Validated);
            // dataGridViewStandardsValues
            this.dataGridViewStandardsValues.AllowUserToAddRows = false;
            this.dataGridViewStandardsValues.AllowUserToDeleteRows = false;
            this.dataGridViewStandardsValues.Columns.AddRange(new DataGridViewColumn[] {
            this.ValueName,
            this.Value});
            this.dataGridViewStandardsValues.Location = new Point(486, 226);
            this.dataGridViewStandardsValues.Name = "dataGridViewStandardsValues";
            this.dataGridViewStandardsValues.ReadOnly = true;
            this.dataGridViewStandardsValues.RowHeadersVisible = false;
            this.dataGridViewStandardsValues.Size = new Size(478, 200);
            // ValueName
            this.ValueName.HeaderText = "Criterion";
            this.ValueName.Name = "ValueName";
            this.ValueName.Width = 280;
            // Value
            this.Value.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Value.HeaderText = "Value";
            this.Value.Name = "Value";
            // label15
            this.label15.AutoSize = true;
            this.label15.Location = new Point(8, 436);
            this.label15.Name = "label15";
            this.label15.Text = "Device information";
            // dataGridDeviceInfo
            this.dataGridDeviceInfo.AllowUserToAddRows = false;
            this.dataGridDeviceInfo.AllowUserToDeleteRows = false;
            this.dataGridDeviceInfo.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.dataGridDeviceInfo.Columns.AddRange(new DataGridViewColumn[] {
            this.Device,
            this.dataGridViewTextBoxColumn9,
            this.dataGridViewTextBoxColumn10});
            this.dataGridDeviceInfo.Location = new Point(8, 456);
            this.dataGridDeviceInfo.Name = "dataGridDeviceInfo";
            this.dataGridDeviceInfo.ReadOnly = true;
            this.dataGridDeviceInfo.RowHeadersVisible = false;
            this.dataGridDeviceInfo.Size = new Size(956, 408);
            // Device
            this.Device.HeaderText = "Device";
            this.Device.Name = "Device";
            this.Device.Width = 260;
            // dataGridViewTextBoxColumn9
            this.dataGridViewTextBoxColumn9.HeaderText = "Item";
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            this.dataGridViewTextBoxColumn9.Width = 220;
            // dataGridViewTextBoxColumn10
            this.dataGridViewTextBoxColumn10.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn10.HeaderText = "Value";
            this.dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
            // tabPageMeasure
            this.tabPageMeasure.Controls.Add(this.dataGridMeasuredTargetVals);
            this.tabPageMeasure.Controls.Add(this.ChartLuminance);
            this.tabPageMeasure.Location = new Point(4, 22);
            this.tabPageMeasure.Name = "tabPageMeasure";
            this.tabPageMeasure.Size = new Size(972, 872);
            this.tabPageMeasure.Text = "Measure";
            // dataGridMeasuredTargetVals
            this.dataGridMeasuredTargetVals.AllowUserToAddRows = false;
            this.dataGridMeasuredTargetVals.AllowUserToDeleteRows = false;
            this.dataGridMeasuredTargetVals.Columns.AddRange(new DataGridViewColumn[] {
            this.Qty,
            this.SetValue,
            this.MeasuredValue,
            this.Criteria,
            this.Pass});
            this.dataGridMeasuredTargetVals.Location = new Point(8, 8);
            this.dataGridMeasuredTargetVals.Name = "dataGridMeasuredTargetVals";
            this.dataGridMeasuredTargetVals.ReadOnly = true;
            this.dataGridMeasuredTargetVals.RowHeadersVisible = false;
            this.dataGridMeasuredTargetVals.Size = new Size(956, 270);
            // Qty
            this.Qty.HeaderText = "Quantity";
            this.Qty.Name = "Qty";
            this.Qty.Width = 280;
            // SetValue
            this.SetValue.HeaderText = "Set Value";
            this.SetValue.Name = "SetValue";
            this.SetValue.Width = 160;
            // MeasuredValue
            this.MeasuredValue.HeaderText = "Measured Value";
            this.MeasuredValue.Name = "MeasuredValue";
            this.MeasuredValue.Width = 180;
            // Criteria
            this.Criteria.HeaderText = "Pass Criteria";
            this.Criteria.Name = "Criteria";
            this.Criteria.Width = 180;
            // Pass
            this.Pass.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Pass.HeaderText = "Pass/Fail";
            this.Pass.Name = "Pass";
            // ChartLuminance
            this.ChartLuminance.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            chartArea1.AxisY.IsLogarithmic = true;
            chartArea1.Name = "ChartArea1";
            this.ChartLuminance.ChartAreas.Add(chartArea1);
            this.ChartLuminance.Location = new Point(8, 290);
            this.ChartLuminance.Name = "ChartLuminance";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = SeriesChartType.Line;
            series1.Color = Color.Black;
            series1.Name = "GSDF";
            series2.ChartArea = "ChartArea1";
            series2.ChartType = SeriesChartType.Point;
            series2.Color = Color.DarkBlue;
            series2.Name = "Measured Luminance";
            series3.ChartArea = "ChartArea1";
            series3.ChartType = SeriesChartType.Point;
            series3.Color = Color.DarkGreen;
            series3.Name = "Measured CheckLuminance";
            this.ChartLuminance.Series.Add(series1);
            this.ChartLuminance.Series.Add(series2);
            this.ChartLuminance.Series.Add(series3);
            this.ChartLuminance.Size = new Size(956, 574);
            // tabPageData
            this.tabPageData.Controls.Add(this.label6);
            this.tabPageData.Controls.Add(this.dataGridViewMeasureVals);
            this.tabPageData.Controls.Add(this.label11);
            this.tabPageData.Controls.Add(this.dataGridHistory);
            this.tabPageData.Controls.Add(this.buttonDeleteVeriRecords);
            this.tabPageData.Location = new Point(4, 22);
            this.tabPageData.Name = "tabPageData";
            this.tabPageData.Size = new Size(972, 872);
            this.tabPageData.Text = "Data";
            // label6
            this.label6.AutoSize = true;
            this.label6.Location = new Point(8, 8);
            this.label6.Name = "label6";
            this.label6.Text = "Measured values";
            // dataGridViewMeasureVals
            this.dataGridViewMeasureVals.AllowUserToAddRows = false;
            this.dataGridViewMeasureVals.AllowUserToDeleteRows = false;
            this.dataGridViewMeasureVals.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)));
            this.dataGridViewMeasureVals.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.DDL,
            this.dataGridViewTextBoxColumn2});
            this.dataGridViewMeasureVals.Location = new Point(8, 28);
            this.dataGridViewMeasureVals.Name = "dataGridViewMeasureVals";
            this.dataGridViewMeasureVals.ReadOnly = true;
            this.dataGridViewMeasureVals.RowHeadersVisible = false;
            this.dataGridViewMeasureVals.Size = new Size(330, 836);
            this.dataGridViewMeasureVals.CellContentClick += new DataGridViewCellEventHandler(this.dataGridViewMeasureVals_CellContentClick);
            // dataGridViewTextBoxColumn1
            this.dataGridViewTextBoxColumn1.HeaderText = "No.";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Width = 60;
            // DDL
            this.DDL.HeaderText = "DDL";
            this.DDL.Name = "DDL";
            this.DDL.Width = 80;
            // dataGridViewTextBoxColumn2
            this.dataGridViewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.HeaderText = "Luminance (cd/m2)";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // label11
            this.label11.AutoSize = true;
            this.label11.Location = new Point(350, 8);
            this.label11.Name = "label11";
            this.label11.Text = "Calibration history";
            // dataGridHistory
            this.dataGridHistory.AllowUserToAddRows = false;
            this.dataGridHistory.AllowUserToDeleteRows = false;
            this.dataGridHistory.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.dataGridHistory.Columns.AddRange(new DataGridViewColumn[] {
            this.CalDate,
            this.DisplayNo,
            this.Lamb,
            this.Lmin,
            this.Lmax,
            this.DICOMConform});
            this.dataGridHistory.Location = new Point(350, 28);
            this.dataGridHistory.Name = "dataGridHistory";
            this.dataGridHistory.ReadOnly = true;
            this.dataGridHistory.RowHeadersVisible = false;
            this.dataGridHistory.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridHistory.Size = new Size(614, 794);
            // CalDate
            this.CalDate.HeaderText = "Calibration Date";
            this.CalDate.Name = "CalDate";
            this.CalDate.Width = 150;
            // DisplayNo
            this.DisplayNo.HeaderText = "Display";
            this.DisplayNo.Name = "DisplayNo";
            this.DisplayNo.Width = 60;
            // Lamb
            this.Lamb.HeaderText = "Lamb";
            this.Lamb.Name = "Lamb";
            this.Lamb.Width = 80;
            // Lmin
            this.Lmin.HeaderText = "Lmin";
            this.Lmin.Name = "Lmin";
            this.Lmin.Width = 80;
            // Lmax
            this.Lmax.HeaderText = "Lmax";
            this.Lmax.Name = "Lmax";
            this.Lmax.Width = 80;
            // DICOMConform
            this.DICOMConform.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.DICOMConform.HeaderText = "GSDF Max Error";
            this.DICOMConform.Name = "DICOMConform";
            // buttonDeleteVeriRecords
            this.buttonDeleteVeriRecords.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.buttonDeleteVeriRecords.Location = new Point(350, 830);
            this.buttonDeleteVeriRecords.Name = "buttonDeleteVeriRecords";
            this.buttonDeleteVeriRecords.Size = new Size(200, 32);
            this.buttonDeleteVeriRecords.Text = "Delete Selected Records";
            this.buttonDeleteVeriRecords.Click += new System.EventHandler(this.buttonDeleteVeriRecords_Click);
            // tabPageDLGraph
            this.tabPageDLGraph.Controls.Add(this.chartContrastResponse);
            this.tabPageDLGraph.Location = new Point(4, 22);
            this.tabPageDLGraph.Name = "tabPageDLGraph";
            this.tabPageDLGraph.Size = new Size(972, 872);
            this.tabPageDLGraph.Text = "dL/L Graph";
            // chartContrastResponse
            chartArea2.AxisY.IsLogarithmic = true;
            chartArea2.Name = "ChartArea1";
            this.chartContrastResponse.ChartAreas.Add(chartArea2);
            this.chartContrastResponse.Dock = DockStyle.Fill;
            this.chartContrastResponse.Location = new Point(0, 0);
            this.chartContrastResponse.Name = "chartContrastResponse";
            series4.ChartArea = "ChartArea1";
            series4.ChartType = SeriesChartType.Point;
            series4.Color = Color.DarkBlue;
            series4.Name = "dL_LCal";
            series5.ChartArea = "ChartArea1";
            series5.ChartType = SeriesChartType.Point;
            series5.Color = Color.DarkGreen;
            series5.Name = "dL_LCheck";
            series6.ChartArea = "ChartArea1";
            series6.ChartType = SeriesChartType.Line;
            series6.Color = Color.Black;
            series6.Name = "dl_L_Ideal";
            series7.BorderDashStyle = ChartDashStyle.Dash;
            series7.ChartArea = "ChartArea1";
            series7.ChartType = SeriesChartType.Line;
            series7.Color = Color.Orange;
            series7.Name = "Plus10Pcnt";
            series8.BorderDashStyle = ChartDashStyle.Dash;
            series8.ChartArea = "ChartArea1";
            series8.ChartType = SeriesChartType.Line;
            series8.Color = Color.Orange;
            series8.Name = "Minus10Pcnt";
            series9.BorderDashStyle = ChartDashStyle.Dot;
            series9.ChartArea = "ChartArea1";
            series9.ChartType = SeriesChartType.Line;
            series9.Color = Color.Red;
            series9.Name = "Plus20Pcnt";
            series10.BorderDashStyle = ChartDashStyle.Dot;
            series10.ChartArea = "ChartArea1";
            series10.ChartType = SeriesChartType.Line;
            series10.Color = Color.Red;
            series10.Name = "Minus20Pcnt";
            this.chartContrastResponse.Series.Add(series4);
            this.chartContrastResponse.Series.Add(series5);
            this.chartContrastResponse.Series.Add(series6);
            this.chartContrastResponse.Series.Add(series7);
            this.chartContrastResponse.Series.Add(series8);
            this.chartContrastResponse.Series.Add(series9);
            this.chartContrastResponse.Series.Add(series10);
            this.chartContrastResponse.Size = new Size(972, 872);
            // tabPageJNDError
            this.tabPageJNDError.Controls.Add(this.chartJNDEr);
            this.tabPageJNDError.Location = new Point(4, 22);
            this.tabPageJNDError.Name = "tabPageJNDError";
            this.tabPageJNDError.Size = new Size(972, 872);
            this.tabPageJNDError.Text = "JND Error";
            // chartJNDEr
            chartArea3.Name = "ChartArea1";
            this.chartJNDEr.ChartAreas.Add(chartArea3);
            this.chartJNDEr.Dock = DockStyle.Fill;
            this.chartJNDEr.Location = new Point(0, 0);
            this.chartJNDEr.Name = "chartJNDEr";
            series11.ChartArea = "ChartArea1";
            series11.ChartType = SeriesChartType.Line;
            series11.Color = Color.Red;
            series11.Name = "SeriesJNDError";
            this.chartJNDEr.Series.Add(series11);
            this.chartJNDEr.Size = new Size(972, 872);
            // tabPageColAcc
            this.tabPageColAcc.Controls.Add(this.chartColour);
            this.tabPageColAcc.Location = new Point(4, 22);
            this.tabPageColAcc.Name = "tabPageColAcc";
            this.tabPageColAcc.Size = new Size(972, 872);
            this.tabPageColAcc.Text = "Colour Accuracy";
            // chartColour
            chartArea4.Name = "ChartAreaColour";
            this.chartColour.ChartAreas.Add(chartArea4);
            this.chartColour.Dock = DockStyle.Fill;
            this.chartColour.Location = new Point(0, 0);
            this.chartColour.Name = "chartColour";
            series12.ChartArea = "ChartAreaColour";
            series12.ChartType = SeriesChartType.Line;
            series12.IsVisibleInLegend = false;
            series12.Name = "SeriesXCrossHair";
            series13.ChartArea = "ChartAreaColour";
            series13.ChartType = SeriesChartType.Line;
            series13.IsVisibleInLegend = false;
            series13.Name = "SeriesYCrossHair";
            series14.ChartArea = "ChartAreaColour";
            series14.ChartType = SeriesChartType.Line;
            series14.Color = Color.Green;
            series14.Name = "Series01Limit";
            series15.ChartArea = "ChartAreaColour";
            series15.ChartType = SeriesChartType.Line;
            series15.Color = Color.Orange;
            series15.Name = "Series02Target";
            series16.ChartArea = "ChartAreaColour";
            series16.ChartType = SeriesChartType.Line;
            series16.Name = "SeriesCIEuv";
            series17.ChartArea = "ChartAreaColour";
            series17.ChartType = SeriesChartType.Line;
            series17.Name = "SeriesCIEuvUncal";
            this.chartColour.Series.Add(series12);
            this.chartColour.Series.Add(series13);
            this.chartColour.Series.Add(series14);
            this.chartColour.Series.Add(series15);
            this.chartColour.Series.Add(series16);
            this.chartColour.Series.Add(series17);
            this.chartColour.Size = new Size(972, 872);
            // tabPageUserSetUp
            this.tabPageUserSetUp.Controls.Add(this.groupBoxComputerIdentifyingInformation);
            this.tabPageUserSetUp.Controls.Add(this.groupBoxOwnerInformation);
            this.tabPageUserSetUp.Controls.Add(this.groupBox1);
            this.tabPageUserSetUp.Controls.Add(this.groupBox3);
            this.tabPageUserSetUp.Location = new Point(4, 22);
            this.tabPageUserSetUp.Name = "tabPageUserSetUp";
            this.tabPageUserSetUp.Size = new Size(972, 872);
            this.tabPageUserSetUp.Text = "User Set Up";
            // groupBoxComputerIdentifyingInformation
            this.groupBoxComputerIdentifyingInformation.Controls.Add(this.Label4);
            this.groupBoxComputerIdentifyingInformation.Controls.Add(this.textBoxComputerCommonName);
            this.groupBoxComputerIdentifyingInformation.Controls.Add(this.label2);
            this.groupBoxComputerIdentifyingInformation.Controls.Add(this.textBoxComputerLocation);
            this.groupBoxComputerIdentifyingInformation.Location = new Point(8, 8);
            this.groupBoxComputerIdentifyingInformation.Name = "groupBoxComputerIdentifyingInformation";
            this.groupBoxComputerIdentifyingInformation.Size = new Size(470, 96);
            this.groupBoxComputerIdentifyingInformation.Text = "Computer Identifying Information";
            // Label4
            this.Label4.AutoSize = true;
            this.Label4.Location = new Point(12, 30);
            this.Label4.Name = "Label4";
            this.Label4.Text = "Computer common name";
            // textBoxComputerCommonName
            this.textBoxComputerCommonName.Location = new Point(170, 27);
            this.textBoxComputerCommonName.Name = "textBoxComputerCommonName";
            this.textBoxComputerCommonName.Size = new Size(288, 20);
            this.textBoxComputerCommonName.Validated += new System.EventHandler(this.OwnerInformation_Validated);
            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 62);
            this.label2.Name = "label2";
            this.label2.Text = "Computer location";
            // textBoxComputerLocation
            this.textBoxComputerLocation.Location = new Point(170, 59);
            this.textBoxComputerLocation.Name = "textBoxComputerLocation";
            this.textBoxComputerLocation.Size = new Size(288, 20);
            this.textBoxComputerLocation.Validated += new System.EventHandler(this.OwnerInformation_Validated);
            // groupBoxOwnerInformation
            this.groupBoxOwnerInformation.Controls.Add(this.label5);
            this.groupBoxOwnerInformation.Controls.Add(this.textBoxOwnerName);
            this.groupBoxOwnerInformation.Controls.Add(this.label3);
            this.groupBoxOwnerInformation.Controls.Add(this.textBoxOwnerAddress);
            this.groupBoxOwnerInformation.Location = new Point(8, 112);
            this.groupBoxOwnerInformation.Name = "groupBoxOwnerInformation";
            this.groupBoxOwnerInformation.Size = new Size(470, 150);
            this.groupBoxOwnerInformation.Text = "Owner Information";
            // label5
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 30);
            this.label5.Name = "label5";
            this.label5.Text = "Owner name";
            // textBoxOwnerName
            this.textBoxOwnerName.Location = new Point(170, 27);
            this.textBoxOwnerName.Name = "textBoxOwnerName";
            this.textBoxOwnerName.Size = new Size(288, 20);
            this.textBoxOwnerName.Validated += new System.EventHandler(this.OwnerInformation_Validated);
            // label3
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 62);
            this.label3.Name = "label3";
            this.label3.Text = "Owner address";
            // textBoxOwnerAddress
            this.textBoxOwnerAddress.Location = new Point(170, 59);
            this.textBoxOwnerAddress.Multiline = true;
            this.textBoxOwnerAddress.Name = "textBoxOwnerAddress";
            this.textBoxOwnerAddress.Size = new Size(288, 76);
            this.textBoxOwnerAddress.Validated += new System.EventHandler(this.OwnerInformation_Validated);
            // groupBox1
            this.groupBox1.Controls.Add(this.checkBoxAutoReminer);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.comboBoxReminderMonths);
            this.groupBox1.Location = new Point(486, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(478, 96);
            this.groupBox1.Text = "Calibration Reminder";
            // checkBoxAutoReminer
            this.checkBoxAutoReminer.Location = new Point(12, 28);
            this.checkBoxAutoReminer.Name = "checkBoxAutoReminer";
            this.checkBoxAutoReminer.Size = new Size(454, 20);
            this.checkBoxAutoReminer.Text = "Remind me when a calibration is due";
            this.checkBoxAutoReminer.CheckedChanged += new System.EventHandler(this.checkBoxAutoReminer_CheckedChanged);
            // label9
            this.label9.AutoSize = true;
            this.label9.Location = new Point(12, 62);
            this.label9.Name = "label9";
            this.label9.Text = "Months between calibrations";
            // comboBoxReminderMonths
            this.comboBoxReminderMonths.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxReminderMonths.Items.AddRange(new object[] {
            "1",
            "3",
            "6",
            "12",
            "24"});
            this.comboBoxReminderMonths.Location = new Point(200, 58);
            this.comboBoxReminderMonths.Name = "comboBoxReminderMonths";
            this.comboBoxReminderMonths.Size = new Size(80, 21);
            this.comboBoxReminderMonths.SelectedIndexChanged += new System.EventHandler(this.comboBoxReminderMonths_SelectedIndexChanged);
            // groupBox3
            this.groupBox3.Controls.Add(this.buttonCheckLic);
            this.groupBox3.Controls.Add(this.buttonRevokeLicence);
            this.groupBox3.Controls.Add(this.buttonPostToWeb);
            this.groupBox3.Location = new Point(486, 112);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(478, 150);
            this.groupBox3.Text = "Licence";
            // buttonCheckLic
            this.buttonCheckLic.Location = new Point(12, 28);
            this.buttonCheckLic.Name = "buttonCheckLic";
            this.buttonCheckLic.Size = new Size(220, 30);
            this.buttonCheckLic.Text = "Check Licence";
            this.buttonCheckLic.Click += new System.EventHandler(this.buttonCheckLic_Click);
            // buttonRevokeLicence
            this.buttonRevokeLicence.Location = new Point(12, 66);
            this.buttonRevokeLicence.Name = "buttonRevokeLicence";
            this.buttonRevokeLicence.Size = new Size(220, 30);
            this.buttonRevokeLicence.Text = "Revoke Licence";
            this.buttonRevokeLicence.Visible = false;
            this.buttonRevokeLicence.Click += new System.EventHandler(this.buttonRevokeLicence_Click);
            // buttonPostToWeb
            this.buttonPostToWeb.Location = new Point(12, 104);
            this.buttonPostToWeb.Name = "buttonPostToWeb";
            this.buttonPostToWeb.Size = new Size(220, 30);
            this.buttonPostToWeb.Text = "Post Results to Web";
            this.buttonPostToWeb.Click += new System.EventHandler(this.buttonPostToWeb_Click);
            // DisplayCallibration
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(1240, 920);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip);
            this.Name = "DisplayCallibration";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SylaNor Display Calibration";
            this.Load += new System.EventHandler(this.DisplayCallibration_Load);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.DisplayCalibrationgroupBox.ResumeLayout(false);
            this.DisplayCalibrationgroupBox.PerformLayout();
            ((ISupportInitialize)(this.pictureBoxInstruct)).EndInit();
            this.panel3.ResumeLayout(false);
            this.tabControlCal.ResumeLayout(false);
            this.tabPageSetUp.ResumeLayout(false);
            this.tabPageSetUp.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBoxPassCriteria.ResumeLayout(false);
            this.groupBoxPassCriteria.PerformLayout();
            ((ISupportInitialize)(this.dataGridViewStandardsValues)).EndInit();
            ((ISupportInitialize)(this.dataGridDeviceInfo)).EndInit();
            this.tabPageMeasure.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridMeasuredTargetVals)).EndInit();
            ((ISupportInitialize)(this.ChartLuminance)).EndInit();
            this.tabPageData.ResumeLayout(false);
            this.tabPageData.PerformLayout();
            ((ISupportInitialize)(this.dataGridViewMeasureVals)).EndInit();
            ((ISupportInitialize)(this.dataGridHistory)).EndInit();
            this.tabPageDLGraph.ResumeLayout(false);
            ((ISupportInitialize)(this.chartContrastResponse)).EndInit();
            this.tabPageJNDError.ResumeLayout(false);
            ((ISupportInitialize)(this.chartJNDEr)).EndInit();
            this.tabPageColAcc.ResumeLayout(false);
            ((ISupportInitialize)(this.chartColour)).EndInit();
            this.tabPageUserSetUp.ResumeLayout(false);
            this.groupBoxComputerIdentifyingInformation.ResumeLayout(false);
            this.groupBoxComputerIdentifyingInformation.PerformLayout();
            this.groupBoxOwnerInformation.ResumeLayout(false);
            this.groupBoxOwnerInformation.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
