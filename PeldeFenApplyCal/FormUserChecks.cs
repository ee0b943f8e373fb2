using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrasaToCommon;
using ConfigFileUtils;

namespace PeldeFenApplyCal
{
    /// <summary>
    /// "User Checks": the visual checks of usercheckData, answered by the user with the help of the
    /// TG18-LN and view angle test images, and posted with LicDataServices.UserCheckPost.
    /// </summary>
    public partial class FormUserChecks : Form
    {
        public FormUserChecks()
        {
            InitializeComponent();
        }

        private void FormUserChecks_Load(object sender, EventArgs e)
        {
            // The monitors in the order of GlobalCalStatus, so SelectedIndex picks the display there.
            foreach (CalStatus cs in GlobalCalStatus.DisplayCalStatus)
                comboBoxMonitor.Items.Add((cs.Display.DisplayIndex + 1) + ": " + cs.Display.DisplayFriendlyName);

            // The view angle image names the letter it draws; the user picks the letter that is just visible.
            string[] Letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".Select(c => c.ToString()).ToArray();
            comboBoxBlackLetters.Items.AddRange(Letters);
            comboBoxGreyLetters.Items.AddRange(Letters);
            comboBoxWhiteLetters.Items.AddRange(Letters);
        }

        private void buttonTG18LN_Click(object sender, EventArgs e)
        {
            new CommonTestImages().DisplayBlackWhitePatch(CommonTestImages.Colours.TG18LN);
        }

        private void buttonViewAngle_Click(object sender, EventArgs e)
        {
            new CommonTestImages().DisplayBlackWhitePatch(CommonTestImages.Colours.ViewAngle);
        }

        private async void buttonSend_Click(object sender, EventArgs e)
        {
            try
            {
                // Each check's Tag names it; nothing is sent while one is unanswered.
                foreach (ComboBox Check in new[] { comboBoxMonitor, comboBoxRoomLighting, comboBoxReflections, comboBoxBlackLetters, comboBoxGreyLetters, comboBoxWhiteLetters })
                {
                    if (Check.SelectedIndex < 0)
                    {
                        MessageBox.Show("Please answer the check: " + Check.Tag, "PeldeFen User Checks", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                new MyConfig(Globals.ConfigNames.Normal).LoadAppSetting();
                usercheckData CheckData = new usercheckData
                {
                    activation_code = ConfigAppSettings.LicenceKey,
                    common_computer_name = ConfigAppSettings.ComputerCommonName,
                    location = ConfigAppSettings.ComputerLocation,
                    monitor_id = GlobalCalStatus.DisplayCalStatus[comboBoxMonitor.SelectedIndex].Display.DisplayID,
                    check_date = DateTime.Now.ToString(),
                    room_lighting = comboBoxRoomLighting.Text,
                    reflections = comboBoxReflections.Text,
                    black_letters = comboBoxBlackLetters.Text,
                    grey_letters = comboBoxGreyLetters.Text,
                    white_letters = comboBoxWhiteLetters.Text
                };

                buttonSend.Enabled = false;
                scanresultResponse Result = await new LicDataServices().UserCheckPost(CheckData);
                buttonSend.Enabled = true;

                // A failed post has already been shown by UserCheckPost and leaves success unset.
                if (Result.success == "true")
                    MessageBox.Show("User checks sent.", "PeldeFen User Checks", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else if (Result.success != null)
                    MessageBox.Show("User checks not accepted. " + Result.error.message, "PeldeFen User Checks", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception er)
            {
                buttonSend.Enabled = true;
                File.AppendAllText(Common.GetLogFilePath(), "Exception. FormUserChecks::buttonSend_Click: " + er.Message + Environment.NewLine);
                MessageBox.Show("Error sending user checks. Message: " + er.Message, "PeldeFen Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
