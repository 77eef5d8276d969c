/*
 * Collects a report's data sources into one distinct list. It combines those the enumerator finds
 * in the report with, when the report is sited in a designer host, those the design collector
 * finds. ParametersDataSource and pivot grids are filtered out of both. Pivot grids are appended
 * from the report's own controls only when includePivotGrid is true.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using DevExpress.Data.Utils;
using DevExpress.Mvvm.Native;
using DevExpress.XtraReports.Design;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Native.Data;
using DevExpress.XtraReports.Native.Parameters;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions
{
    public static class DataSourcesCollector
    {
        public static List<object> GetDataSources(this XtraReport report, bool includePivotGrid = false)
        {
            IEnumerable<object> result = null;
            IEnumerable<object> dataSources = Enumerable.Empty<object>();
            result = new UniqueDataSourceEnumerator().EnumerateDataSources(report, false)
                .Where<object>(x => !(x is ParametersDataSource)).Where(x => !(x is XRPivotGrid));

            // With yields null when the report has no Site, so an unsited report returns only the
            // enumerated sources.
            var host = report.Site.With(x => x.GetService<IReportDesignerHost>());
            if (host != null)
            {
                var serviceDataSources = new DataSourceDesignCollector(host).Collect();
                dataSources = serviceDataSources.Where(x => !(x is ParametersDataSource)).Where(x => !(x is XRPivotGrid));
            }

            if (includePivotGrid)
                result = result.Concat(report.AllControls<XRPivotGrid>());

            // The order is enumerated sources, then pivot grids, then designer sources. Distinct
            // removes any source found by both collectors.
            return result.Concat(dataSources).Distinct().ToList();
        }
    }
}
