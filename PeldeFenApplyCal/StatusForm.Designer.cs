namespace PeldeFenApplyCal
{
    partial class StatusForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listViewDisplays = new System.Windows.Forms.ListView();
            this.columnHeaderDisplay = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCalibration = new System.Windows.Forms.ColumnHeader();
            this.labelLicence = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // listViewDisplays
            //
            this.listViewDisplays.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeaderDisplay, this.columnHeaderCalibration });
            this.listViewDisplays.FullRowSelect = true;
            this.listViewDisplays.Location = new System.Drawing.Point(12, 12);
            this.listViewDisplays.Name = "listViewDisplays";
            this.listViewDisplays.Size = new System.Drawing.Size(460, 120);
            this.listViewDisplays.TabIndex = 0;
            this.listViewDisplays.View = System.Windows.Forms.View.Details;
            //
            // columnHeaderDisplay
            //
            this.columnHeaderDisplay.Text = "Display";
            this.columnHeaderDisplay.Width = 340;
            //
            // columnHeaderCalibration
            //
            this.columnHeaderCalibration.Text = "Calibration";
            this.columnHeaderCalibration.Width = 100;
            //
            // labelLicence
            //
            this.labelLicence.AutoSize = true;
            this.labelLicence.Location = new System.Drawing.Point(12, 145);
            this.labelLicence.Name = "labelLicence";
            this.labelLicence.TabIndex = 1;
            //
            // labelVersion
            //
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new System.Drawing.Point(12, 170);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.TabIndex = 2;
            //
            // buttonOK
            //
            this.buttonOK.Location = new System.Drawing.Point(397, 195);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            //
            // StatusForm
            //
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 230);
            this.Controls.Add(this.listViewDisplays);
            this.Controls.Add(this.labelLicence);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::PeldeFenApplyCal.Properties.Resources.favicon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StatusForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PeldeFen - Display Info";
            this.Load += new System.EventHandler(this.StatusForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListView listViewDisplays;
        private System.Windows.Forms.ColumnHeader columnHeaderDisplay;
        private System.Windows.Forms.ColumnHeader columnHeaderCalibration;
        private System.Windows.Forms.Label labelLicence;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Button buttonOK;
    }
}
