using System.Drawing;
using System.Windows.Forms;

namespace MonitorCalibration
{
    partial class OwnerInformation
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
            this.labelIntro = new Label();
            this.labelCompCommonName = new Label();
            this.textBoxCompCommonName = new TextBox();
            this.labelComLocation = new Label();
            this.textBoxComLocation = new TextBox();
            this.labelOwnerName = new Label();
            this.textBoxOwnerName = new TextBox();
            this.labelOwnerAdress = new Label();
            this.textBoxOwnerAdress = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // labelIntro
            this.labelIntro.Location = new Point(12, 9);
            this.labelIntro.Name = "labelIntro";
            this.labelIntro.Size = new Size(440, 30);
            this.labelIntro.Text = "These details identify this computer and its owner on the calibration reports.";
            // labelCompCommonName
            this.labelCompCommonName.AutoSize = true;
            this.labelCompCommonName.Location = new Point(12, 50);
            this.labelCompCommonName.Name = "labelCompCommonName";
            this.labelCompCommonName.Text = "Computer common name";
            // textBoxCompCommonName
            this.textBoxCompCommonName.Location = new Point(164, 47);
            this.textBoxCompCommonName.Name = "textBoxCompCommonName";
            this.textBoxCompCommonName.Size = new Size(288, 20);
            // labelComLocation
            this.labelComLocation.AutoSize = true;
            this.labelComLocation.Location = new Point(12, 80);
            this.labelComLocation.Name = "labelComLocation";
            this.labelComLocation.Text = "Computer location";
            // textBoxComLocation
            this.textBoxComLocation.Location = new Point(164, 77);
            this.textBoxComLocation.Name = "textBoxComLocation";
            this.textBoxComLocation.Size = new Size(288, 20);
            // labelOwnerName
            this.labelOwnerName.AutoSize = true;
            this.labelOwnerName.Location = new Point(12, 110);
            this.labelOwnerName.Name = "labelOwnerName";
            this.labelOwnerName.Text = "Owner name";
            // textBoxOwnerName
            this.textBoxOwnerName.Location = new Point(164, 107);
            this.textBoxOwnerName.Name = "textBoxOwnerName";
            this.textBoxOwnerName.Size = new Size(288, 20);
            // labelOwnerAdress
            this.labelOwnerAdress.AutoSize = true;
            this.labelOwnerAdress.Location = new Point(12, 140);
            this.labelOwnerAdress.Name = "labelOwnerAdress";
            this.labelOwnerAdress.Text = "Owner address";
            // textBoxOwnerAdress
            this.textBoxOwnerAdress.Location = new Point(164, 137);
            this.textBoxOwnerAdress.Multiline = true;
            this.textBoxOwnerAdress.Name = "textBoxOwnerAdress";
            this.textBoxOwnerAdress.Size = new Size(288, 60);
            // buttonOK
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(266, 212);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(90, 30);
            this.buttonOK.Text = "OK";
            // buttonCancel
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(362, 212);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(90, 30);
            this.buttonCancel.Text = "Cancel";
            // OwnerInformation
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(464, 254);
            this.Controls.Add(this.labelIntro);
            this.Controls.Add(this.labelCompCommonName);
            this.Controls.Add(this.textBoxCompCommonName);
            this.Controls.Add(this.labelComLocation);
            this.Controls.Add(this.textBoxComLocation);
            this.Controls.Add(this.labelOwnerName);
            this.Controls.Add(this.textBoxOwnerName);
            this.Controls.Add(this.labelOwnerAdress);
            this.Controls.Add(this.textBoxOwnerAdress);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OwnerInformation";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Owner Information";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label labelIntro;
        private Label labelCompCommonName;
        private TextBox textBoxCompCommonName;
        private Label labelComLocation;
        private TextBox textBoxComLocation;
        private Label labelOwnerName;
        private TextBox textBoxOwnerName;
        private Label labelOwnerAdress;
        private TextBox textBoxOwnerAdress;
        private Button buttonOK;
        private Button buttonCancel;
    }
}
