namespace PeldeFenApplyCal
{
    partial class FormUserChecks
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
            this.labelInfo = new System.Windows.Forms.Label();
            this.labelMonitor = new System.Windows.Forms.Label();
            this.comboBoxMonitor = new System.Windows.Forms.ComboBox();
            this.labelRoomLighting = new System.Windows.Forms.Label();
            this.comboBoxRoomLighting = new System.Windows.Forms.ComboBox();
            this.labelReflections = new System.Windows.Forms.Label();
            this.comboBoxReflections = new System.Windows.Forms.ComboBox();
            this.buttonTG18LN = new System.Windows.Forms.Button();
            this.buttonViewAngle = new System.Windows.Forms.Button();
            this.labelBlackLetters = new System.Windows.Forms.Label();
            this.comboBoxBlackLetters = new System.Windows.Forms.ComboBox();
            this.labelGreyLetters = new System.Windows.Forms.Label();
            this.comboBoxGreyLetters = new System.Windows.Forms.ComboBox();
            this.labelWhiteLetters = new System.Windows.Forms.Label();
            this.comboBoxWhiteLetters = new System.Windows.Forms.ComboBox();
            this.buttonSend = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // labelInfo
            //
            this.labelInfo.AutoSize = true;
            this.labelInfo.Location = new System.Drawing.Point(12, 12);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Text = "Open the test images, look at the display and answer each check.";
            //
            // labelMonitor
            //
            this.labelMonitor.AutoSize = true;
            this.labelMonitor.Location = new System.Drawing.Point(12, 48);
            this.labelMonitor.Name = "labelMonitor";
            this.labelMonitor.TabIndex = 1;
            this.labelMonitor.Text = "Monitor";
            //
            // comboBoxMonitor
            //
            this.comboBoxMonitor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMonitor.Location = new System.Drawing.Point(220, 45);
            this.comboBoxMonitor.Name = "comboBoxMonitor";
            this.comboBoxMonitor.Size = new System.Drawing.Size(250, 21);
            this.comboBoxMonitor.TabIndex = 2;
            this.comboBoxMonitor.Tag = "Monitor";
            //
            // labelRoomLighting
            //
            this.labelRoomLighting.AutoSize = true;
            this.labelRoomLighting.Location = new System.Drawing.Point(12, 78);
            this.labelRoomLighting.Name = "labelRoomLighting";
            this.labelRoomLighting.TabIndex = 3;
            this.labelRoomLighting.Text = "Room lighting";
            //
            // comboBoxRoomLighting
            //
            this.comboBoxRoomLighting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRoomLighting.Items.AddRange(new object[] { "Dim", "Normal", "Bright" });
            this.comboBoxRoomLighting.Location = new System.Drawing.Point(220, 75);
            this.comboBoxRoomLighting.Name = "comboBoxRoomLighting";
            this.comboBoxRoomLighting.Size = new System.Drawing.Size(250, 21);
            this.comboBoxRoomLighting.TabIndex = 4;
            this.comboBoxRoomLighting.Tag = "Room lighting";
            //
            // labelReflections
            //
            this.labelReflections.AutoSize = true;
            this.labelReflections.Location = new System.Drawing.Point(12, 108);
            this.labelReflections.Name = "labelReflections";
            this.labelReflections.TabIndex = 5;
            this.labelReflections.Text = "Reflections on the screen";
            //
            // comboBoxReflections
            //
            this.comboBoxReflections.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxReflections.Items.AddRange(new object[] { "None", "Some", "Distracting" });
            this.comboBoxReflections.Location = new System.Drawing.Point(220, 105);
            this.comboBoxReflections.Name = "comboBoxReflections";
            this.comboBoxReflections.Size = new System.Drawing.Size(250, 21);
            this.comboBoxReflections.TabIndex = 6;
            this.comboBoxReflections.Tag = "Reflections on the screen";
            //
            // buttonTG18LN
            //
            this.buttonTG18LN.Location = new System.Drawing.Point(220, 138);
            this.buttonTG18LN.Name = "buttonTG18LN";
            this.buttonTG18LN.Size = new System.Drawing.Size(120, 23);
            this.buttonTG18LN.TabIndex = 7;
            this.buttonTG18LN.Text = "TG18-LN image";
            this.buttonTG18LN.Click += new System.EventHandler(this.buttonTG18LN_Click);
            //
            // buttonViewAngle
            //
            this.buttonViewAngle.Location = new System.Drawing.Point(350, 138);
            this.buttonViewAngle.Name = "buttonViewAngle";
            this.buttonViewAngle.Size = new System.Drawing.Size(120, 23);
            this.buttonViewAngle.TabIndex = 8;
            this.buttonViewAngle.Text = "View angle image";
            this.buttonViewAngle.Click += new System.EventHandler(this.buttonViewAngle_Click);
            //
            // labelBlackLetters
            //
            this.labelBlackLetters.AutoSize = true;
            this.labelBlackLetters.Location = new System.Drawing.Point(12, 174);
            this.labelBlackLetters.Name = "labelBlackLetters";
            this.labelBlackLetters.TabIndex = 9;
            this.labelBlackLetters.Text = "Letter just visible on black";
            //
            // comboBoxBlackLetters
            //
            this.comboBoxBlackLetters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBlackLetters.Location = new System.Drawing.Point(220, 171);
            this.comboBoxBlackLetters.Name = "comboBoxBlackLetters";
            this.comboBoxBlackLetters.Size = new System.Drawing.Size(250, 21);
            this.comboBoxBlackLetters.TabIndex = 10;
            this.comboBoxBlackLetters.Tag = "Letter just visible on black";
            //
            // labelGreyLetters
            //
            this.labelGreyLetters.AutoSize = true;
            this.labelGreyLetters.Location = new System.Drawing.Point(12, 204);
            this.labelGreyLetters.Name = "labelGreyLetters";
            this.labelGreyLetters.TabIndex = 11;
            this.labelGreyLetters.Text = "Letter just visible on grey";
            //
            // comboBoxGreyLetters
            //
            this.comboBoxGreyLetters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGreyLetters.Location = new System.Drawing.Point(220, 201);
            this.comboBoxGreyLetters.Name = "comboBoxGreyLetters";
            this.comboBoxGreyLetters.Size = new System.Drawing.Size(250, 21);
            this.comboBoxGreyLetters.TabIndex = 12;
            this.comboBoxGreyLetters.Tag = "Letter just visible on grey";
            //
            // labelWhiteLetters
            //
            this.labelWhiteLetters.AutoSize = true;
            this.labelWhiteLetters.Location = new System.Drawing.Point(12, 234);
            this.labelWhiteLetters.Name = "labelWhiteLetters";
            this.labelWhiteLetters.TabIndex = 13;
            this.labelWhiteLetters.Text = "Letter just visible on white";
            //
            // comboBoxWhiteLetters
            //
            this.comboBoxWhiteLetters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWhiteLetters.Location = new System.Drawing.Point(220, 231);
            this.comboBoxWhiteLetters.Name = "comboBoxWhiteLetters";
            this.comboBoxWhiteLetters.Size = new System.Drawing.Size(250, 21);
            this.comboBoxWhiteLetters.TabIndex = 14;
            this.comboBoxWhiteLetters.Tag = "Letter just visible on white";
            //
            // buttonSend
            //
            this.buttonSend.Location = new System.Drawing.Point(314, 265);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(75, 23);
            this.buttonSend.TabIndex = 15;
            this.buttonSend.Text = "Send";
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            //
            // buttonClose
            //
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(395, 265);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 16;
            this.buttonClose.Text = "Close";
            //
            // FormUserChecks
            //
            this.CancelButton = this.buttonClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 300);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.labelMonitor);
            this.Controls.Add(this.comboBoxMonitor);
            this.Controls.Add(this.labelRoomLighting);
            this.Controls.Add(this.comboBoxRoomLighting);
            this.Controls.Add(this.labelReflections);
            this.Controls.Add(this.comboBoxReflections);
            this.Controls.Add(this.buttonTG18LN);
            this.Controls.Add(this.buttonViewAngle);
            this.Controls.Add(this.labelBlackLetters);
            this.Controls.Add(this.comboBoxBlackLetters);
            this.Controls.Add(this.labelGreyLetters);
            this.Controls.Add(this.comboBoxGreyLetters);
            this.Controls.Add(this.labelWhiteLetters);
            this.Controls.Add(this.comboBoxWhiteLetters);
            this.Controls.Add(this.buttonSend);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::PeldeFenApplyCal.Properties.Resources.favicon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormUserChecks";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PeldeFen - User Checks";
            this.Load += new System.EventHandler(this.FormUserChecks_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.Label labelMonitor;
        private System.Windows.Forms.ComboBox comboBoxMonitor;
        private System.Windows.Forms.Label labelRoomLighting;
        private System.Windows.Forms.ComboBox comboBoxRoomLighting;
        private System.Windows.Forms.Label labelReflections;
        private System.Windows.Forms.ComboBox comboBoxReflections;
        private System.Windows.Forms.Button buttonTG18LN;
        private System.Windows.Forms.Button buttonViewAngle;
        private System.Windows.Forms.Label labelBlackLetters;
        private System.Windows.Forms.ComboBox comboBoxBlackLetters;
        private System.Windows.Forms.Label labelGreyLetters;
        private System.Windows.Forms.ComboBox comboBoxGreyLetters;
        private System.Windows.Forms.Label labelWhiteLetters;
        private System.Windows.Forms.ComboBox comboBoxWhiteLetters;
        private System.Windows.Forms.Button buttonSend;
        private System.Windows.Forms.Button buttonClose;
    }
}
