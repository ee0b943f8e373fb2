using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BrasaToCommon
{
    /// <summary>
    /// Activates the licence, from an activation code or from the user's account (user name and
    /// password), and shows the outcome. Empty fields are refused before anything is sent.
    /// </summary>
    public partial class FormActivateLicence : Form
    {
        public FormActivateLicence()
        {
            InitializeComponent();
        }

        private async void buttonActivate_Click(object sender, EventArgs e)
        {
            if (textBoxActivationCode.Text.Trim() == "")
            {
                MessageBox.Show("Enter the activation code.", "PeldeFen - Activate Licence", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            await Activate(textBoxActivationCode.Text.Trim());
        }

        private async void buttonGetLicence_Click(object sender, EventArgs e)
        {
            if (textBoxUserName.Text.Trim() == "" || textBoxPassword.Text == "")
            {
                MessageBox.Show("Enter the user name and password of your account.", "PeldeFen - Activate Licence", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                // The account gives the next free licence's activation code, which is then activated here.
                LicenceMessageData NewLic = await new LicDataServices().GetNextLicence(textBoxUserName.Text.Trim(), textBoxPassword.Text);
                if (NewLic.success == "true")
                    await Activate(NewLic.data.activation_code);
                else
                    ShowRefused(NewLic);
            }
            catch (Exception er)
            {
                File.AppendAllText(ConfigFileUtils.Common.GetLogFilePath(), "Exception. FormActivateLicence::buttonGetLicence_Click: " + er.Message + Environment.NewLine);
                MessageBox.Show("Error getting licence. Message: " + er.Message, "PeldeFen Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // The licence counts as activated only when the check of the stored key passes afterwards.
        private async Task Activate(string ActivationCode)
        {
            LicenceMessageData Result = await new LicenceCheck().Activatelic(ActivationCode);
            if (LicenceCheck.CheckLicAndSubscription().ValidLicKey)
                MessageBox.Show("Licence activated.", "PeldeFen - Activate Licence", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                ShowRefused(Result);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ShowRefused(LicenceMessageData Result)
        {
            MessageBox.Show("Licence not activated. " + Result.error.message, "PeldeFen - Activate Licence", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
