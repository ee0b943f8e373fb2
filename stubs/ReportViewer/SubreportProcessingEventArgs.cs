// STAND-IN for Microsoft.Reporting.WinForms.SubreportProcessingEventArgs (see ReportViewer.cs): the parameter
// values of one subreport instance, and the data sources the handler supplies for it.
using System;
using System.Collections.Generic;

namespace Microsoft.Reporting.WinForms
{
    public class SubreportProcessingEventArgs : EventArgs
    {
        internal SubreportProcessingEventArgs(ReportParameterCollection parameters)
        {
            Parameters = parameters;
        }

        public ReportParameterCollection Parameters { get; }
        public IList<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();
    }
}
