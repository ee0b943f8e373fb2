/*
 * Event handlers for the calibration form's controls, most of which save a setting, take a
 * photometer reading or refresh a grid. Photometer readings open i1d3sensor, measure, then close
 * and destroy the device; the ambient luminance reading is split between a click handler and
 * timerGeneral ticks that share AmbientLuminanceState. Results go into the gsdf record at
 * Display.DisplayIndex, into the text boxes and the history config, and UpdateCalDataGrid then
 * redraws the pass/fail grid. Each setting change is written straight to the BrasaTo config
 * through a new MyConfig, so no separate save step is needed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using BrasaToCommon;
using ConfigFileUtils;
using MonitorCal;
using static BrasaToCommon.Globals;

namespace MonitorCalibration
{
    public partial class DisplayCallibration : Form
    {
        /// <summary>
        /// Counts timer ticks since the monitor was switched off; the click handler resets it to
        /// zero before each measurement.
        /// </summary>
        private StateArgs AmbientLuminanceState = new StateArgs();

        /// <summary>
        /// Switches the monitor off and gives the user 5 seconds to hold the photometer 15 cm off
        /// the dark screen; timerGeneral's ticks then take the reading.
        /// </summary>
        private void buttonMeasureAmbientLuminance_Click(object sender, EventArgs e)
        {
            if (!i1d3sensor.OpenPhotometer(true)) return;
            // The photometer calibration chosen for the display technology is loaded before the
            // reading, so the luminance is corrected for this panel type.
            i1d3sensor.i1d3PSetCalibration(i1d3sensor.i1d3Handle, i1d3sensor.CurrentPhotometerCal);
            // Controls stay disabled while the screen is dark, so nothing else can start until the
            // tick handler turns them back on.
            EnableControlsAfterRecord(false);
            // WM_SYSCOMMAND with SC_MONITORPOWER
            SendMessage(this.Handle, 0x0112, 0xF170, (int)MonitorState.MonitorStateOff);
            AmbientLuminanceState.TimesThrough = 0;
            timerGeneral.Interval = 1000;
            // Removing the handler before adding it keeps exactly one subscription, even if the
            // button is clicked again before the last measurement finished.
            timerGeneral.Tick -= MeasureAmbientLuminance_Tick;
            timerGeneral.Tick += MeasureAmbientLuminance_Tick;
            timerGeneral.Start();
        }

        private void MeasureAmbientLuminance_Tick(object sender, EventArgs e)
        {
            // With a 1000 ms interval, ticks 1 to 4 return at once and tick 5 takes the reading,
            // about 5 seconds after the click.
            if (++AmbientLuminanceState.TimesThrough < 5) return;
            // The timer is stopped and the handler removed before the slow measurement, so no
            // further tick can start a second reading.
            timerGeneral.Stop();
            timerGeneral.Tick -= MeasureAmbientLuminance_Tick;
            // The results land in the form's dXYZMeasure, dYxyCalc and RGBCalc fields.
            i1d3Photometer.i1d3Status_t status = i1d3sensor.MeasuredXYZLuminanceWithDiffusorCheck(i1d3sensor.i1d3Handle, i1d3sensor.m_LumUnits, i1d3sensor.m_MeasMode, out dXYZMeasure, out dYxyCalc, out RGBCalc, out long IntTime);
            // Any mouse input wakes the monitor (MOUSEEVENTF_MOVE).
            mouse_event(0x0001, 0, 1, 0, UIntPtr.Zero);
            // Waking the monitor, closing the device and re-enabling controls all come before the
            // status check, so a failed reading still leaves the screen on and the form usable.
            i1d3sensor.i1d3PDeviceClose(i1d3sensor.i1d3Handle);
            i1d3sensor.i1d3PDestroy();
            EnableControlsAfterRecord(true);
            if (status != i1d3Photometer.i1d3Status_t.i1d3StatusSuccess)
            {
                MessageBox.Show("Ambient luminance measurement failed: " + status.ToString() + ". Luminance measurement requires the diffusor off.", "Measurment Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The Y of the Yxy result is the luminance.
            textBoxLamb.Text = GammaMathClass.ScaledRound(dYxyCalc.Y, 3).ToString();
            // Setting Text from code does not raise the box's Validating event, so the check is
            // run here by hand.
            textBoxLamb_Validating();
        }

        /// <summary>
        /// Measures the light falling on the display, with the diffusor over the lens, for the
        /// display's pass/fail grid and the illuminance history. Both illuminance buttons start it.
        /// </summary>
        private void buttonIlluminance_Click(object sender, EventArgs e)
        {
            if (!i1d3sensor.OpenPhotometer(true)) return;
            // Illuminance comes from the instrument's ambient mode, not from the XYZ luminance
            // call used for Lamb.
            i1d3Photometer.i1d3Status_t status = i1d3sensor.i1d3PMeasureAmbient(i1d3sensor.i1d3Handle, out double Lux);
            // The device is closed before the status is checked, so it is released on failure as
            // well.
            i1d3sensor.i1d3PDeviceClose(i1d3sensor.i1d3Handle);
            i1d3sensor.i1d3PDestroy();
            if (status != i1d3Photometer.i1d3Status_t.i1d3StatusSuccess)
            {
                MessageBox.Show("Illuminance measurement failed: " + status.ToString() + ". Illuminance measurement requires the diffusor over the lens.", "Measurment Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The rounded value is kept on the current display's record, so the pass/fail grid can
            // compare it with the illuminance maximum.
            gsdf[Display.DisplayIndex].DisplayIlluminanceMeasuredLux = GammaMathClass.ScaledRound(Lux, 3);
            textBoxIlluminanceMeasurement.Text = gsdf[Display.DisplayIndex].DisplayIlluminanceMeasuredLux.ToString();
            // The history entry holds the time, a 1-based display number, the display ID and the
            // shown value.
            new DisplayHistConfig(ConfigNames.Calibration).UpdateIlluminanceHist(DateTime.Now.ToString(), (Display.DisplayIndex + 1).ToString(), Display.DisplayID, textBoxIlluminanceMeasurement.Text);
            UpdateCalDataGrid();
        }

        /// <summary>
        /// The first entries of comboBoxTestImage follow CommonTestImages.Colours; the test forms
        /// come after them.
        /// </summary>
        private void buttonShowTestImage_Click(object sender, EventArgs e)
        {
            // Items 0 to 6 are cast straight to CommonTestImages.Colours; items 7, 8 and 9 are the
            // "Simple Test", "TG270 pQC" and "TG270 sQC" entries, each opening its own form.
            switch (comboBoxTestImage.SelectedIndex)
            {
                case 7: new FormSimpleTest().Show(); break;
                case 8: new FormTG270pQC().Show(); break;
                case 9: new FormTG270sQC().Show(); break;
                default: TestImage.DisplayBlackWhitePatch((CommonTestImages.Colours)comboBoxTestImage.SelectedIndex); break;
            }
        }

        /// <summary>
        /// Reports the records the last completed check kept in Report.bin.
        /// </summary>
        private void buttonPrintReport_Click(object sender, EventArgs e)
        {
            GSDF[] Records = GetGSDFFromFile("Report.bin");
            // A null result means no stored report could be read.
            if (Records == null)
            {
                MessageBox.Show("There is no report yet. Calibrate and check a display first.", "Print Report", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            new ReportCal(displaysInfo.Display, Records).Show();
        }

        private void buttonApllySelectedStandard_Click(object sender, EventArgs e)
        {
            // luminanceStandard is null when no standard is selected.
            if (common.luminanceStandard == null) return;
            textBoxLmaxPassCriteria.Text = common.luminanceStandard.Lmax.ToString();
            textBoxLumRatioPassCriteria.Text = common.luminanceStandard.LumRatio.ToString();
            textBoxGSDFFitPassCriteria.Text = common.luminanceStandard.GSDFDeviation.ToString();
            textBoxUniformityCriteria.Text = common.luminanceStandard.Uniformity.ToString();
            textBoxDisplayIllumianceMax.Text = common.luminanceStandard.DisplayIlluminance.ToString();
            // Setting Text from code raises no Validated event, so the handler is called directly
            // to save the new criteria and redraw the grid.
            PassCriteria_Validated(sender, e);
        }

        /// <summary>
        /// Stores the pass-criteria boxes and copies them to the display's GSDF record.
        /// </summary>
        private void PassCriteria_Validated(object sender, EventArgs e)
        {
            MyConfig ConfigSettings = new MyConfig(ConfigNames.BrasaTo);
            // Values are saved as the text typed, without parsing; the GSDF record gets them
            // through SetDefaultValuesFromTextBoxes.
            ConfigSettings.AddUpdateAppSettings(ConfigConstants.LmaxPass.Key, textBoxLmaxPassCriteria.Text);
            ConfigSettings.AddUpdateAppSettings(ConfigConstants.LumRatioPass.Key, textBoxLumRatioPassCriteria.Text);
            ConfigSettings.AddUpdateAppSettings(ConfigConstants.GSDFdLlFitPass.Key, textBoxGSDFFitPassCriteria.Text);
            ConfigSettings.AddUpdateAppSettings(ConfigConstants.Uniformity.Key, textBoxUniformityCriteria.Text);
            ConfigSettings.AddUpdateAppSettings(ConfigConstants.DisplayIlluminance.Key, textBoxDisplayIllumianceMax.Text);
            SetDefaultValuesFromTextBoxes();
            // The grid is redrawn so its Pass/Fail column reflects the new limits.
            UpdateCalDataGrid();
        }

        /// <summary>
        /// The report and the results posted to the web read the owner and computer from
        /// ConfigAppSettings, so they are kept there too.
        /// </summary>
        private void OwnerInformation_Validated(object sender, EventArgs e)
        {
            MyConfig ConfigSettings = new MyConfig(ConfigNames.BrasaTo);
            // The in-memory values are updated at once, and the config writes below keep them for
            // the next start.
            ConfigAppSettings.ComputerCommonName = textBoxComputerCommonName.Text;
            ConfigAppSettings.ComputerLocation = textBoxComputerLocation.Text;
            ConfigAppSettings.OwnerName = textBoxOwnerName.Text;
            ConfigAppSettings.OwnerAddress = textBoxOwnerAddress.Text;
            ConfigSettings.AddUpdateAppSettings(ConfigConstants.ComputerCommonName.Key, textBoxComputerCommonName.Text);
            ConfigSettings.AddUpdateAppSettings(ConfigConstants.ComputerLocation.Key, textBoxComputerLocation.Text);
            ConfigSettings.AddUpdateAppSettings(ConfigConstants.OwnerName.Key, textBoxOwnerName.Text);
            ConfigSettings.AddUpdateAppSettings(ConfigConstants.OwnerAddress.Key, textBoxOwnerAddress.Text);
        }

        private void checkBox8BitDepth_CheckedChanged(object sender, EventArgs e)
        {
            MyConfig ConfigSettings = new MyConfig(ConfigNames.BrasaTo);
            ConfigSettings.AddUpdateAppSettings(ConfigConstants.checkBox8BitDepth.Key, checkBox8BitDepth.Checked.ToString());
            // Each display's record changes together, and its calculation arrays are resized for
            // the new bit depth before the grid is redrawn.
            foreach (GSDF g in gsdf)
            {
                g.OptimisedFor8Bit = checkBox8BitDepth.Checked;
                g.InitGSDFCalcArrayLen(checkBox8BitDepth.Checked);
            }
            UpdateCalDataGrid();
        }

        private void checkBoxUniformBeep_CheckedChanged(object sender, EventArgs e)
        {
            MyConfig ConfigSettings = new MyConfig(ConfigNames.BrasaTo);
            // Check boxes like this one are saved as "True" or "False" from bool.ToString.
            ConfigSettings.AddUpdateAppSettings(ConfigConstants.checkBoxUniformBeep.Key, checkBoxUniformBeep.Checked.ToString());
        }

        private void checkBoxCIED65_CheckedChanged(object sender, EventArgs e)
        {
            MyConfig ConfigSettings = new MyConfig(ConfigNames.BrasaTo);
            ConfigSettings.AddUpdateAppSettings(ConfigConstants.checkBoxCIED65.Key, checkBoxCIED65.Checked.ToString());
        }

        private void checkBoxAutoReminer_CheckedChanged(object sender, EventArgs e)
        {
            MyConfig ConfigSettings = new MyConfig(ConfigNames.BrasaTo);
            ConfigSettings.AddUpdateAppSettings(ConfigConstants.checkBoxSetCalibratioReminder.Key, checkBoxAutoReminer.Checked.ToString());
        }

        private void comboBoxReminderMonths_SelectedIndexChanged(object sender, EventArgs e)
        {
            MyConfig ConfigSettings = new MyConfig(ConfigNames.BrasaTo);
            // The item text is saved, one of "1", "3", "6", "12" or "24".
            ConfigSettings.AddUpdateAppSettings(ConfigConstants.comboBoxReminderMonths.Key, comboBoxReminderMonths.Text);
        }

        private void LumCheckPointsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            MyConfig ConfigSettings = new MyConfig(ConfigNames.BrasaTo);
            // The form uses the index, while the config stores the item's text.
            SelectedGreyPatchCheckSet = LumCheckPointsComboBox.SelectedIndex;
            ConfigSettings.AddUpdateAppSettings(ConfigConstants.LuminanceCheckPatchSet.Key, LumCheckPointsComboBox.Text);
        }

        private void comboBoxSelectDisplayCalFactors_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo's index is used directly on displaysInfo.Display, so its items must be
            // listed in the same order as that list.
            UpdateTargetCalFactors(displaysInfo.Display[comboBoxSelectDisplayCalFactors.SelectedIndex].DisplayID);
        }

        private void buttonDeleteVeriRecords_Click(object sender, EventArgs e)
        {
            DisplayHistConfig chc = new DisplayHistConfig(ConfigNames.Calibration);
            // The first column holds the calibration date, the history entry's key.
            foreach (DataGridViewRow Row in dataGridHistory.SelectedRows)
                chc.DeleteDisplayHist(Row.Cells[0].Value.ToString());
            // The grid is reloaded from config, so the deleted rows disappear.
            UpdateHistoryDataGrid();
        }

        private void buttonActivateForm_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the activation form closes, so the labels are refreshed only
            // after any activation.
            new FormActivateLicence().ShowDialog();
            updateLicenceLabels(LicenceCheck.CheckLicAndSubscription());
        }

        private async void buttonCheckLic_Click(object sender, EventArgs e)
        {
            updateLicenceLabels(await new LicDataServices().CheckLicWithMessages());
        }

        private async void buttonRevokeLicence_Click(object sender, EventArgs e)
        {
            IsLicActive Result = await new LicDataServices().Revokelicense();
            // Success is reported as the string "true", not a bool.
            if (Result.success == "true")
                MessageBox.Show("Licence revoked.", "Revoke Licence", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show("Licence not revoked. " + Result.error.message, "Revoke Licence", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            updateLicenceLabels(LicenceCheck.CheckLicAndSubscription());
        }

        private async void buttonPostToWeb_Click(object sender, EventArgs e)
        {
            scanresultResponse Result = await new LicDataServices().ResultPost(gsdf[Display.DisplayIndex]);
            // The flag is set on both paths, so a failed post clears any earlier success for this
            // display.
            gsdf[Display.DisplayIndex].ResultsPostedToWeb = (Result.success == "true");
            if (gsdf[Display.DisplayIndex].ResultsPostedToWeb)
                MessageBox.Show("Results posted.", "Post Results to Web", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show("Results not posted. " + Result.error.message, "Post Results to Web", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            updateLicenceLabels(LicenceCheck.CheckLicAndSubscription());
        }

        private void buttonPhotomCalListRefresh_Click(object sender, EventArgs e)
        {
            // The photometer has to open before its list of calibrations can be read.
            if (!i1d3sensor.OpenPhotometer(true)) return;
            updatePhotometerCalDropDown();
            // The refilled box shows the display's stored technology, as the load does
            string Photomtech = new DisplaysConfig(ConfigNames.displayCalibrationDialogControlSetValues).LoadDisplaySetting(Display.DisplayID, DisplayVar.PhotometerCalType);
            // FindIndex gives -1 when no entry matches the stored type, and setting SelectedIndex
            // to -1 leaves the box with nothing selected.
            comboBoxDisplayTechnology.SelectedIndex = i1d3sensor.PhotomCalList.FindIndex(item => item.EDRtype == Photomtech);
        }

        /// <summary>
        /// Opens the help page that ships in the Help folder beside the program.
        /// </summary>
        private void linkLabelHelpFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The path is built from the program's start folder, not the working directory.
                string HelpFile = Path.Combine(Application.StartupPath, "Help", "PeldeFenHelp.html");
                // Mono's shell execute never hands a document on to xdg-open, so there it is named.
                if (Environment.OSVersion.Platform == PlatformID.Unix) Process.Start("xdg-open", "\"" + HelpFile + "\"");
                else Process.Start(HelpFile);
            }
            catch (Exception ex)
            {
                // The exception is written to the log file first, then shown to the user.
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Debug Message. linkLabelHelpFile_LinkClicked() Exception: " + ex.Message + Environment.NewLine);
                MessageBox.Show("Opening the help file failed: " + ex.Message, "Help", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
