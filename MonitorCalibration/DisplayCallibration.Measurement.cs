/*
 * Runs a photometer measurement of grey patches to calibrate or check a display's grey-scale
 * response, then applies and stores the result. The two start buttons reset the state for the
 * selected display in gsdf[Display.DisplayIndex] and call MeasureGamma. MeasureGamma opens the
 * photometer, shows the first patch and starts MeasureGammaTimer. Each timer tick takes one
 * reading, stores and charts it, advances MeasurmentNo and shows the next patch, until the patch
 * set is used up. A calibration run then builds and applies a corrected ramp, while a check run
 * computes the ideal curve and saves history and the binary report file. MeasurmentNo,
 * CheckingPhase and the timer's single Tick subscription are shared by all these steps, so a run
 * ends by resetting MeasurmentNo to 0 and unsubscribing the handler.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Management;
using BrasaToCommon;
using System.Linq;
using static BrasaToCommon.i1d3Photometer;
using ConfigFileUtils;
using Microsoft.Win32.TaskScheduler;
using System.Net.NetworkInformation;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MonitorCalibration
{
    public partial class DisplayCallibration : System.Windows.Forms.Form
    {
        #region Private Callibration Stuff


        /// <summary>
        /// Turns every user-editable control on or off together, so nothing can change settings
        /// while a run is in progress. Because buttonExitDisplayCal is among them, the click
        /// handlers use its Enabled state as the sign that no run is active.
        /// </summary>
        private void EnableControlsAfterRecord(bool Enable)
        {

            ComboBoxDisplaySelector.Enabled = Enable;
            checkBoxSetSameCalFacgtorsForAll.Enabled = Enable;
            // When the same calibration factors are used for all displays, this combo box is left
            // in whatever state it already has rather than re-enabled here.
            if(!checkBoxSetSameCalFacgtorsForAll.Checked)comboBoxSelectDisplayCalFactors.Enabled = Enable;

            checkBoxAutoMeasureAndCheck.Enabled = Enable;
            checkBox8BitDepth.Enabled = Enable;
            checkBoxCIED65.Enabled = Enable;
            checkBoxUniformBeep.Enabled = Enable;
            textBoxLamb.Enabled = Enable;
            textBoxLmin.Enabled = Enable;
            textBoxLmax.Enabled = Enable;
            textBoxLmaxPassCriteria.Enabled = Enable;
            textBoxGSDFFitPassCriteria.Enabled = Enable;
            textBoxLumRatioPassCriteria.Enabled = Enable;
            textBoxUniformityCriteria.Enabled = Enable;
            textBoxDisplayIllumianceMax.Enabled = Enable;
            ComboBoxLumCalPoints.Enabled = Enable;
            LumCheckPointsComboBox.Enabled = Enable;
            buttonMeasureAmbientLuminance.Enabled = Enable;
            ButtonIdentifyMonitors.Enabled = Enable;
            buttonExitDisplayCal.Enabled = Enable;
            comboBoxWhichStandard.Enabled = Enable;
            buttonShowTestImage.Enabled = Enable;
            buttonMeasureSingleIlluminance.Enabled = Enable;
            buttonPrintReport.Enabled = Enable;
            buttonIlluminance.Enabled = Enable;
            buttonApllySelectedStandard.Enabled = Enable;
            buttonMeasureUniformity.Enabled = Enable;
            buttonCheckGamma.Enabled = Enable;
            buttonCaliGamma.Enabled = Enable;
            buttonPostToWeb.Enabled = Enable;
            comboBoxTestImage.Enabled = Enable;
            comboBoxDisplayTechnology.Enabled = Enable;
            buttonDeleteVeriRecords.Enabled = Enable;
            comboBoxDisplayTechnology.Enabled = Enable;
            checkBoxAutoReminer.Enabled = Enable;
            comboBoxReminderMonths.Enabled = Enable;
            textBoxComputerCommonName.Enabled = Enable;
            textBoxComputerLocation.Enabled = Enable;
            textBoxOwnerName.Enabled = Enable;
            textBoxOwnerAddress.Enabled = Enable;
            buttonCheckLic.Enabled = Enable;
            buttonRevokeLicence.Enabled = Enable;


        }

        /// <summary>
        /// Copies the limits and pass criteria typed by the user into the current display's GSDF
        /// object before a run. A blank or unparseable box stores null, which leaves that criterion
        /// unset. Ambient luminance is the exception: it falls back to the configured value.
        /// </summary>
        private void SetDefaultValuesFromTextBoxes()
        {
            double Lvalue;

            // The fallback uses double.Parse, so DisplayVar.Lamb.Value must hold a number. Parsing
            // follows the current culture, so "0,5" and "0.5" are read differently depending on
            // locale.
            if (double.TryParse(textBoxLamb.Text,out Lvalue))gsdf[Display.DisplayIndex].LambSet = Lvalue;else gsdf[Display.DisplayIndex].LambSet = double.Parse(DisplayVar.Lamb.Value);

            if (double.TryParse(textBoxLmin.Text, out Lvalue))gsdf[Display.DisplayIndex].LminSet = Lvalue;else gsdf[Display.DisplayIndex].LminSet = null;
            if (double.TryParse(textBoxLmax.Text, out Lvalue)) gsdf[Display.DisplayIndex].LmaxSet = Lvalue; else gsdf[Display.DisplayIndex].LmaxSet = null;
            if (double.TryParse(textBoxLmaxPassCriteria.Text, out Lvalue)) gsdf[Display.DisplayIndex].LmaxPassCriteria = Lvalue; else gsdf[Display.DisplayIndex].LmaxPassCriteria = null;
            if (double.TryParse(textBoxLumRatioPassCriteria.Text, out Lvalue)) gsdf[Display.DisplayIndex].LumRatioPassCriteria = Lvalue; else gsdf[Display.DisplayIndex].LumRatioPassCriteria = null;
            if (double.TryParse(textBoxGSDFFitPassCriteria.Text, out Lvalue)) gsdf[Display.DisplayIndex].GSDFPassCriteria = Lvalue; else gsdf[Display.DisplayIndex].GSDFPassCriteria = null;
            if (double.TryParse(textBoxUniformityCriteria.Text, out Lvalue)) gsdf[Display.DisplayIndex].UniformityPassCriteria = Lvalue; else gsdf[Display.DisplayIndex].UniformityPassCriteria = null;
            if (double.TryParse(textBoxDisplayIllumianceMax.Text, out Lvalue)) gsdf[Display.DisplayIndex].DisplayIlluminancePassCriteria = Lvalue; else gsdf[Display.DisplayIndex].DisplayIlluminancePassCriteria = null;

        }
        /// <summary>
        /// Closes every open window except the main form and the patch form, which the run still
        /// needs for showing grey patches.
        /// </summary>
        private void CloseAllSubForms()
        {
            // Runs backwards because Close removes a form from Application.OpenForms. A forward
            // loop would skip the form that slides into the closed one's index.
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                if ((Application.OpenForms[i].Name != "DisplayCallibration") && (Application.OpenForms[i].Name != "ScreenPatchForm"))Application.OpenForms[i].Close();
            }
        }
     
        /// <summary>
        /// Starts a full calibration run when no run is active; otherwise it stops the current run
        /// through EndRecording.
        /// </summary>
        private void CalibrateGammabutton_Click(object sender, EventArgs e)
        {
            buttonCaliGamma_MouseEnter(sender, e);
            if ((MeasurmentNo == 0)&&(buttonExitDisplayCal.Enabled))
            {
                CloseAllSubForms();
                // Removing before adding leaves exactly one Tick subscription. Removing a handler
                // that is not subscribed does nothing, and delegates to the same method on this
                // form compare equal.
                MeasureGammaTimer.Tick -= new System.EventHandler(this.MeasureGammaTimer_Tick);
                MeasureGammaTimer.Tick += new System.EventHandler(this.MeasureGammaTimer_Tick);
                // The first reading waits 5 s after the first patch appears; after that first
                // reading the tick shortens the interval to 200 ms.
                MeasureGammaTimer.Interval = 5000;
                CheckingPhase = false;
                // Both flags are cleared, so the end of this run does not save history, and
                // auto-check mode will chain a check run.
                gsdf[Display.DisplayIndex].CalCompleted = false;
                gsdf[Display.DisplayIndex].CheckCompleted = false;
                gsdf[Display.DisplayIndex].CalDate = DateTime.Now;
                ClearChart(ref chartContrastResponse);
                ClearChart(ref ChartLuminance);
                ClearChart(ref chartJNDEr);
                ClearChart(ref chartColour);
                ClearMeasuredData();
                SetDefaultValuesFromTextBoxes();
                // Sizes the stores for both the calibration and check patch sets, since a
                // calibration run wipes any earlier check data.
                gsdf[Display.DisplayIndex].Cal.InitialiseLumData(Patches.Set()[SelectedGreyPatchCalSet].GreyPatchs.Length);
                gsdf[Display.DisplayIndex].Check.InitialiseLumData(Patches.Set()[SelectedGreyPatchCheckSet].GreyPatchs.Length);

                MeasureGamma();
            }
            else
            {
                MeasureGammaTimer.Tick -= new System.EventHandler(this.MeasureGammaTimer_Tick);
                EndRecording();
                DisplayIconInPictureBox_MouseLeave(sender, e);
            }
        }

        /// <summary>
        /// Starts a verification run over the check patch set, keeping the existing calibration
        /// data. If a run is active it stops it instead.
        /// </summary>
        private void CheckGammabutton_Click(object sender, EventArgs e)
        {
            if ((MeasurmentNo == 0) && (buttonExitDisplayCal.Enabled))
            {
                CloseAllSubForms();
                gsdf[Display.DisplayIndex].Check.InitialiseLumData(Patches.Set()[SelectedGreyPatchCheckSet].GreyPatchs.Length);
                MeasureGammaTimer.Tick -= new System.EventHandler(this.MeasureGammaTimer_Tick);
                MeasureGammaTimer.Tick += new System.EventHandler(this.MeasureGammaTimer_Tick);
                MeasureGammaTimer.Interval = 5000;
                CheckingPhase = true;
                // Charts are cleared only if a previous check had finished. A check that follows a
                // calibration therefore keeps the calibration curves on the charts.
                if (gsdf[Display.DisplayIndex].CheckCompleted)
                {
                    ClearChart(ref chartContrastResponse);
                    ClearChart(ref ChartLuminance);
                    ClearChart(ref chartJNDEr);
                    ClearChart(ref chartColour);
                }

                gsdf[Display.DisplayIndex].CheckCompleted = false;
                ClearMeasuredData();
                SetDefaultValuesFromTextBoxes();
                MeasureGamma();
            }
            else
            {
                MeasureGammaTimer.Tick -= new System.EventHandler(this.MeasureGammaTimer_Tick);
                EndRecording();
                
            }
        }

        /// <summary>
        /// Rebuilds the photometer-calibration combo box from the sensor's calibration list and
        /// reselects the item that was chosen before. The "cannot load" warning and the refresh
        /// button are hidden because the list was read.
        /// </summary>
        public void updatePhotometerCalDropDown()
        {
            // Fill the combo box with the photometer calibrations, keeping the selected one
            object SelectedTechnology = comboBoxDisplayTechnology.SelectedItem;
            comboBoxDisplayTechnology.Items.Clear();

            foreach (i1d3Photometer.CalEntryDesc entry in i1d3sensor.PhotomCalList)
            {


                comboBoxDisplayTechnology.Items.Add(entry.EDRtype);
            }
            // Reselection works by value, so the old choice returns only if an equal EDRtype
            // string is still in the new list.
            comboBoxDisplayTechnology.SelectedItem = SelectedTechnology;


            labelCantLoadPhomoeterCals.Visible = false;
            buttonPhotomCalListRefresh.Visible = false;

            //Make sure the photometer is set to the current calibration
            i1d3sensor.i1d3PSetCalibration(i1d3sensor.i1d3Handle, i1d3sensor.CurrentPhotometerCal);
        }



        /// <summary>
        /// Starts a run at patch index 0. Any later measurements are made by
        /// MeasureGammaTimer_Tick, not here. If called while MeasurmentNo is not 0, it only resets
        /// the counter and unsubscribes the tick handler.
        /// </summary>
        public void MeasureGamma()
        {


            if (MeasurmentNo == 0)
            {
                // Controls stay disabled until the final tick or EndRecording.
                EnableControlsAfterRecord(false);

                // If the photometer cannot be opened, the else branch ends the run before any
                // patch is shown.
                if (i1d3sensor.OpenPhotometer(true))
                {

                    updatePhotometerCalDropDown();

                    // Collect GSDF information
                    gsdf[Display.DisplayIndex].PhotometerProductInfo = i1d3sensor.PhotometerInfo;
                    gsdf[Display.DisplayIndex].i1d3SerialNumber = i1d3sensor.PhotometerSerialNumber;
                    toolStripStatusLabelLostGreySteps.Text = "Photometer Cal type: " + i1d3sensor.GetPhotometerCurrentCal(i1d3sensor.i1d3Handle);

                    int GreyValue;
                    // CheckingPhase picks the patch set; MeasurmentNo is 0 here, so this is the
                    // first patch of that set.
                    if (CheckingPhase)
                        GreyValue = Patches.Set()[SelectedGreyPatchCheckSet].GreyPatchs[MeasurmentNo];
                    else
                        GreyValue = Patches.Set()[SelectedGreyPatchCalSet].GreyPatchs[MeasurmentNo];
                    

                    new CommonTestImages().DisplayPatch(ScreenPatchForm, PicBox, displaysInfo.Display[Display.DisplayIndex], GreyValue);
                    // When calibrating the display we make sure the device gamma RAMP are preset to linear.
                    if (!CheckingPhase)
                    {
                        // The device ramp is set to linear for a calibration run only, so that the
                        // readings show the display's uncorrected response. A check run measures
                        // through the ramp already applied. If setting it fails, the run is
                        // abandoned.
                        bool success = gsdf[Display.DisplayIndex].SetDeviceLinearGammaRamp();

                        if (!success)
                        {
                            MessageBox.Show("Failed to set linear Gamma prior to calibration", "Unable to complete calibration", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                            MeasureGammaTimer.Tick -= new System.EventHandler(this.MeasureGammaTimer_Tick);
                            EndRecording();
                            DisplayIconInPictureBox_MouseLeave(null,null);
                            return;
                        }
                    }
              
                    // Refreshes the handle of device 0 into i1d3Handle, which every reading in the
                    // tick handler uses.
                    i1d3sensor.i1d3PGetDeviceHandle(0, ref i1d3sensor.i1d3Handle);
                    MeasureGammaTimer.Start();


                }
                else
                {

                    
                    MeasureGammaTimer.Tick -= new System.EventHandler(this.MeasureGammaTimer_Tick);
                    EndRecording();
                    DisplayIconInPictureBox_MouseLeave(null, null);



                }
            }
            else
            {
                MeasurmentNo = 0;
                MeasureGammaTimer.Tick -= new System.EventHandler(this.MeasureGammaTimer_Tick);

            }


        }


        /// <summary>
        /// Loads the GSDF list stored in the named binary file under the common application data
        /// folder, creating the folder if needed. It returns null rather than an empty array when
        /// the file yields no entries, so callers must check for null.
        /// </summary>
        private GSDF[] GetGSDFFromFile(string BinFileName)
        {
            string appDataPath = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"SylaNor\");
            Directory.CreateDirectory(appDataPath);

            string BinFilePath = Path.Combine(appDataPath, BinFileName);
            GSDF[] arr = null;
            List<GSDF> lst = DeSerializeBinaryObject<List<GSDF>>(new List<GSDF>(), BinFilePath);

            if (lst.Count > 0)
            {
                arr = new GSDF[lst.Count()];
                int i = 0;
                foreach (var item in lst)
                {
                    arr[i] = item;
                    i++;
                }
            }

            return (arr);
        }

        /// <summary>
        /// Takes one reading for patch MeasurmentNo and then either shows the next patch and
        /// restarts the timer, or finishes the run when the set is used up.
        /// </summary>
        private void MeasureGammaTimer_Tick(object sender, EventArgs e)
        {

            int SelectedGreyPatchSet;
            if (CheckingPhase)
                SelectedGreyPatchSet = SelectedGreyPatchCheckSet;
            else
                SelectedGreyPatchSet = SelectedGreyPatchCalSet;


            // The timer is stopped first so that no tick fires while this one waits on the
            // photometer or a message box. It is restarted only when another patch is due.
            MeasureGammaTimer.Stop();

            i1d3Status_t status;
            long IntTime = 0;
            // Check for a misplaced diffusor
            status = i1d3sensor.MeasuredXYZLuminanceWithDiffusorCheck(i1d3sensor.i1d3Handle, i1d3sensor.m_LumUnits, i1d3sensor.m_MeasMode, out dXYZMeasure, out dYxyCalc, out RGBCalc, out IntTime);
            // Keeps retrying while the sensor reports the diffusor in the wrong position.
            // Answering Yes measures again after the user moves it; answering No ends the run.
            while(status == i1d3Photometer.i1d3Status_t.i1d3ErrorIntTimePolarizer)
            {

                DialogResult result = MessageBox.Show("Diffusor in wrong position. Luminance measurement requires diffusor off. Change diffusor postion and continue.", "Measurment Failed", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                if (result == DialogResult.No)
                {
                    MeasureGammaTimer.Tick -= new System.EventHandler(this.MeasureGammaTimer_Tick);
                    EndRecording();
                    DisplayIconInPictureBox_MouseLeave(null, null);
                    return;
                }
                else
                    status = i1d3sensor.MeasuredXYZLuminanceWithDiffusorCheck(i1d3sensor.i1d3Handle, i1d3sensor.m_LumUnits, i1d3sensor.m_MeasMode, out dXYZMeasure, out dYxyCalc, out RGBCalc, out IntTime);
            }


            // Allow for luminance at level zero ((JND Method))
            dYxyCalc.Y = dYxyCalc.Y + gsdf[Display.DisplayIndex].LambSet;

            // Any status other than success aborts the whole run in the else branch, so
            // MeasurmentNo never advances past a failed patch.
            if (status == i1d3Photometer.i1d3Status_t.i1d3StatusSuccess)
            {
                int val = Patches.Set()[SelectedGreyPatchSet].GreyPatchs[MeasurmentNo];


                // The first patch of a set gives the minimum. LminMeas is the raw reading and
                // LDashMinMeas includes ambient. For example, a raw 0.5 with LambSet 0.2 makes Y
                // 0.7, so LminMeas is 0.5 and LDashMinMeas is 0.7.
                if (MeasurmentNo == 0)
                {
                    MeasureGammaTimer.Interval = 200;
                    gsdf[Display.DisplayIndex].LminMeas = GammaMathClass.ScaledRound(dYxyCalc.Y - gsdf[Display.DisplayIndex].LambSet,5);
                    gsdf[Display.DisplayIndex].LDashMinMeas = GammaMathClass.ScaledRound(dYxyCalc.Y,5);
                    gsdf[Display.DisplayIndex].GLmin = val;//Store the RAMP val - (Needed if measurments are used with a sigmoid fit to get mnin and max ramp values)

                    // Adjust the lower limit of the chart to the data - so that it looks neater in the report
                    if (dYxyCalc.Y >0 && dYxyCalc.Y < ChartLuminance.ChartAreas["ChartArea1"].AxisY.Minimum)ChartLuminance.ChartAreas["ChartArea1"].AxisY.Minimum = ( 0.1) * Math.Pow(10.0d, Math.Truncate(Math.Log10(dYxyCalc.Y)));
                    

                    UpdateCalDataGrid();
                }

                // The value stored includes ambient luminance, because Y was raised by LambSet
                // above.
                GammaDataArrayStore(MeasurmentNo, val, dXYZMeasure, dYxyCalc, RGBCalc, CheckingPhase);


                toolStripIntTime.Text = "Integration Time (ms): " + IntTime.ToString() + " DDL: " + val.ToString() + " Lum: " + GammaMathClass.ScaledRound(dYxyCalc.Y,4).ToString() + " cd/m2";
                dataGridViewMeasureVals.Rows.Add((MeasurmentNo + 1).ToString(), val.ToString(), (GammaMathClass.ScaledRound(dYxyCalc.Y, 4)).ToString());

                // Readings of zero or below are stored and listed in the grid but left off the
                // luminance chart.
                if (dYxyCalc.Y > 0)
                {
                    if (CheckingPhase)
                        ChartLuminance.Series["Measured CheckLuminance"].Points.AddXY(val, dYxyCalc.Y);
                    else
                        ChartLuminance.Series["Measured Luminance"].Points.AddXY(val, dYxyCalc.Y);
                }

                // Move the scroll bar down so that all values of dataGridview1 are visible.
                int firstVisibleRow = dataGridViewMeasureVals.FirstDisplayedScrollingRowIndex;
                // For example, with row 10 first shown and 5 rows visible, the last visible row is
                // 14. If the grid holds 20 rows, it scrolls so that row 19 is shown.
                int visibleRowCount = dataGridViewMeasureVals.DisplayedRowCount(true);
                int lastVisibleRow = firstVisibleRow + visibleRowCount - 1;
                int lastRow = dataGridViewMeasureVals.RowCount - 1;
                if (lastVisibleRow < lastRow)
                {
                    dataGridViewMeasureVals.FirstDisplayedScrollingRowIndex = lastRow;
                }
                

                // The counter advances only after a successful reading; a failed reading ends the
                // run below.
                MeasurmentNo++;
                // A further patch remains, so the next patch is shown and the timer restarted; the
                // next tick reads it at the 200 ms interval.
                if (MeasurmentNo < Patches.Set()[SelectedGreyPatchSet].GreyPatchs.Length)
                {
                    TestImage.DisplayPatch(ScreenPatchForm, PicBox, displaysInfo.Display[Display.DisplayIndex], Patches.Set()[SelectedGreyPatchSet].GreyPatchs[MeasurmentNo]);
                    MeasureGammaTimer.Start();
                }
                else
                {

                    // The last patch of the set gives the maximum, split into raw and
                    // ambient-including values in the same way as the minimum.
                    gsdf[Display.DisplayIndex].LmaxMeas = GammaMathClass.ScaledRound(dYxyCalc.Y - gsdf[Display.DisplayIndex].LambSet,5);
                    gsdf[Display.DisplayIndex].LDashMaxMeas = GammaMathClass.ScaledRound(dYxyCalc.Y,5);
                    gsdf[Display.DisplayIndex].GLMax = val;

                    if (!CheckingPhase)
                    {
                        gsdf[Display.DisplayIndex].CalCompleted = true;
                        // Only a calibration run produces a corrected ramp; it is applied below by
                        // ApplyGammaCorrection.
                        gsdf[Display.DisplayIndex].CorrectedRAMP = GammaCal.CorrectionPairs(gsdf[Display.DisplayIndex],checkBoxCIED65.Checked);
                    }
                    else
                    {
                        gsdf[Display.DisplayIndex].CheckCompleted = true;
                        GammaCal.CalIdealCurve(ref gsdf[Display.DisplayIndex],checkBoxCIED65.Checked);
                        if (Globals.debug) PrintCalValuesToFile(gsdf[Display.DisplayIndex]); // Store data to file for analysis
                    }

                    UpdateCalDataGrid();
                    ChartGSDF(gsdf[Display.DisplayIndex], ref ChartLuminance);
                    gsdf[Display.DisplayIndex].Check.CalcJND_GLError();
                    ChartContResp(gsdf[Display.DisplayIndex], ref chartContrastResponse);
                    ChartJNDError(gsdf[Display.DisplayIndex], ref chartJNDEr);
                    ChartColorTracking(gsdf[Display.DisplayIndex], ref chartColour);

                    // Save the Gamma values to the Report
                    if (gsdf[Display.DisplayIndex].CheckCompleted)
                    {
                        DisplayHistConfig chc = new DisplayHistConfig(Globals.ConfigNames.Calibration);
                        // The display number is stored 1-based, so DisplayIndex 0 is recorded as
                        // "1".
                        chc.UpdateDisplayHist(DateTime.Now.ToString(), (Display.DisplayIndex+1).ToString(), gsdf[Display.DisplayIndex].ThisDisplay.DisplayID, gsdf[Display.DisplayIndex].LambSet.ToString(), gsdf[Display.DisplayIndex].LminMeas.ToString(), gsdf[Display.DisplayIndex].LmaxMeas.ToString(),
                                             gsdf[Display.DisplayIndex].GSDFMaxErrorMeasuredCheck.ToString() + "%", gsdf[Display.DisplayIndex].Cal.D65ColorDistanceMax.ToString());
                        UpdateHistoryDataGrid();

                        // Save captured values for easy recall  for viewing and printing a report
                        string appDataPath = "";
                        appDataPath = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"SylaNor\");
                        Directory.CreateDirectory(appDataPath);
                        
                        
                        string ReportBinFilePath = Path.Combine(appDataPath, "Report.bin");
                        // The flag is cleared before saving, so the newly saved results are marked
                        // as not yet posted.
                        gsdf[Display.DisplayIndex].ResultsPostedToWeb = false;
                        // The whole gsdf array is saved, so the file holds the latest results for
                        // every display, not just this one.
                        List<GSDF> lst = gsdf.ToList<GSDF>();  // Convert gsdf array to list for Serialization
                        SerializeBinaryObject(lst, ReportBinFilePath);
                         
                    }
                    // Set the selected RAMP for the selectedDisplay
                    if((!CheckingPhase)) ApplyGammaCorrection(!checkBoxAutoMeasureAndCheck.Checked);
                    

                    // The counter reset and the re-enabled controls must come before the chained
                    // check. CheckGammabutton_Click starts a run only when MeasurmentNo is 0 and
                    // buttonExitDisplayCal is enabled, and otherwise it would stop the run.
                    MeasurmentNo = 0;
                    EnableControlsAfterRecord(true);
                    ScreenPatchForm.Hide();
                    ScreenPatchForm.Refresh();
                    MeasureGammaTimer.Tick -= new System.EventHandler(this.MeasureGammaTimer_Tick);
                    // After a calibration run CheckCompleted is false, so auto mode starts a check
                    // run. After that check run it is true, so the chain stops there.
                    if (checkBoxAutoMeasureAndCheck.Checked & !gsdf[Display.DisplayIndex].CheckCompleted)
                    {
                        MeasureGammaTimer.Tick += new System.EventHandler(this.MeasureGammaTimer_Tick);
                        CheckGammabutton_Click(buttonCheckGamma, e);
                    }
                    DisplayIconInPictureBox_MouseLeave(sender, e);
                }
            }
            else
            {
                // The failure path unsubscribes the handler and ends the run before reporting the
                // status. The next run therefore starts clean from its own click handler.
                MeasureGammaTimer.Tick -= new System.EventHandler(this.MeasureGammaTimer_Tick);
                EndRecording();
                DisplayIconInPictureBox_MouseLeave(null, null);
                MessageBox.Show("Measurement failed: " + status.ToString() + ". Check the photometer is connected and start again.", "Measurment Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Writes a diagnostic CSV named Lum.csv, overwriting any earlier one. It holds the
        /// corrected-ramp level for each step next to the interpolated and ideal luminance,
        /// followed by the raw calibration and check readings.
        /// </summary>
        private void PrintCalValuesToFile(GSDF mGSDF)
        {
            List<string> dataLines = new List<string>();
            String appDataPath = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"SylaNor\");
            String fileName = Path.Combine(appDataPath, "Lum.csv");



            dataLines.Add("DDL,NewDDL,Interp Uncorrected Lum,Ideal Lum");
            for (int i = 0; i < mGSDF.GammaCorrectionPairs; i++)
            {
                // Ramp entries are 16-bit, and the shift reduces them to the output bit depth: 8
                // bits keep the top 8 bits, otherwise 10 bits. For example, 0xFFFF gives 255 or
                // 1023.
                int newddl = (mGSDF.OptimisedFor8Bit) ? (mGSDF.CorrectedRAMP.Red[i] >> 8) : (mGSDF.CorrectedRAMP.Red[i] >> 6);
                dataLines.Add(i.ToString() + "," + newddl.ToString() + ","+ mGSDF.InterpolatedMeasuredLum[i].ToString() + "," + mGSDF.IdealLum[i].ToString());
            }
            dataLines.Add("Calibration Measurments");
            dataLines.Add("Measurment,DDL,MeasuredVal");
            for (int i= 0;i<mGSDF.Cal.NumPoints;i++)
            {
                dataLines.Add(i.ToString() + "," + mGSDF.Cal.DDL[i].ToString() + "," + mGSDF.Cal.Luminance[i].ToString());
            }
            dataLines.Add("Verification Measurments");
            dataLines.Add("Measurment,DDL,MeasuredVal");
            for (int i = 0; i < mGSDF.Check.NumPoints; i++)
            {
                dataLines.Add(i.ToString() + "," + mGSDF.Check.DDL[i].ToString() + "," + mGSDF.Check.Luminance[i].ToString());
            }
            // Write the string to a file.
            System.IO.File.WriteAllLines(fileName, dataLines);


        }

        private void ButtonIdentifyMonitors_Click(object sender, EventArgs e)
        {
            displaysInfo.IdentifyScreens();
        }

        /// <summary>
        /// Counts neighbouring entries that hold the same value; each one is a grey step that
        /// merges with the one before. For example, [0, 256, 256, 512] gives 1.
        /// </summary>
        private int CheckDDLLoss(UInt16[] color)
        {
            int DDLEqualCount = 0;
            for (int i = 1; i < color.Length; i++)
            {
                if (color[i] == color[i - 1])
                {
                    // Slips in interpolation.
                    DDLEqualCount++;
                }
            }
            return DDLEqualCount;
        }

        /// <summary>
        /// Passes when the corrected ramp covers more than 30% of the output range, reduced to 8 or
        /// 10 bits as the display setting selects. For example, in 8-bit mode, entries 0x0A00 and
        /// 0xC800 reduce to 10 and 200, giving 190/255 ≈ 0.75, which passes.
        /// </summary>
        private bool RangeCheck30Pcnt(UInt16[] color)
        {
            UInt16 Range = 0;
            bool Range30 = false;

            if (gsdf[Display.DisplayIndex].OptimisedFor8Bit)
            {
                Range = (UInt16)( (color[color.Length-1] >> 8) - (color[0] >> 8));
                Range30 = ((double)Range / 255) > 0.3;
            }
            else
            {
                Range = (UInt16)((color[color.Length - 1] >> 6) - (color[0] >> 6));
                Range30 = ((double)Range / 1023) > 0.3;

            }
            return (Range30);
        }


        /// <summary>
        /// Applies the corrected ramp to the display only if the red channel loses fewer than 200
        /// grey steps and spans more than 30% of the range. On success it records the ramp and
        /// display details in the calibration configuration; when asked to confirm, it lets the
        /// user revert to the original ramp.
        /// </summary>
        private void ApplyGammaCorrection(bool ConfirmApply)
        {
            // Only the red channel is tested, and the result gates all three channels.
            int DDLEqualCount = CheckDDLLoss(gsdf[Display.DisplayIndex].CorrectedRAMP.Red);
            bool LossOk = (DDLEqualCount < 200);
            gsdf[Display.DisplayIndex].DDLLoss = DDLEqualCount;
            toolStripStatusLabelLostGreySteps.Text = "DDL Steps Eql: " + DDLEqualCount.ToString() + " of " + gsdf[Display.DisplayIndex].CorrectedRAMP.Red.Length.ToString() + " steps";
            if (Globals.debug) File.AppendAllText(Common.GetLogFilePath(), "DisplayCalibration::ApplyGammaCorrectionException: DDL Steps Eql: " + DDLEqualCount.ToString() + " of " + gsdf[Display.DisplayIndex].CorrectedRAMP.Red.Length.ToString() + " steps" + Environment.NewLine);
            bool RangeCheckPass = RangeCheck30Pcnt(gsdf[Display.DisplayIndex].CorrectedRAMP.Red);
            if (Globals.debug) File.AppendAllText(Common.GetLogFilePath(), "DisplayCalibration::ApplyGammaCorrectionException: Range Check: " + RangeCheckPass.ToString() + Environment.NewLine);

            if (Globals.debug) File.AppendAllText(Common.GetLogFilePath(), "DisplayCalibration::ApplyGammaCorrectionException: Setting Ramp for Display Index: " + Display.DisplayIndex.ToString() + Environment.NewLine);

            DisplaysConfig displayConfig = new DisplaysConfig(Globals.ConfigNames.Calibration);
            if (RangeCheckPass & LossOk)
            {
                if (gsdf[Display.DisplayIndex].SetDICOMRAMP(gsdf[Display.DisplayIndex].CorrectedRAMP))
                {
                    // The three ramps are saved as comma-separated lists under the display's ID,
                    // so they can be loaded back later.
                    displayConfig.DisplaySettingUpdate(Display.DisplayID, "GammaRAMPred", String.Join(",", gsdf[Display.DisplayIndex].CorrectedRAMP.Red), false);
                    displayConfig.DisplaySettingUpdate(Display.DisplayID, "GammaRAMPgreen", String.Join(",", gsdf[Display.DisplayIndex].CorrectedRAMP.Green), false);
                    displayConfig.DisplaySettingUpdate(Display.DisplayID, "GammaRAMPblue", String.Join(",", gsdf[Display.DisplayIndex].CorrectedRAMP.Blue), false);

                    displayConfig.DisplaySettingUpdate(Display.DisplayID, "CalibrationDate", System.DateTime.Now.ToString(), false);
                    displayConfig.DisplaySettingUpdate(Display.DisplayID, "DeviceName", gsdf[Display.DisplayIndex].ThisDisplay.DisplayName, false);
                    displayConfig.DisplaySettingUpdate(Display.DisplayID, "AdaptorID", gsdf[Display.DisplayIndex].ThisDisplay.AdaptorID, false);
                    displayConfig.DisplaySettingUpdate(Display.DisplayID, "AdapterBitsPerPixel", gsdf[Display.DisplayIndex].ThisDisplay.AdapterBitsPerPixel.ToString(), false);
                    displayConfig.DisplaySettingUpdate(Display.DisplayID, "AdaptorString", gsdf[Display.DisplayIndex].ThisDisplay.AdaptorString, false);
                    displayConfig.DisplaySettingUpdate(Display.DisplayID, "DisplayString", gsdf[Display.DisplayIndex].ThisDisplay.DisplayString, false);
                    displayConfig.DisplaySettingUpdate(Display.DisplayID, "Uniformity", gsdf[Display.DisplayIndex].UniformityMeasured.ToString(), false);
                    displayConfig.DisplaySettingUpdate(Display.DisplayID, "DisplayIlluminance", gsdf[Display.DisplayIndex].DisplayIlluminanceMeasuredLux.ToString(), false);

      


                    // If the user declines, the device gets its original ramp and the stored ramps
                    // are overwritten with it. The calibration date and display details written
                    // above are kept.
                    if (ConfirmApply)
                    {
                        diaResult = DialogResult.None;
                        GammaResetMsg msg = new GammaResetMsg();
                        msg.ShowDialog();
                        if (msg.dialogResult == DialogResult.No)
                        {
                            gsdf[Display.DisplayIndex].SetDeviceOriginalGammaRamp();
                            RAMP originalRamp = gsdf[Display.DisplayIndex].OriginalRamp;

                            displayConfig.DisplaySettingUpdate(Display.DisplayID, "GammaRAMPred", String.Join(",", originalRamp.Red), false);
                            displayConfig.DisplaySettingUpdate(Display.DisplayID, "GammaRAMPgreen", String.Join(",", originalRamp.Green), false);
                            displayConfig.DisplaySettingUpdate(Display.DisplayID, "GammaRAMPblue", String.Join(",", originalRamp.Blue), false);
                        }
                    }
                }
                else MessageBox.Show("Corrected Gamma RAMP Not applied." + "   Range Check Ok: " + RangeCheckPass.ToString() + "   DDL Loss Ok: " + LossOk.ToString(), " Error Setting corrected gamma RAMP ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else MessageBox.Show("Corrected Gamma RAMP Not applied." + "   Range Check Ok: " + RangeCheckPass.ToString() + "   DDL Loss Ok: " + LossOk.ToString(), " Error Setting corrected gamma RAMP ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);



            
        }

 




        /// <summary>
        /// Check for the calibration history section and add it if missing
        /// </summary>
        private void CheckAddCalHistorySection()
        {

            // Makes sure the calibration history section exists in the configuration, adding it
            // when the lookup returns null.
            DisplayHistConfig chc = new DisplayHistConfig(Globals.ConfigNames.Calibration);

            DisplaysHistSection mSection = chc.GetDisplayHistorySection();

            if (mSection == null)
            {
                chc.AddDisplayHistSection();
                mSection = chc.GetDisplayHistorySection();
            }
        }

        /// <summary>
        /// Makes sure the uniformity history section exists, creating it when the lookup returns
        /// null.
        /// </summary>
        private void CheckAddUniformityHistorySection()
        {

            DisplayHistConfig chc = new DisplayHistConfig(Globals.ConfigNames.Calibration);

            UniformityHistorySection mSection = chc.GetIUniformityHistorySection();

            if (mSection == null)
            {
                chc.AddUniformityHistSection();
                mSection = chc.GetIUniformityHistorySection();

            }
        }

        /// <summary>
        /// Makes sure the illuminance history section exists, creating it when the lookup returns
        /// null.
        /// </summary>
        private void CheckAddIlluminanceHistorySection()
        {

            DisplayHistConfig chc = new DisplayHistConfig(Globals.ConfigNames.Calibration);

            IllumHistorySection mSection = chc.GetIlluminanceHistorySection();

            if (mSection == null)
            {
                chc.AddIllumHistSection();
                mSection = chc.GetIlluminanceHistorySection();
            }
        }
        #endregion






        
    }
}
