/*
 * Shows the TG270 pQC image resource on a black window that stays on top, keeping it centered as
 * the window changes size. InitializeComponent creates the image panel and wires the Load and
 * SizeChanged handlers. Load sizes the panel and client area to the image width, then maximizes
 * the form. Each SizeChanged places the panel again at the middle of the client area.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Imaging;

namespace BrasaToCommon
{
    /// <summary>
    /// Shows the TG270 pQC test pattern centered on a black background.
    /// </summary>
    public class FormTG270pQC : Form
    {
        private Panel panelTG270pQC;
        private IContainer components = null;

        public FormTG270pQC()
        {
            // Must run first: it creates the panel that both handlers read and attaches those
            // handlers.
            InitializeComponent();
        }

        private void FormTG270pQC_Load(object sender, EventArgs e)
        {
            // Make the panel square and as wide as its background image.
            panelTG270pQC.Size = new Size(panelTG270pQC.BackgroundImage.Size.Width, panelTG270pQC.BackgroundImage.Size.Width);

            // Size the client area only enough to hold the panel.
            this.SetClientSizeCore(panelTG270pQC.Width, panelTG270pQC.Height);

            WindowState = FormWindowState.Maximized;
        } //*** End of Method FormTG270pQC_Load.

        private void FormTG270pQC_SizeChanged(object sender, EventArgs e)
        {
            // Keep the panel centered in the client area.
            int x = (this.ClientSize.Width / 2) - (panelTG270pQC.Size.Width / 2);
            // With a 971x748 client and a 1034 panel, y = 374 - 517 = -143; a negative offset
            // centers a panel that is taller than the client.
            int y = (this.ClientSize.Height / 2) - (panelTG270pQC.Size.Height / 2);
            panelTG270pQC.Location = new Point(x, y);
        } //*** End of Method FormTG270pQC_SizeChanged.

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        } //*** End of Method Dispose.

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormTG270pQC));
            this.panelTG270pQC = new Panel();
            this.SuspendLayout();
            //
            // panelTG270pQC
            //
            this.panelTG270pQC.AutoSize = true;
            this.panelTG270pQC.BackgroundImage = global::BrasaToCommon.Properties.Resources.TG270_pQC;
            this.panelTG270pQC.BackgroundImageLayout = ImageLayout.Center;
            this.panelTG270pQC.Location = new Point(-31, -329);
            this.panelTG270pQC.MaximumSize = new Size(1034, 1034);
            this.panelTG270pQC.MinimumSize = new Size(1034, 1034);
            this.panelTG270pQC.Name = "panelTG270pQC";
            this.panelTG270pQC.Size = new Size(1034, 1034);
            this.panelTG270pQC.TabIndex = 0;
            //
            // FormTG270pQC
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.Black;
            this.BackgroundImageLayout = ImageLayout.Center;
            this.ClientSize = new Size(971, 748);
            this.Controls.Add(this.panelTG270pQC);
            this.DoubleBuffered = true;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "FormTG270pQC";
            this.RightToLeft = RightToLeft.No;
            this.SizeGripStyle = SizeGripStyle.Show;
            this.Text = "DORVOMEX-TG270-pQC";
            this.TopMost = true;
            this.Load += new EventHandler(this.FormTG270pQC_Load);
            this.SizeChanged += new EventHandler(this.FormTG270pQC_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        } //*** End of Method InitializeComponent.
    } //*** Final Class FormTG270pQC.
} //*** End of Namespace BrasaToCommon.
