// STAND-IN for the report renderer Microsoft.Reporting.WinForms.ReportViewer, which no package registry
// here serves. It renders no layout: RefreshReport reads the embedded report definition (RDLC), raises
// SubreportProcessing for every subreport instance and shows the parameters and the rows of every data
// set, main report and subreports, as plain text. Only the members ReportCal uses.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public class ReportViewer : TextBox
    {
        public LocalReport LocalReport { get; } = new LocalReport();
        public ServerReport ServerReport { get; } = new ServerReport();

        public ReportViewer()
        {
            Multiline = true;
            ReadOnly = true;
            TabStop = false;
            WordWrap = false;
            ScrollBars = ScrollBars.Both;
            Font = new Font(FontFamily.GenericMonospace, 9F);
        }

        // processes the report at once; an error is shown in place of the report, as the renderer does
        public void RefreshReport()
        {
            try
            {
                Text = LocalReport.Render();
            }
            catch (Exception ex)
            {
                Text = "An error occurred during local report processing." + Environment.NewLine + ex.Message;
            }
        }
    }
}
