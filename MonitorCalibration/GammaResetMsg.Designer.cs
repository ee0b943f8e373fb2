namespace MonitorCalibration
{
    partial class GammaResetMsg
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
            this.components = new System.ComponentModel.Container();
            this.GammaResetlabel = new System.Windows.Forms.Label();
            this.GammaResetlabel2 = new System.Windows.Forms.Label();
            this.GammaChangeYesbutton = new System.Windows.Forms.Button();
            this.GammaChangeNobutton = new System.Windows.Forms.Button();
            this.GammaResetTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // GammaResetlabel
            // 
            this.GammaResetlabel.AutoSize = true;
            this.GammaResetlabel.Location = new System.Drawing.Point(60, 9);
            this.GammaResetlabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.GammaResetlabel.Name = "GammaResetlabel";
            this.GammaResetlabel.Size = new System.Drawing.Size(155, 13);
            this.GammaResetlabel.TabIndex = 0;
            this.GammaResetlabel.Text = "Keep Current Gamma Settings?";
            // 
            // GammaResetlabel2
            // 
            this.GammaResetlabel2.AutoSize = true;
            this.GammaResetlabel2.Location = new System.Drawing.Point(60, 22);
            this.GammaResetlabel2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.GammaResetlabel2.Name = "GammaResetlabel2";
            this.GammaResetlabel2.Size = new System.Drawing.Size(161, 13);
            this.GammaResetlabel2.TabIndex = 1;
            this.GammaResetlabel2.Text = "Settings will revert in 10 seconds";
            // 
            // GammaChangeYesbutton
            // 
            this.GammaChangeYesbutton.Location = new System.Drawing.Point(63, 57);
            this.GammaChangeYesbutton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.GammaChangeYesbutton.Name = "GammaChangeYesbutton";
            this.GammaChangeYesbutton.Size = new System.Drawing.Size(107, 43);
            this.GammaChangeYesbutton.TabIndex = 2;
            this.GammaChangeYesbutton.Text = "Yes";
            this.GammaChangeYesbutton.UseVisualStyleBackColor = true;
            this.GammaChangeYesbutton.Click += new System.EventHandler(this.GammaChangeYesbutton_Click);
            // 
            // GammaChangeNobutton
            // 
            this.GammaChangeNobutton.Location = new System.Drawing.Point(194, 57);
            this.GammaChangeNobutton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.GammaChangeNobutton.Name = "GammaChangeNobutton";
            this.GammaChangeNobutton.Size = new System.Drawing.Size(107, 43);
            this.GammaChangeNobutton.TabIndex = 3;
            this.GammaChangeNobutton.Text = "No";
            this.GammaChangeNobutton.UseVisualStyleBackColor = true;
            this.GammaChangeNobutton.Click += new System.EventHandler(this.GammaChangeNobutton_Click);
            // 
            // GammaResetTimer
            // 
            this.GammaResetTimer.Interval = 10000;
            this.GammaResetTimer.Tick += new System.EventHandler(this.GammaResetTimer_Tick);
            // 
            // GammaResetMsg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(335, 125);
            this.ControlBox = false;
            this.Controls.Add(this.GammaChangeNobutton);
            this.Controls.Add(this.GammaChangeYesbutton);
            this.Controls.Add(this.GammaResetlabel2);
            this.Controls.Add(this.GammaResetlabel);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "GammaResetMsg";
            this.Text = "Gamma Settings Changed";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label GammaResetlabel;
        private System.Windows.Forms.Label GammaResetlabel2;
        private System.Windows.Forms.Button GammaChangeYesbutton;
        private System.Windows.Forms.Button GammaChangeNobutton;
        private System.Windows.Forms.Timer GammaResetTimer;
    }
}
