// STAND-IN for Microsoft.Reporting.WinForms.ServerReport (see ReportViewer.cs); the designer only sets BearerToken.
namespace Microsoft.Reporting.WinForms
{
    public class ServerReport
    {
        public string BearerToken { get; set; }
    }
}
