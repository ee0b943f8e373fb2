// STAND-IN for Microsoft.Reporting.WinForms.ReportParameter (see ReportViewer.cs).
using System.Collections.Generic;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// Values is a List&lt;string&gt; here; the library uses a StringCollection.
    /// </summary>
    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Values.Add(value);
        }

        public string Name { get; }
        public List<string> Values { get; } = new List<string>();
    }
}
