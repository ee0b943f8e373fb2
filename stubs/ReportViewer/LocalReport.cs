// STAND-IN for Microsoft.Reporting.WinForms.LocalReport (see ReportViewer.cs): reads the embedded report
// definition and writes its parameters and data sets, and those of each subreport instance, as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// Has no public Render(format) export or page layout; the viewer reads only the internal text
    /// Render below.
    /// </summary>
    public class LocalReport
    {
        string reportEmbeddedResource;
        Assembly ResourceAssembly;
        readonly ReportParameterCollection Parameters = new ReportParameterCollection();

        public string DisplayName { get; set; }
        public IList<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();
        public event EventHandler<SubreportProcessingEventArgs> SubreportProcessing;

        // the definition and its subreports are read from the assembly that names the resource
        public string ReportEmbeddedResource
        {
            get { return reportEmbeddedResource; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { reportEmbeddedResource = value; ResourceAssembly = Assembly.GetCallingAssembly(); }
        }

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            RefuseUndeclared(Load(ReportEmbeddedResource), parameters);
            foreach (ReportParameter p in parameters)
            {
                Parameters.RemoveAll(x => x.Name == p.Name);
                Parameters.Add(p);
            }
        }

        internal string Render()
        {
            StringBuilder Text = new StringBuilder(DisplayName + Environment.NewLine);
            Render(Text, ReportEmbeddedResource, Parameters, DataSources, "");
            return Text.ToString();
        }

        XElement Load(string Resource)
        {
            using (Stream s = ResourceAssembly.GetManifestResourceStream(Resource))
            {
                if (s == null) throw new FileNotFoundException("The report definition " + Resource + " is not embedded in " + ResourceAssembly.GetName().Name + ".");
                return XDocument.Load(s).Root;
            }
        }

        // a parameter that the definition does not declare is refused
        static void RefuseUndeclared(XElement Report, IEnumerable<ReportParameter> parameters)
        {
            List<string> Declared = Report.Descendants(Report.Name.Namespace + "ReportParameter").Select(p => (string)p.Attribute("Name")).ToList();
            foreach (ReportParameter p in parameters)
                if (!Declared.Contains(p.Name)) throw new ArgumentException("The report parameter '" + p.Name + "' is not declared in the report definition.");
        }

        void Render(StringBuilder Text, string Resource, ReportParameterCollection parameters, IList<ReportDataSource> sources, string Indent)
        {
            XElement Report = Load(Resource);
            XNamespace ns = Report.Name.Namespace;
            Text.AppendLine(Indent + "Report " + Resource);
            // Only parameters given to SetParameters are listed; default values in the definition
            // are ignored, and a missing required parameter passes here, though the library
            // reports it as an error.
            foreach (ReportParameter p in parameters) Text.AppendLine(Indent + "  " + p.Name + ": " + string.Join(", ", p.Values));
            foreach (XElement DataSet in Report.Descendants(ns + "DataSet"))
            {
                string Name = (string)DataSet.Attribute("Name");
                string[] Fields = DataSet.Descendants(ns + "DataField").Select(f => f.Value).ToArray();
                Text.AppendLine(Indent + "Data set " + Name);
                IEnumerable Data = Rows(sources, Name);
                // The library fails the whole report when a data set has no source; this stub
                // notes it and goes on.
                if (Data == null) { Text.AppendLine(Indent + "  No data source has been supplied for this data set."); continue; }
                List<string[]> Table = new List<string[]> { Fields };
                foreach (object Row in Data) Table.Add(Fields.Select(f => Convert.ToString(Field(Row, f)) ?? "").ToArray());
                int[] Widths = Fields.Select((f, i) => Table.Max(r => r[i].Length)).ToArray();
                foreach (string[] r in Table) Text.AppendLine(Indent + "  " + string.Join("  ", r.Select((v, i) => v.PadRight(Widths[i]))));
            }
            // one instance per row of the data region that holds the subreport, its parameter values taken from that row
            foreach (XElement Sub in Report.Descendants(ns + "Subreport"))
            {
                string SubResource = Resource.Substring(0, Resource.LastIndexOf('.', Resource.Length - 7) + 1) + Sub.Element(ns + "ReportName").Value + ".rdlc";
                XElement Region = Sub.Ancestors().FirstOrDefault(a => a.Element(ns + "DataSetName") != null);
                IEnumerable Instances = Region == null ? new object[] { null } : Rows(sources, Region.Element(ns + "DataSetName").Value) ?? new object[0];
                foreach (object Row in Instances)
                {
                    ReportParameterCollection SubParameters = new ReportParameterCollection();
                    foreach (XElement p in Sub.Elements(ns + "Parameters").Elements(ns + "Parameter"))
                        SubParameters.Add(new ReportParameter((string)p.Attribute("Name"), Evaluate(p.Element(ns + "Value").Value, Row)));
                    RefuseUndeclared(Load(SubResource), SubParameters);
                    SubreportProcessingEventArgs e = new SubreportProcessingEventArgs(SubParameters);
                    SubreportProcessing?.Invoke(this, e);
                    Render(Text, SubResource, SubParameters, e.DataSources, Indent + "    ");
                }
            }
        }

        /// <summary>
        /// Only an IEnumerable value counts as rows, so a DataTable, which the library accepts, is
        /// treated as no data source.
        /// </summary>
        static IEnumerable Rows(IList<ReportDataSource> sources, string Name) => sources.FirstOrDefault(s => s.Name == Name)?.Value as IEnumerable;

        static object Field(object Row, string Name) => Row?.GetType().GetProperty(Name)?.GetValue(Row);

        // "=Fields!Name.Value" takes that field of the row; any other value is a constant
        static string Evaluate(string Expression, object Row)
        {
            const string Prefix = "=Fields!", Suffix = ".Value";
            // An expression in any other form is shown as its literal text, where the library
            // would evaluate it.
            if (Expression.StartsWith(Prefix) && Expression.EndsWith(Suffix))
                return Convert.ToString(Field(Row, Expression.Substring(Prefix.Length, Expression.Length - Prefix.Length - Suffix.Length)));
            return Expression;
        }
    }
}
