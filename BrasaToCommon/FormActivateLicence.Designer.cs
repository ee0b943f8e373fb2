namespace BrasaToCommon
{
    partial class FormActivateLicence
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
            this.labelActivationCode = new System.Windows.Forms.Label();
            this.textBoxActivationCode = new System.Windows.Forms.TextBox();
            this.buttonActivate = new System.Windows.Forms.Button();
            this.labelAccount = new System.Windows.Forms.Label();
            this.labelUserName = new System.Windows.Forms.Label();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.buttonGetLicence = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // labelActivationCode
            //
            this.labelActivationCode.AutoSize = true;
            this.labelActivationCode.Location = new System.Drawing.Point(12, 15);
            this.labelActivationCode.Name = "labelActivationCode";
            this.labelActivationCode.TabIndex = 0;
            this.labelActivationCode.Text = "Activation code";
            //
            // textBoxActivationCode
            //
            this.textBoxActivationCode.Location = new System.Drawing.Point(120, 12);
            this.textBoxActivationCode.Name = "textBoxActivationCode";
            this.textBoxActivationCode.Size = new System.Drawing.Size(220, 20);
            this.textBoxActivationCode.TabIndex = 1;
            //
            // buttonActivate
            //
            this.buttonActivate.Location = new System.Drawing.Point(350, 10);
            this.buttonActivate.Name = "buttonActivate";
            this.buttonActivate.Size = new System.Drawing.Size(90, 23);
            this.buttonActivate.TabIndex = 2;
            this.buttonActivate.Text = "Activate";
            this.buttonActivate.Click += new System.EventHandler(this.buttonActivate_Click);
            //
            // labelAccount
            //
            this.labelAccount.AutoSize = true;
            this.labelAccount.Location = new System.Drawing.Point(12, 50);
            this.labelAccount.Name = "labelAccount";
            this.labelAccount.TabIndex = 3;
            this.labelAccount.Text = "Or get a licence from your account:";
            //
            // labelUserName
            //
            this.labelUserName.AutoSize = true;
            this.labelUserName.Location = new System.Drawing.Point(12, 78);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.TabIndex = 4;
            this.labelUserName.Text = "User name";
            //
            // textBoxUserName
            //
            this.textBoxUserName.Location = new System.Drawing.Point(120, 75);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(220, 20);
            this.textBoxUserName.TabIndex = 5;
            //
            // labelPassword
            //
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(12, 104);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.TabIndex = 6;
            this.labelPassword.Text = "Password";
            //
            // textBoxPassword
            //
            this.textBoxPassword.Location = new System.Drawing.Point(120, 101);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(220, 20);
            this.textBoxPassword.TabIndex = 7;
            this.textBoxPassword.UseSystemPasswordChar = true;
            //
            // buttonGetLicence
            //
            this.buttonGetLicence.Location = new System.Drawing.Point(350, 99);
            this.buttonGetLicence.Name = "buttonGetLicence";
            this.buttonGetLicence.Size = new System.Drawing.Size(90, 23);
            this.buttonGetLicence.TabIndex = 8;
            this.buttonGetLicence.Text = "Get Licence";
            this.buttonGetLicence.Click += new System.EventHandler(this.buttonGetLicence_Click);
            //
            // buttonClose
            //
            this.buttonClose.Location = new System.Drawing.Point(350, 135);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(90, 23);
            this.buttonClose.TabIndex = 9;
            this.buttonClose.Text = "Close";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            //
            // FormActivateLicence
            //
            this.AcceptButton = this.buttonActivate;
            this.CancelButton = this.buttonClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(454, 170);
            this.Controls.Add(this.labelActivationCode);
            this.Controls.Add(this.textBoxActivationCode);
            this.Controls.Add(this.buttonActivate);
            this.Controls.Add(this.labelAccount);
            this.Controls.Add(this.labelUserName);
            this.Controls.Add(this.textBoxUserName);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.buttonGetLicence);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::BrasaToCommon.Properties.Resources.favicon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormActivateLicence";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PeldeFen - Activate Licence";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelActivationCode;
        private System.Windows.Forms.TextBox textBoxActivationCode;
        private System.Windows.Forms.Button buttonActivate;
        private System.Windows.Forms.Label labelAccount;
        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Button buttonGetLicence;
        private System.Windows.Forms.Button buttonClose;
    }
}
