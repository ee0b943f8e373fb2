/*
 * Fills a read-only status window when it loads, with one list row per entry in
 * GlobalCalStatus.DisplayCalStatus, then a licence line and the version. Any exception while
 * filling is appended to the log file and shown in an error box, which leaves the rows added
 * before the failure. OK only closes the window.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BrasaToCommon;

namespace PeldeFenApplyCal
{
    /// <summary>
    /// "Display Info": each display found at start with whether its calibration is applied, the
    /// licence or trial state and the version.
    /// </summary>
    public partial class StatusForm : Form
    {
        public StatusForm()
        {
            InitializeComponent();
        }

        private void StatusForm_Load(object sender, EventArgs e)
        {
            try
            {
                foreach (CalStatus cs in GlobalCalStatus.DisplayCalStatus)
                {
                    // DisplayIndex counts from 0 but rows are numbered from 1, so index 0 shows as
                    // "1: " plus the friendly name.
                    listViewDisplays.Items.Add(new ListViewItem(new[] { (cs.Display.DisplayIndex + 1) + ": " + cs.Display.DisplayFriendlyName, cs.calApplied ? "Applied" : "Not applied" }));
                }

                // A trial counts only while CheckLicTimeTrial returns more than zero, as in ProcessIcon.Display.
                int TrialDaysLeft = LicenceCheck.CheckLicTimeTrial();
                // A valid key wins over any trial days left. The trial check above runs anyway,
                // even when its result goes unused.
                if (LicenceCheck.CheckLicAndSubscription().ValidLicKey)
                    labelLicence.Text = "Licence: valid licence key";
                else if (TrialDaysLeft > 0)
                    labelLicence.Text = "Licence: not licenced - " + TrialDaysLeft + " days of trial remaining";
                else
                    labelLicence.Text = "Licence: not licenced - trial period ended, calibrations not applied";

                labelVersion.Text = "Version " + Globals.Version;
            }
            catch (Exception er)
            {
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Exception. StatusForm_Load: " + er.Message + Environment.NewLine);
                MessageBox.Show("Error reading display status. Message: " + er.Message, "PeldeFen Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
