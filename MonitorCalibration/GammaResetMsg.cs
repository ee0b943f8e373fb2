/*
 * Asks whether to keep changed gamma settings, storing Yes or No in the public dialogResult field
 * and closing; callers read that field rather than Form.DialogResult.
 */
using System;
using System.Windows.Forms;

namespace MonitorCalibration
{
    public partial class GammaResetMsg : Form
    {
        public GammaResetMsg()
        {
            InitializeComponent();
            // The 10-second countdown starts at construction, not when the form is shown.
            GammaResetTimer.Start();
        }
        public DialogResult dialogResult = DialogResult.None;

        private void GammaChangeYesbutton_Click(object sender, EventArgs e)
        {
            dialogResult = DialogResult.Yes;
            Close();
        }

        private void GammaChangeNobutton_Click(object sender, EventArgs e)
        {
            dialogResult = DialogResult.No;
            Close();
        }

        /// <summary>
        /// Timeout is treated exactly like pressing No.
        /// </summary>
        private void GammaResetTimer_Tick(object sender, EventArgs e)
        {
            dialogResult = DialogResult.No;
            Close();
        }
    }
}
