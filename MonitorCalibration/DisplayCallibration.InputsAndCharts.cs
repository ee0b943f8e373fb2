/*
 * Runs the calibration form's input handlers and charts. It draws the 3x3 uniformity pattern on a
 * borderless form over the chosen monitor, and pauses or ends a measurement run driven by
 * MeasureGammaTimer. It saves combo box, text box and check box choices to the config, copies the
 * target luminances into the current display's gsdf entry, and refreshes the pass/fail grid. It
 * fills four charts from the Cal and Check data. Most handlers work on gsdf[Display.DisplayIndex],
 * so Display must be set before they run, and UpdateCalDataGrid follows each change to that entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Linq;
using static BrasaToCommon.DisplayCalStandardsClass;
using static BrasaToCommon.Globals;
using static ConfigFileUtils.DisplaysConfig;
using ConfigFileUtils;
using BrasaToCommon;
using i1d3 = BrasaToCommon.i1d3Photometer;
using Microsoft.Win32;



namespace MonitorCalibration
{
    public partial class DisplayCallibration : Form
    {

        /// <summary>
        /// Draws a 3x3 grid across the chosen monitor for a uniformity pass. pointIndex is the
        /// zero-based index (0..8) of the patch being measured now. Patches before it show their
        /// reading from measurement, and patches after it show their one-based number, so
        /// measurement needs at least pointIndex entries.
        /// </summary>
        private void DisplayUniformityPattern(DisplayInfoStruct Monitor, int GreyValue, int pointIndex, double[] measurement)
        {

            // Each cell is a third of the monitor, using integer division, so any leftover pixels
            // on the right and bottom stay background; for example, 1920x1080 gives 640x360 cells.
            int w = Monitor.ScreenBounds.Width / 3;
            int h = Monitor.ScreenBounds.Height / 3;

            ScreenPatchForm.StartPosition = FormStartPosition.Manual;
            ScreenPatchForm.Name = "ScreenPatchForm";
            ScreenPatchForm.FormBorderStyle = FormBorderStyle.None;
            ScreenPatchForm.Bounds = Monitor.ScreenBounds;
            Font ArialLargeFont = new Font("Arial", 24, FontStyle.Bold);
            Font ArialFont = new Font("Arial", 12, FontStyle.Bold);
            SizeF StringSize = new SizeF(0, 0);
            string StrMeasure = "";

            string StringToMeas = "Start with the photometer in this circle";
            // The bitmap is sized after Bounds is set; with no border, the client area covers the
            // whole monitor.
            Bitmap b = new Bitmap(ScreenPatchForm.ClientRectangle.Width, ScreenPatchForm.ClientRectangle.Height);
            using (Graphics g = Graphics.FromImage(b))
            {

                // Cells other than the current one are painted at half the test grey, for example
                // 100 when GreyValue is 200, while the current cell's circle and the cleared
                // background use the full grey.
                SolidBrush brushbackpatch = new SolidBrush(Color.FromArgb(GreyValue / 2, GreyValue / 2, GreyValue / 2));
                SolidBrush brushforepatch = new SolidBrush(Color.FromArgb(GreyValue, GreyValue, GreyValue));


                g.Clear(Color.FromArgb(GreyValue, GreyValue, GreyValue));

                // Maps patch index (yLoc * 3 + xl) to a drawn column. Row 0 runs left to right,
                // row 1 right to left and row 2 left to right, so each patch sits next to the one
                // before it; for example, patch 3 is drawn in column 2, directly under patch 2.
                int[] xLoc = new int[] { 0, 1, 2, 2, 1, 0, 0, 1, 2 };

                SolidBrush yellowbrush = new SolidBrush(Color.Yellow);

                // Measure the string to see how large the string will be....
                StringSize = g.MeasureString(StringToMeas, ArialFont);
                // The patch index used for comparisons and labels is yLoc * 3 + xl, not the drawn
                // column.
                for (int yLoc = 0; yLoc < 3; yLoc++)
                {
                    for (int xl = 0; xl < 3; xl++)
                    {
                        Rectangle BackRectangle = new Rectangle();   //the patch around the measurement circle
                        Rectangle circle = new Rectangle();          //the measurement circle

                        // Calc position and size of backing rectangle

                        BackRectangle.X = w * xLoc[yLoc * 3 + xl];
                        BackRectangle.Y = h * yLoc;
                        BackRectangle.Width = w;
                        BackRectangle.Height = h;

                        // Calc position and size of smaler circle within the backing rectangle

                        int radius = (Math.Min(BackRectangle.Width, BackRectangle.Height) / 2);
                        circle.X = BackRectangle.X + (w / 2 - radius);
                        circle.Y = BackRectangle.Y + (h / 2 - radius);
                        circle.Width = radius * 2;
                        circle.Height = radius * 2;

                        // Calc color of border around grey backing rectangle.  this will be a few grey levels higher or lower 
                        // so tht it's visible

                        int TestGreyValue = GreyValue + 70 < 255 ? GreyValue + 70 : GreyValue - 70;
                        Pen RectanglePen;
                        RectanglePen = new Pen(Color.FromArgb(TestGreyValue, TestGreyValue, TestGreyValue));


                        // outline the backing rectangle if measuring this patch
                        if (yLoc * 3 + xl == pointIndex) //pointIndex is the location patch being measured
                        {
                            RectanglePen.Dispose();
                            RectanglePen = new Pen(Color.FromArgb(TestGreyValue / 2, TestGreyValue / 2, TestGreyValue / 2));
                            RectanglePen.Width = 8;
                            // draw outline
                            g.DrawRectangle(RectanglePen, BackRectangle);

                            // On the first patch the instruction text is centred over cell 0 at
                            // the top of the screen. The circle then shrinks by the text height on
                            // every side, so a 360 px circle with 19 px text becomes 322 px.
                            if (pointIndex == 0)
                            {
                                g.DrawString(StringToMeas, ArialFont, yellowbrush, w / 2 - StringSize.Width / 2, 0);
                                circle.X = circle.X + (int)StringSize.Height;
                                circle.Y = circle.Y + (int)StringSize.Height;
                                circle.Width = circle.Width - 2 * (int)(StringSize.Height);
                                circle.Height = circle.Height - 2 * (int)(StringSize.Height);
                                g.FillEllipse(brushforepatch, circle);
                                g.DrawEllipse(Pens.WhiteSmoke, circle);
                            }
                            else
                            {

                                g.FillEllipse(brushforepatch, circle);
                                g.DrawEllipse(Pens.WhiteSmoke, circle);
                            }

                        }
                        else
                        {
                            //
                            // paint everything but the measurement patch.....

                            g.FillRectangle(brushbackpatch, BackRectangle);

                            // Draw grey cross
                            g.DrawLine(RectanglePen, BackRectangle.X, BackRectangle.Y, BackRectangle.X + BackRectangle.Width, BackRectangle.Y + BackRectangle.Height);
                            g.DrawLine(RectanglePen, BackRectangle.X, BackRectangle.Y + BackRectangle.Height, BackRectangle.X + BackRectangle.Width, BackRectangle.Y);

                            g.FillEllipse(brushbackpatch, circle);
                            g.DrawEllipse(RectanglePen, circle);

                            g.DrawRectangle(RectanglePen, BackRectangle);
                            // Later patches show their one-based number; earlier ones show the
                            // reading from measurement passed through ScaledRound with 3 and
                            // labelled cd/m2. Only indexes below pointIndex are read.
                            if ((yLoc * 3 + xl) > pointIndex)
                                StrMeasure = (yLoc * 3 + xl + 1).ToString();
                            else
                                {
                                    StrMeasure = GammaMathClass.ScaledRound(measurement[yLoc * 3 + xl], 3).ToString() + " cd/m2";
                                }
                            // StringSize is reused here, so after the first unmeasured patch it no
                            // longer holds the size of the instruction text. The instruction-text
                            // branch runs only when pointIndex is 0, and it draws before any other
                            // patch reaches this line.
                            StringSize = g.MeasureString(StrMeasure, ArialLargeFont);
                            // Centres the label in its cell using the size just measured with the
                            // large font.
                            int StringXLoc = BackRectangle.X + BackRectangle.Width / 2 - (int)(StringSize.Width) / 2;
                            int StringYLoc = BackRectangle.Y + BackRectangle.Height / 2 - (int)(StringSize.Height) / 2;

                            g.DrawString(StrMeasure, ArialLargeFont, yellowbrush, StringXLoc, StringYLoc);
                        }
                        RectanglePen.Dispose();
                    }
                }
                brushbackpatch.Dispose();
                brushforepatch.Dispose();
                yellowbrush.Dispose();
            }
            ArialLargeFont.Dispose();
            ArialFont.Dispose();
            // The picture box covers the whole form, and the old image is disposed before the new
            // bitmap replaces it, so each redraw frees the previous patch's bitmap.
            PicBox.Bounds = ScreenPatchForm.ClientRectangle;
            PicBox.Image?.Dispose();    // the previous patch's bitmap
            PicBox.Image = b;
            ScreenPatchForm.Show();
            PicBox.Refresh();

        }



        /// <summary>
        /// Stops the timer while the question is shown. Yes restarts it, and the run carries on
        /// from where it was.
        /// </summary>
        private void PauseStopPatchFormNo(object sender, EventArgs e)
        {
            MeasureGammaTimer.Stop();
            DialogResult result = MessageBox.Show("Continue with measurments", "Paused", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                MeasureGammaTimer.Start();
            }
            else
            {
                // Both tick handlers are removed because either run, gamma or uniformity, may be
                // active; removing a handler that is not attached has no effect.
                MeasureGammaTimer.Tick -= MeasureGammaTimer_Tick;
                MeasureGammaTimer.Tick -= MeasureUniformity_Tick;
                EndRecording();
                DisplayIconInPictureBox_MouseLeave(null, null);
            }
        }

        /// <summary>
        /// Closes the photometer with its handle and then destroys it, stops the timer and resets
        /// the measurement counter. It then hides the patch form, re-enables the controls, clears
        /// the charts and measured data, and restores the display's original gamma ramp.
        /// </summary>
        private void EndRecording()
        {
            i1d3sensor.i1d3PDeviceClose(i1d3sensor.i1d3Handle);
            i1d3sensor.i1d3PDestroy();
            MeasureGammaTimer.Stop();
            MeasurmentNo = 0;
            ScreenPatchForm.Hide();
            EnableControlsAfterRecord(true);
            ClearChart(ref ChartLuminance);
            ClearChart(ref chartContrastResponse);
            ClearChart(ref chartJNDEr);
            ClearChart(ref chartColour);
            ClearMeasuredData();
            gsdf[Display.DisplayIndex].SetDeviceOriginalGammaRamp();


        }


        /// <summary>
        /// Keeps the selected index in memory and saves the combo box's text, not its index, to the
        /// config.
        /// </summary>
        private void Luminance_Patches_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            MyConfig ConfigSettings = new MyConfig(ConfigNames.BrasaTo);
            SelectedGreyPatchCalSet = ComboBoxLumCalPoints.SelectedIndex;
            ConfigSettings.AddUpdateAppSettings(ConfigConstants.LuminanceCalPatchSet.Key, ComboBoxLumCalPoints.Text);
        }

        /// <summary>
        /// Nulls the measured limits and ratio and refreshes the pass/fail grid, then empties the
        /// Check arrays and the measured-values grid.
        /// </summary>
        private void ClearMeasuredData()
        {
            gsdf[Display.DisplayIndex].LmaxMeas = null;
            gsdf[Display.DisplayIndex].LminMeas = null;
            gsdf[Display.DisplayIndex].LDashMaxMeas = null;
            gsdf[Display.DisplayIndex].LDashMinMeas = null;
            gsdf[Display.DisplayIndex].LumRatioMeasured = null;
            gsdf[Display.DisplayIndex].GSDFMaxErrorMeasuredCheck = null;
            UpdateCalDataGrid();
            gsdf[Display.DisplayIndex].Check.ClearArrays();
            dataGridViewMeasureVals.Rows.Clear();
        }

        /// <summary>
        /// Removes the points from every series except one named "Blank"; the series, their styles
        /// and the axis limits stay as they are.
        /// </summary>
        private void ClearChart(ref Chart chart)
        {
            foreach (var series in chart.Series)
            {
                if (!series.Name.Equals("Blank"))
                    series.Points.Clear();

            }
        }


        private void buttonExitDisplayCal_Click(object sender, EventArgs e)
        {


            Close();
        }

        /// <summary>
        /// Clears the charts and closes the screen-number forms before switching Display, then
        /// marks the new screen, saves its DisplayID and loads its target values.
        /// </summary>
        private void ComboBoxDisplaySelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            MyConfig ConfigSettings = new MyConfig(ConfigNames.BrasaTo);
            ClearChart(ref ChartLuminance);
            ClearChart(ref chartContrastResponse);
            ClearChart(ref chartJNDEr);
            ClearChart(ref chartColour);
            displaysInfo.CloseScreenNumberForms();
            Display = displaysInfo.Display[ComboBoxDisplaySelector.SelectedIndex];
            displaysInfo.IdentifyScreens((int)Display.DisplayIndex, "");
            ConfigSettings.AddUpdateAppSettings(ConfigConstants.comboBoxWhichMonitor.Key, displaysInfo.Display[Display.DisplayIndex].DisplayID);
            UpdateTargetCalFactors(displaysInfo.Display[Display.DisplayIndex].DisplayID);
        }

        /// <summary>
        /// Loads the saved Lamb, Lmin and Lmax text into the boxes, then parses it. If the text
        /// does not parse, Lamb falls back to the DisplayVar.Lamb default value, while Lmin falls
        /// back to the DisplayVar.Lmin default value and Lmax becomes null.
        /// </summary>
        private void UpdateTargetCalFactors(string DeviceID)
        {
            DisplaysConfig displaySettings = new DisplaysConfig(ConfigNames.BrasaTo);
            textBoxLamb.Text = displaySettings.LoadDisplaySetting(DeviceID, DisplayVar.Lamb);
            textBoxLmin.Text = displaySettings.LoadDisplaySetting(DeviceID, DisplayVar.Lmin);
            textBoxLmax.Text = displaySettings.LoadDisplaySetting(DeviceID, DisplayVar.Lmax);
            double Val;
            if (double.TryParse(textBoxLamb.Text, out Val))
                gsdf[Display.DisplayIndex].LambSet = Val;
            else
                gsdf[Display.DisplayIndex].LambSet = double.Parse(DisplayVar.Lamb.Value);

            if (double.TryParse(textBoxLmin.Text, out Val))
                gsdf[Display.DisplayIndex].LminSet = Val;
            else
                gsdf[Display.DisplayIndex].LminSet = double.Parse(DisplayVar.Lmin.Value);

            if (double.TryParse(textBoxLmax.Text, out Val))
                gsdf[Display.DisplayIndex].LmaxSet = Val;
            else
                gsdf[Display.DisplayIndex].LmaxSet = null;

            UpdateCalDataGrid();

        }

        /// <summary>
        /// Applies a linear gamma ramp to the current display and warns if the call reports
        /// failure.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (!gsdf[Display.DisplayIndex].SetDeviceLinearGammaRamp())
            {
                MessageBox.Show("Failed to Apply Gamma Correction", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Saves the chosen title, then picks the luminance standard whose Title matches it;
        /// Array.Find yields the default if no title matches.
        /// </summary>
        private void comboBoxWhichStandard_SelectedIndexChanged(object sender, EventArgs e)
        {
            MyConfig ConfigSettings = new MyConfig(ConfigNames.BrasaTo);
            ConfigSettings.AddUpdateAppSettings(ConfigConstants.comboBoxWhichStandard.Key, comboBoxWhichStandard.SelectedItem.ToString());
            common.luminanceStandard = Array.Find(LumStandards, p => p.Title == (string)comboBoxWhichStandard.SelectedItem);
            UpdateReferenceStandardDisplay(ReturnListofStandardDisplay(common.luminanceStandard));
        }

        /// <summary>
        /// After refilling the rows, the grid height is set to the header height plus every row's
        /// height, so the grid grows or shrinks to fit its contents.
        /// </summary>
        private void UpdateReferenceStandardDisplay(List<ValuePairs> LumStnd)
        {
            dataGridViewStandardsValues.Rows.Clear();
            int gridHeight = dataGridViewStandardsValues.ColumnHeadersHeight;
            foreach (var item in LumStnd)
            {
                dataGridViewStandardsValues.Rows.Add(item.LabelName, item.LabelVal);
            }

            foreach (DataGridViewRow row in dataGridViewStandardsValues.Rows)
            {
                gridHeight += row.Height;
            }
            dataGridViewStandardsValues.Height = gridHeight;
        }

        private void dataGridViewMeasureVals_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            dataGridViewMeasureVals.SelectAll();
        }

        /// <summary>
        /// Returns "" for empty or non-numeric text. A value inside the inclusive range is returned
        /// reformatted, so "0350" becomes "350". A value outside the range raises a warning and
        /// returns defaultReturn. With min 100 and max 10000, "50" returns the default.
        /// </summary>
        private string testIfNumberAndInRange(string TextVal, double min, double max, string defaultReturn)
        {
            if (TextVal == "")
                return "";

            if (!double.TryParse(TextVal, out double Val))
            {
                return "";
            }
            else
            {
                if (double.TryParse(TextVal, out Val) && Val >= min && Val <= max)
                {
                    return "" + Val.ToString();
                }
                else
                {
                    if (TextVal != "")
                        MessageBox.Show("Number must between " + min.ToString() + " and " + max.ToString(), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    return defaultReturn;
                }

            }
        }

        private void checkBoxAutoMeasureAndCheck_CheckedChanged(object sender, EventArgs e)
        {
            MyConfig ConfigSettings = new MyConfig(ConfigNames.BrasaTo);
            ConfigSettings.AddUpdateAppSettings(ConfigConstants.checkBoxAutoMeasureAndCheck.Key, checkBoxAutoMeasureAndCheck.Checked.ToString());
        }

        /// <summary>
        /// Lmax must be between 100 and 10000. Out of range it gets a null default, so LmaxSet ends
        /// up null. The value is saved under the current display's ID, or for all displays when the
        /// shared check box is ticked.
        /// </summary>
        private void textBoxLmax_Validating(object sender, CancelEventArgs e)
        {
            textBoxLmax.Text = testIfNumberAndInRange(textBoxLmax.Text, 100.0, 10000.0, null);
            DisplaysConfig ConfigSettings = new DisplaysConfig(ConfigNames.BrasaTo);
            ConfigSettings.DisplaySettingUpdate(Display.DisplayID,
                                                "Lmax",
                                                textBoxLmax.Text,
                                                checkBoxSetSameCalFacgtorsForAll.Checked);

            double Val;
            if (double.TryParse(textBoxLmax.Text, out Val))
                gsdf[Display.DisplayIndex].LmaxSet = Val;
            else
                gsdf[Display.DisplayIndex].LmaxSet = null;

            UpdateCalDataGrid();
        }

        /// <summary>
        /// The parameterless overload holds the work, so it can run without event arguments.
        /// </summary>
        private void textBoxLamb_Validating(object sender, CancelEventArgs e)
        {
            textBoxLamb_Validating();
        }
        private void textBoxLamb_Validating()
        {
            DisplaysConfig ConfigSettings = new DisplaysConfig(ConfigNames.BrasaTo);
            // Lamb is limited to 0 to 20; out-of-range text becomes "0", and empty or non-numeric
            // text becomes "", which then falls back to the DisplayVar.Lamb default.
            textBoxLamb.Text = testIfNumberAndInRange(textBoxLamb.Text, 0.0, 20, "0");

            // The config entry is chosen by the cal-factors combo box, matching its index to
            // DisplayIndex, while the in-memory value below goes to gsdf[Display.DisplayIndex].
            string SelectedDeviceID = Array.Find(displaysInfo.Display, d => d.DisplayIndex == (uint)comboBoxSelectDisplayCalFactors.SelectedIndex).DisplayID;
            ConfigSettings.DisplaySettingUpdate(SelectedDeviceID,
                                                "Lamb",
                                                textBoxLamb.Text,
                                                checkBoxSetSameCalFacgtorsForAll.Checked);
            double Val;
            if (double.TryParse(textBoxLamb.Text, out Val))
                gsdf[Display.DisplayIndex].LambSet = Val;
            else
                gsdf[Display.DisplayIndex].LambSet = double.Parse(DisplayVar.Lamb.Value);

            UpdateCalDataGrid();
        }

        /// <summary>
        /// Runs on Validated rather than Validating. Lmin is limited to 0 to 20. Out-of-range input
        /// becomes "0", while empty or non-numeric input leaves LminSet null rather than falling
        /// back to a default.
        /// </summary>
        private void textBoxLmin_Validated(object sender, EventArgs e)
        {
            DisplaysConfig ConfigSettings = new DisplaysConfig(ConfigNames.BrasaTo);
            textBoxLmin.Text = testIfNumberAndInRange(textBoxLmin.Text, 0.0, 20, "0");
            string SelectedDeviceID = Array.Find(displaysInfo.Display, d => d.DisplayIndex == (uint)comboBoxSelectDisplayCalFactors.SelectedIndex).DisplayID;
            ConfigSettings.DisplaySettingUpdate(SelectedDeviceID,
                                                "Lmin",
                                                textBoxLmin.Text,
                                                 checkBoxSetSameCalFacgtorsForAll.Checked);

            double Val;
            if (double.TryParse(textBoxLmin.Text, out Val))
                gsdf[Display.DisplayIndex].LminSet = Val;
            else
                gsdf[Display.DisplayIndex].LminSet = null;

            UpdateCalDataGrid();
        }

        /// <summary>
        /// The photometer calibration is the technology the box shows, whether the load, a refill
        /// or the user selected it; each measurement then sets the photometer to it.
        /// </summary>
        private void comboBoxDisplayTechnology_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The guard skips the -1 index a cleared combo box reports. The box's item order must
            // match PhotomCalList, because the same index is used in both.
            if (comboBoxDisplayTechnology.SelectedIndex >= 0)
                i1d3sensor.CurrentPhotometerCal = i1d3sensor.PhotomCalList[comboBoxDisplayTechnology.SelectedIndex].calEntry;
        }

        private void comboBoxDisplayTechnology_Validating(object sender, CancelEventArgs e)
        {
            DisplaysConfig ConfigSettings = new DisplaysConfig(ConfigNames.BrasaTo);

            ComboBox cb = (ComboBox)sender;
            string text = (string)cb.SelectedItem;
            string SelectedDeviceID = Array.Find(displaysInfo.Display, d => d.DisplayIndex == (uint)comboBoxSelectDisplayCalFactors.SelectedIndex).DisplayID;

            // Finds the calibration entry whose EDRtype equals the selected text, and sends it to
            // the open photometer before saving the choice.
            i1d3sensor.CurrentPhotometerCal = i1d3sensor.PhotomCalList.Find(item => item.EDRtype == text).calEntry;
            i1d3sensor.i1d3PSetCalibration(i1d3sensor.i1d3Handle, i1d3sensor.CurrentPhotometerCal);

            ConfigSettings.DisplaySettingUpdate(SelectedDeviceID, "PhotometerCalType", text, checkBoxSetSameCalFacgtorsForAll.Checked);

            // The status text shows the calibration read back from the device, not the text that
            // was selected.
            toolStripStatusLabelLostGreySteps.Text = "Photometer Cal type: " + i1d3sensor.GetPhotometerCurrentCal(i1d3sensor.i1d3Handle);
        }


        /// <summary>
        /// The X axis is widened outward to multiples of 50 around the JND range: JNDmin 73 and
        /// JNDmax 612 give 50 to 650.
        /// </summary>
        public void ChartContResp(GSDF gsdf, ref Chart ChartCR)
        {
            // horizontal axis
            ChartCR.ChartAreas["ChartArea1"].AxisX.Maximum = 50 * (int)Math.Ceiling(gsdf.JNDmax / (50.0));
            ChartCR.ChartAreas["ChartArea1"].AxisX.Minimum = 50 * (int)Math.Floor(gsdf.JNDmin / (50.0));

            // When both Cal and Check are complete, the Check block runs second and its Y limits
            // replace Cal's.
            if (gsdf.CalCompleted)
            {
                // vertical axis
                ChartCR.ChartAreas["ChartArea1"].AxisY.Minimum = 0.1 * Math.Pow(10, Math.Truncate(Math.Log10(gsdf.Cal.dL_LExpected[gsdf.Cal.NumPoints - 1])));
                // The Y minimum is a tenth of the power of ten reached by truncating the log of
                // the last expected value; the maximum uses the second expected value. For 0.0085
                // and 0.35: log10 gives -2.07 and -0.46, which truncate to -2 and 0, so the limits
                // are 0.001 and 1.
                ChartCR.ChartAreas["ChartArea1"].AxisY.Maximum = Math.Pow(10, Math.Truncate(Math.Log10(gsdf.Cal.dL_LExpected[1])));

                for (int i = 1; i < gsdf.Cal.NumPoints; i++)
                {
                    // Index 0 is skipped, and only positive measured points are plotted.
                    if (gsdf.Cal.dL_LMeasured[i] > 0)
                        ChartCR.Series["dL_LCal"].Points.AddXY(gsdf.Cal.dL_LJND[i], gsdf.Cal.dL_LMeasured[i]);
                }
            }

            if (gsdf.CheckCompleted)
            {
                // vertical axis
                ChartCR.ChartAreas["ChartArea1"].AxisY.Minimum = 0.1 * Math.Pow(10, Math.Truncate(Math.Log10(gsdf.Check.dL_LExpected[gsdf.Check.NumPoints - 1])));
                ChartCR.ChartAreas["ChartArea1"].AxisY.Maximum = Math.Pow(10, Math.Truncate(Math.Log10(gsdf.Check.dL_LExpected[1])));

                for (int i = 1; i < gsdf.Check.NumPoints; i++)
                {
                    if (gsdf.Check.dL_LMeasured[i] > 0)
                        ChartCR.Series["dL_LCheck"].Points.AddXY(gsdf.Check.dL_LJND[i], gsdf.Check.dL_LMeasured[i]);

                    // second dashed series
                    ChartCR.Series["dl_L_Ideal"].Points.AddXY(gsdf.Check.dL_LJND[i], gsdf.Check.dL_LExpected[i]);
                    ChartCR.Series["Plus10Pcnt"].Points.AddXY(gsdf.Check.dL_LJND[i], gsdf.Check.dL_LExpected[i] * 1.1);
                    ChartCR.Series["Minus10Pcnt"].Points.AddXY(gsdf.Check.dL_LJND[i], gsdf.Check.dL_LExpected[i] * 0.9);
                    ChartCR.Series["Plus20Pcnt"].Points.AddXY(gsdf.Check.dL_LJND[i], gsdf.Check.dL_LExpected[i] * 1.2);
                    ChartCR.Series["Minus20Pcnt"].Points.AddXY(gsdf.Check.dL_LJND[i], gsdf.Check.dL_LExpected[i] * 0.8);
                }
            }
        }

        public void ChartJNDError(GSDF gsdf, ref Chart ChartJNDErr)
        {
            // Draws on the form's chartJNDEr field. The Y maximum is one above the ceiling of the
            // largest error, so a largest error of 2.3 gives 4; the X axis is fixed at 0 to 255.
            chartJNDEr.ChartAreas["ChartArea1"].AxisY.Minimum = 0;
            chartJNDEr.ChartAreas["ChartArea1"].AxisY.Maximum = Math.Ceiling(gsdf.Check.JND_Error.Max()) + 1;
            chartJNDEr.ChartAreas["ChartArea1"].AxisX.Minimum = 0;
            chartJNDEr.ChartAreas["ChartArea1"].AxisX.Maximum = 255;

            if (gsdf.CheckCompleted)
            {
                for (int i = 1; i < gsdf.Check.NumPoints; i++)
                {
                    chartJNDEr.Series["SeriesJNDError"].Points.AddXY(gsdf.Check.DDL[i], gsdf.Check.JND_Error[i]);
                }
            }
        }

        public void ChartColorTracking(GSDF gsdf, ref Chart ChartColour)
        {
            // The crosshair extends 0.03 each way from this fixed point, inside fixed axes from
            // 0.15 to 0.25 and 0.42 to 0.52.
            double x_ = 0.19783;  // 2.4 gamma DCI white point
            double y_ = 0.46833;

            ChartColour.ChartAreas["ChartAreaColour"].AxisY.Minimum = 0.42;
            ChartColour.ChartAreas["ChartAreaColour"].AxisY.Maximum = 0.52;
            ChartColour.ChartAreas["ChartAreaColour"].AxisX.Minimum = 0.15;
            ChartColour.ChartAreas["ChartAreaColour"].AxisX.Maximum = 0.25;

            ChartColour.Series["SeriesXCrossHair"].Color = System.Drawing.Color.DarkGray;
            ChartColour.Series["SeriesXCrossHair"].Points.AddXY(x_ - 0.03, y_);
            ChartColour.Series["SeriesXCrossHair"].Points.AddXY(x_ + 0.03, y_);
            ChartColour.Series["SeriesYCrossHair"].Color = Color.DarkGray;
            ChartColour.Series["SeriesYCrossHair"].Points.AddXY(x_, y_ - 0.03);
            ChartColour.Series["SeriesYCrossHair"].Points.AddXY(x_, y_ + 0.03);

            // this is for the DCI aim white point circles (not a valid calc but ....)
            double X;
            double Y;
            // Sixty points with angle 2πi/59 make point 59 land on point 0, which closes the
            // circle; the two rings have radius 0.01 and 0.02.
            for (int i = 0; i < 60; i++)
            {
                X = x_ + 0.01 * Math.Cos(2.0 * Math.PI * i / 59.0);
                Y = y_ + 0.01 * Math.Sin(2.0 * Math.PI * i / 59.0);
                ChartColour.Series["Series01Limit"].Points.AddXY(X, Y);
            }
            for (int i = 0; i < 60; i++)
            {
                X = x_ + 0.02 * Math.Cos(2.0 * Math.PI * i / 59.0);
                Y = y_ + 0.02 * Math.Sin(2.0 * Math.PI * i / 59.0);
                ChartColour.Series["Series02Target"].Points.AddXY(X, Y);
            }

            // Check results are drawn as a solid dark green line and Cal results as a dashed dark
            // blue one, both starting from index 1.
            if (gsdf.CheckCompleted)
            {
                ChartColour.Series["SeriesCIEuv"].Color = Color.DarkGreen;
                ChartColour.Series["SeriesCIEuv"].BorderWidth = 1;
                ChartColour.Series["SeriesCIEuv"].BorderDashStyle = ChartDashStyle.Solid;

                for (int i = 1; i < gsdf.Check.uvDash.Length; i++)
                {
                    ChartColour.Series["SeriesCIEuv"].Points.AddXY(gsdf.Check.uvDash[i].u_, gsdf.Check.uvDash[i].v_);
                }
            }

            if (gsdf.CalCompleted)
            {
                ChartColour.Series["SeriesCIEuvUncal"].Color = Color.DarkBlue;
                ChartColour.Series["SeriesCIEuvUncal"].BorderWidth = 1;
                ChartColour.Series["SeriesCIEuvUncal"].BorderDashStyle = ChartDashStyle.Dash;
                for (int i = 1; i < gsdf.Cal.uvDash.Length; i++)
                {
                    ChartColour.Series["SeriesCIEuvUncal"].Points.AddXY(gsdf.Cal.uvDash[i].u_, gsdf.Cal.uvDash[i].v_);
                }
            }

        }
        public void ChartGSDF(GSDF GSDFCalc, ref Chart ChartLum)
        {

            // Clears all four charts through the form's fields, so this must run before the other
            // chart methods in a redraw, or it would erase their points.
            ClearChart(ref ChartLuminance);
            ClearChart(ref chartContrastResponse);
            ClearChart(ref chartJNDEr);
            ClearChart(ref chartColour);

            // vertical axis    
            double Ymin = 0.1 * Math.Pow(10.0, Math.Truncate(Math.Log10(GSDFCalc.GSDFLum[0])));
            double Ymax = 10.0 * Math.Pow(10.0, Math.Truncate(Math.Log10(GSDFCalc.GSDFLum[GSDFCalc.GammaArrayLen - 1])));
            ChartLum.ChartAreas["ChartArea1"].AxisY.Minimum = Ymin;
            ChartLum.ChartAreas["ChartArea1"].AxisY.Maximum = Ymax;

            ChartLum.ChartAreas["ChartArea1"].AxisY.Minimum = Ymin;
            ChartLum.ChartAreas["ChartArea1"].AxisY.Maximum = Ymax;


            double X = 0;
            // Spreads the GSDF curve over the gamma correction range; for example, 256 pairs over
            // 1024 entries gives X = 0.25 per step.
            double step = (double)GSDFCalc.GammaCorrectionPairs / GSDFCalc.GammaArrayLen;
            for (int i = 0; i < GSDFCalc.GammaArrayLen; i++)
            {
                X = i * step;
                ChartLum.Series["GSDF"].Points.AddXY(X, GSDFCalc.GSDFLum[i]);
            }

            if (GSDFCalc.CheckCompleted)
            {
                // Unlike the other charts, these loops plot from index 0.
                for (int i = 0; i < GSDFCalc.Check.NumPoints; i++)
                    ChartLum.Series["Measured CheckLuminance"].Points.AddXY(GSDFCalc.Check.DDL[i], GSDFCalc.Check.Luminance[i]);
            }
            if (GSDFCalc.CalCompleted)
            {
                for (int i = 0; i < GSDFCalc.Cal.NumPoints; i++)
                    ChartLum.Series["Measured Luminance"].Points.AddXY(GSDFCalc.Cal.DDL[i], GSDFCalc.Cal.Luminance[i]);
            }
        }

        private void checkBoxSetSameCalFacgtorsForAll_CheckedChanged(object sender, EventArgs e)
        {
            MyConfig ConfigSettings = new MyConfig(ConfigNames.BrasaTo);
            ConfigSettings.AddUpdateAppSettings(ConfigConstants.checkBoxSetSameCalFacgtorsForAll.Key, checkBoxSetSameCalFacgtorsForAll.Checked.ToString());

            DisplaysConfig displaySettings = new DisplaysConfig(ConfigNames.BrasaTo);

            // When ticked, the per-display selector is hidden, and the type, Lamb, Lmin and Lmax
            // are saved with an empty device ID and the shared flag. The in-memory targets are
            // then reparsed with the same fallbacks as UpdateTargetCalFactors.
            if (checkBoxSetSameCalFacgtorsForAll.Checked)
            {
                comboBoxSelectDisplayCalFactors.Hide();
                labelDisplayCalFactComboBox.Hide();
                comboBoxSelectDisplayCalFactors.Enabled = false;
                displaySettings.DisplaySettingUpdate("",
                                                    "PhotometerCalType",
                                                    (string)comboBoxDisplayTechnology.SelectedItem,
                                                    checkBoxSetSameCalFacgtorsForAll.Checked);
                displaySettings.DisplaySettingUpdate("",
                                                    "Lamb",
                                                    textBoxLamb.Text,
                                                    checkBoxSetSameCalFacgtorsForAll.Checked);

                displaySettings.DisplaySettingUpdate("",
                                                    "Lmin",
                                                    textBoxLmin.Text,
                                                    checkBoxSetSameCalFacgtorsForAll.Checked);
                displaySettings.DisplaySettingUpdate("",
                                                    "Lmax",
                                                    textBoxLmax.Text,
                                                    checkBoxSetSameCalFacgtorsForAll.Checked);
                double Val;
                if (double.TryParse(textBoxLamb.Text, out Val))
                    gsdf[Display.DisplayIndex].LambSet = Val;
                else
                    gsdf[Display.DisplayIndex].LambSet = double.Parse(DisplayVar.Lamb.Value);

                if (double.TryParse(textBoxLmin.Text, out Val))
                    gsdf[Display.DisplayIndex].LminSet = Val;
                else
                    gsdf[Display.DisplayIndex].LminSet = null;

                if (double.TryParse(textBoxLmax.Text, out Val))
                    gsdf[Display.DisplayIndex].LmaxSet = Val;
                else
                    gsdf[Display.DisplayIndex].LmaxSet = null;

                UpdateCalDataGrid();

            }
            else
            {
                // When unticked, the selector is shown again, but nothing is written back to the
                // config.
                comboBoxSelectDisplayCalFactors.Show();
                labelDisplayCalFactComboBox.Show();
                comboBoxSelectDisplayCalFactors.Enabled = true;
            }



        }

        /// <summary>
        /// Rebuilds the grid from GetPassFailData with five columns per row. It resizes the grid to
        /// fit all the rows and shows 8-bit or 10-bit optimisation in the status bar, depending on
        /// OptimisedFor8Bit.
        /// </summary>
        public void UpdateCalDataGrid()
        {
            PassFailData[] PassFail = gsdf[Display.DisplayIndex].GetPassFailData();

            dataGridMeasuredTargetVals.Rows.Clear();


            foreach (PassFailData rowData in PassFail)
            {
                dataGridMeasuredTargetVals.Rows.Add(rowData.Quantity,
                    rowData.SetVal,
                    rowData.MeasuredVal,
                    rowData.PassCriteria,
                    rowData.PassFail);

            }

            int gridHeight = dataGridMeasuredTargetVals.ColumnHeadersHeight;
            foreach (DataGridViewRow row in dataGridMeasuredTargetVals.Rows)
            {
                gridHeight += row.Height;
            }

            dataGridMeasuredTargetVals.Height = gridHeight;
            if (gsdf[Display.DisplayIndex].OptimisedFor8Bit)
                toolStripStatusLabelBitDepth.Text = "Optimised for 8 bit graphics";
            else
                toolStripStatusLabelBitDepth.Text = "Optimised for 10 bit graphics";
        }
    }

}
