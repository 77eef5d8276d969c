/*
 * Extension on XtraReport that copies every item of the report's Parameters collection, cast to
 * Parameter, into a new list.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions {
    public static class ParametersCollector {
        public static List<Parameter> GetParameters(this XtraReport report) {
            return report.Parameters.Cast<Parameter>().ToList();
        }
    }
}
