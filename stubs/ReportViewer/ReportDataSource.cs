// STAND-IN for Microsoft.Reporting.WinForms.ReportDataSource (see ReportViewer.cs): the rows (an IEnumerable) for the data set Name.
namespace Microsoft.Reporting.WinForms
{
    public class ReportDataSource
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }
}
