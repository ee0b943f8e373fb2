/*
 * Displays a fixed resource image on a black window that stays on top, with the image kept
 * centered. InitializeComponent builds one panel that holds the image and hooks up the Load and
 * SizeChanged handlers. Load sizes the panel and client area from the image, then maximizes the
 * form. SizeChanged works out the panel position again on every resize.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Imaging;

namespace BrasaToCommon
{
    /// <summary>
    /// Shows a simple test image centered on a black background.
    /// </summary>
    public class FormSimpleTest : Form
    {
        private Panel panelSimpleTest;
        private IContainer components = null;

        public FormSimpleTest()
        {
            InitializeComponent();
        }

        private void FormSimpleTest_Load(object sender, EventArgs e)
        {
            // Make the panel square and as wide as its background image.
            panelSimpleTest.Size = new Size(panelSimpleTest.BackgroundImage.Size.Width, panelSimpleTest.BackgroundImage.Size.Width);

            // Size the client area only enough to hold the panel.
            this.SetClientSizeCore(panelSimpleTest.Width, panelSimpleTest.Height);

            // Maximizing changes the form's size, which raises SizeChanged, so the panel is
            // centered for the full screen.
            WindowState = FormWindowState.Maximized;
        } //*** End of Method FormSimpleTest_Load.

        private void FormSimpleTest_SizeChanged(object sender, EventArgs e)
        {
            // Keep the panel centered in the client area.
            int x = (this.ClientSize.Width / 2) - (panelSimpleTest.Size.Width / 2);
            // Integer halves: with a 971x714 client and a 1034 panel, x = 485 - 517 = -32 and y =
            // 357 - 517 = -160, so a larger panel extends past both edges by equal amounts.
            int y = (this.ClientSize.Height / 2) - (panelSimpleTest.Size.Height / 2);
            panelSimpleTest.Location = new Point(x, y);
        } //*** End of Method FormSimpleTest_SizeChanged.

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormSimpleTest));
            this.panelSimpleTest = new Panel();
            this.SuspendLayout();
            //
            // panelSimpleTest
            //
            this.panelSimpleTest.AutoSize = true;
            this.panelSimpleTest.BackgroundImage = global::BrasaToCommon.Properties.Resources.ASimpleTestWhite1;
            this.panelSimpleTest.BackgroundImageLayout = ImageLayout.Center;
            this.panelSimpleTest.Location = new Point(-31, -329);
            this.panelSimpleTest.MaximumSize = new Size(1034, 1034);
            this.panelSimpleTest.MinimumSize = new Size(1034, 1034);
            this.panelSimpleTest.Name = "panelSimpleTest";
            this.panelSimpleTest.Size = new Size(1034, 1034);
            this.panelSimpleTest.TabIndex = 0;
            //
            // FormSimpleTest
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.Black;
            this.BackgroundImageLayout = ImageLayout.Center;
            this.ClientSize = new Size(971, 714);
            this.Controls.Add(this.panelSimpleTest);
            this.DoubleBuffered = true;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "FormSimpleTest";
            this.SizeGripStyle = SizeGripStyle.Show;
            this.Text = "A Very Simple Test";
            this.TopMost = true;
            this.Load += new EventHandler(this.FormSimpleTest_Load);
            this.SizeChanged += new EventHandler(this.FormSimpleTest_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        } //*** End of Method InitializeComponent.
    } //*** Final Class FormSimpleTest.
} //*** End of Namespace BrasaToCommon.
