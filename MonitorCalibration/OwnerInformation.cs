using System.Windows.Forms;

namespace MonitorCalibration
{
    /// <summary>
    /// Asks on the first run for the names that identify this computer and its owner on the
    /// calibration reports. The caller keeps the values only when the dialog returns OK.
    /// </summary>
    public partial class OwnerInformation : Form
    {
        public OwnerInformation()
        {
            InitializeComponent();
        }

        public string CompCommonName { get { return textBoxCompCommonName.Text; } set { textBoxCompCommonName.Text = value; } }
        public string ComLocation { get { return textBoxComLocation.Text; } set { textBoxComLocation.Text = value; } }
        public string OwnerName { get { return textBoxOwnerName.Text; } set { textBoxOwnerName.Text = value; } }
        public string OwnerAdress { get { return textBoxOwnerAdress.Text; } set { textBoxOwnerAdress.Text = value; } }
    }
}
