/*
 * Presents the TG270 sQC image resource on a black window that stays on top, centered in the
 * client area. InitializeComponent creates the panel carrying the image and attaches the Load and
 * SizeChanged handlers. Load makes the panel a square as wide as the image, fits the client to it
 * and maximizes. SizeChanged then recenters the panel after every resize.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Imaging;

namespace BrasaToCommon
{
    /// <summary>
    /// Shows the TG270 sQC test pattern centered on a black background.
    /// </summary>
    public class FormTG270sQC : Form
    {
        private Panel panelTG270sQC;
        private IContainer components = null;

        public FormTG270sQC()
        {
            InitializeComponent();
        }

        private void FormTG270sQC_Load(object sender, EventArgs e)
        {
            // Make the panel square and as wide as its background image.
            panelTG270sQC.Size = new Size(panelTG270sQC.BackgroundImage.Size.Width, panelTG270sQC.BackgroundImage.Size.Width);

            // Size the client area only enough to hold the panel.
            this.SetClientSizeCore(panelTG270sQC.Width, panelTG270sQC.Height);

            // The size change from maximizing raises SizeChanged, which positions the panel for
            // the maximized client.
            WindowState = FormWindowState.Maximized;
        } //*** End of Method FormTG270sQC_Load.

        private void FormTG270sQC_SizeChanged(object sender, EventArgs e)
        {
            // Keep the panel centered in the client area.
            int x = (this.ClientSize.Width / 2) - (panelTG270sQC.Size.Width / 2);
            // With a 971x765 client and a 1034 panel, x = 485 - 517 = -32 and y = 382 - 517 =
            // -135; integer division drops odd halves.
            int y = (this.ClientSize.Height / 2) - (panelTG270sQC.Size.Height / 2);
            panelTG270sQC.Location = new Point(x, y);
        } //*** End of Method FormTG270sQC_SizeChanged.

        protected override void Dispose(bool disposing)
        {
            // Only an explicit dispose, with disposing set to true, releases the component
            // container; base.Dispose then runs in either case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        } //*** End of Method Dispose.

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormTG270sQC));
            this.panelTG270sQC = new Panel();
            this.SuspendLayout();
            //
            // panelTG270sQC
            //
            this.panelTG270sQC.AutoSize = true;
            this.panelTG270sQC.BackgroundImage = global::BrasaToCommon.Properties.Resources.TG270_sQC;
            this.panelTG270sQC.BackgroundImageLayout = ImageLayout.Center;
            this.panelTG270sQC.Location = new Point(-31, -329);
            this.panelTG270sQC.MaximumSize = new Size(1034, 1034);
            this.panelTG270sQC.MinimumSize = new Size(1034, 1034);
            this.panelTG270sQC.Name = "panelTG270sQC";
            this.panelTG270sQC.Size = new Size(1034, 1034);
            this.panelTG270sQC.TabIndex = 0;
            //
            // FormTG270sQC
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.Black;
            this.BackgroundImageLayout = ImageLayout.Center;
            this.ClientSize = new Size(971, 765);
            this.Controls.Add(this.panelTG270sQC);
            this.DoubleBuffered = true;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "FormTG270sQC";
            this.RightToLeft = RightToLeft.No;
            this.SizeGripStyle = SizeGripStyle.Show;
            this.Text = "DORVOMEX-TG270-sQC";
            this.TopMost = true;
            this.Load += new EventHandler(this.FormTG270sQC_Load);
            this.SizeChanged += new EventHandler(this.FormTG270sQC_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        } //*** End of Method InitializeComponent.
    } //*** Final Class FormTG270sQC.
} //*** End of Namespace BrasaToCommon.
