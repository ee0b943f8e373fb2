using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using BrasaToCommon;
using ConfigFileUtils;
using MonitorCalibration.Properties;

namespace MonitorCalibration
{
    public partial class DisplayCallibration : Form
    {
        /// <summary>
        /// Shows where to hold the photometer for the measurement the button under the pointer
        /// starts; the runs call it too, so the instructions stay up while they go.
        /// </summary>
        private void buttonCaliGamma_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxInstruct.Image = Resources.PhotometerOnDisplay;
            if (sender == buttonMeasureUniformity)
                textBoxInstruct.Text = "Place the photometer in circle 1, facing the screen, with the diffuser turned off the lens. A reading is taken every 5 seconds; after each reading move it to the next numbered circle. Click the pattern to pause or stop.";
            else
                textBoxInstruct.Text = "Place the photometer flat on the centre of the grey patch, facing the screen, with the diffuser turned off the lens. Measuring starts 5 seconds after the patch appears. Click the patch to pause or stop.";
        }

        private void DisplayIconInPictureBox_MouseLeave(object sender, EventArgs e)
        {
            pictureBoxInstruct.Image = null;
            textBoxInstruct.Text = "";
        }

        /// <summary>
        /// Fills dataGridHistory from the calibration history section, one row per stored check.
        /// </summary>
        public void UpdateHistoryDataGrid()
        {
            dataGridHistory.Rows.Clear();
            DisplaysHistSection HistSection = new DisplayHistConfig(Globals.ConfigNames.Calibration).GetDisplayHistorySection();
            // The section is added on the first load, after the first call to this method.
            if (HistSection == null) return;
            foreach (DisplayHistConfigElement Hist in HistSection.DisplaysHist)
                dataGridHistory.Rows.Add(Hist.CalibrationDate, Hist.DisplayNumber, Hist.LambSet, Hist.LminMeasured, Hist.LmaxMeasured, Hist.DICOMConformErrorPcnt);
        }

        public void SerializeBinaryObject<T>(T Obj, string FilePath)
        {
            try
            {
                using (FileStream fs = new FileStream(FilePath, FileMode.Create))
                    new BinaryFormatter().Serialize(fs, Obj);
            }
            catch (Exception ex)
            {
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Debug Message. SerializeBinaryObject() Exception: " + ex.Message + Environment.NewLine);
                MessageBox.Show("Saving " + FilePath + " failed: " + ex.Message, "SerializeBinaryObject() Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Returns what FilePath holds, or Obj when there is no such file or it can't be read.
        /// </summary>
        public T DeSerializeBinaryObject<T>(T Obj, string FilePath)
        {
            if (!File.Exists(FilePath)) return Obj;
            try
            {
                using (FileStream fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
                    return (T)new BinaryFormatter().Deserialize(fs);
            }
            catch (Exception ex)
            {
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Debug Message. DeSerializeBinaryObject() Exception: " + ex.Message + Environment.NewLine);
                MessageBox.Show("Reading " + FilePath + " failed: " + ex.Message, "DeSerializeBinaryObject() Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return Obj;
            }
        }

        /// <summary>
        /// Starts the nine-point uniformity run on the selected display: MeasureGammaTimer's ticks
        /// take one reading per point of the pattern DisplayUniformityPattern draws.
        /// </summary>
        private void buttonMeasureUniformity_Click(object sender, EventArgs e)
        {
            CloseAllSubForms();
            buttonCaliGamma_MouseEnter(buttonMeasureUniformity, e);
            EnableControlsAfterRecord(false);
            if (!i1d3sensor.OpenPhotometer(true))
            {
                EndRecording();
                DisplayIconInPictureBox_MouseLeave(null, null);
                return;
            }
            i1d3sensor.i1d3PSetCalibration(i1d3sensor.i1d3Handle, i1d3sensor.CurrentPhotometerCal);
            UniformityPoint = 0;
            UniformityMeasurments = new double[9];
            DisplayUniformityPattern(displaysInfo.Display[Display.DisplayIndex], UniformityGreyLevel, UniformityPoint, UniformityMeasurments);
            MeasureGammaTimer.Tick -= MeasureGammaTimer_Tick;
            MeasureGammaTimer.Tick -= MeasureUniformity_Tick;
            MeasureGammaTimer.Tick += MeasureUniformity_Tick;
            // Each point gets 5000 ms for the photometer to be moved onto it.
            MeasureGammaTimer.Interval = 5000;
            MeasureGammaTimer.Start();
        }

        // 80% grey, the level of the TG18 uniformity patterns.
        private const int UniformityGreyLevel = 204;

        /// <summary>
        /// Each tick reads the point being shown and moves on to the next; after the ninth the
        /// uniformity, 200 (Lmax - Lmin) / (Lmax + Lmin) %, goes to the pass/fail grid and the
        /// uniformity history.
        /// </summary>
        private void MeasureUniformity_Tick(object sender, EventArgs e)
        {
            MeasureGammaTimer.Stop();
            long IntTime = 0;
            i1d3Photometer.i1d3Status_t status = i1d3sensor.MeasuredXYZLuminanceWithDiffusorCheck(i1d3sensor.i1d3Handle, i1d3sensor.m_LumUnits, i1d3sensor.m_MeasMode, out dXYZMeasure, out dYxyCalc, out RGBCalc, out IntTime);
            if (status != i1d3Photometer.i1d3Status_t.i1d3StatusSuccess)
            {
                MeasureGammaTimer.Tick -= MeasureUniformity_Tick;
                EndRecording();
                DisplayIconInPictureBox_MouseLeave(null, null);
                MessageBox.Show("Uniformity measurement failed: " + status.ToString() + ". Luminance measurement requires the diffusor off.", "Measurment Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            UniformityMeasurments[UniformityPoint] = dYxyCalc.Y;
            toolStripIntTime.Text = "Integration Time (ms): " + IntTime.ToString() + " Point: " + (UniformityPoint + 1).ToString() + " Lum: " + GammaMathClass.ScaledRound(dYxyCalc.Y, 4).ToString() + " cd/m2";
            // The tone tells the user to move the photometer on.
            if (checkBoxUniformBeep.Checked) new SoundToneGenerator().GenerateTone(1000, 200);
            UniformityPoint++;

            if (UniformityPoint < UniformityMeasurments.Length)
            {
                DisplayUniformityPattern(displaysInfo.Display[Display.DisplayIndex], UniformityGreyLevel, UniformityPoint, UniformityMeasurments);
                MeasureGammaTimer.Start();
                return;
            }

            double Lmax = UniformityMeasurments.Max();
            double Lmin = UniformityMeasurments.Min();
            gsdf[Display.DisplayIndex].UniformityMeasured = GammaMathClass.ScaledRound(200.0 * (Lmax - Lmin) / (Lmax + Lmin), 3);
            new DisplayHistConfig(Globals.ConfigNames.Calibration).UpdateUniformityHist(DateTime.Now.ToString(), (Display.DisplayIndex + 1).ToString(), Display.DisplayID, gsdf[Display.DisplayIndex].UniformityMeasured.ToString());
            UpdateCalDataGrid();

            UniformityPoint = 0;
            MeasureGammaTimer.Tick -= MeasureUniformity_Tick;
            ScreenPatchForm.Hide();
            EnableControlsAfterRecord(true);
            tabControlCal.SelectedTab = tabPageMeasure;
            DisplayIconInPictureBox_MouseLeave(null, null);
        }
    }
}
