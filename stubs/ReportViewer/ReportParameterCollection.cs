// STAND-IN for Microsoft.Reporting.WinForms.ReportParameterCollection (see ReportViewer.cs).
using System.Collections.Generic;

namespace Microsoft.Reporting.WinForms
{
    public class ReportParameterCollection : List<ReportParameter>
    {
        public ReportParameter this[string name] => Find(p => p.Name == name);
    }
}
