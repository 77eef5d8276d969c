/*
 * Picks the nodes a field list shows. Normally it passes the bound field list nodes through
 * unchanged. When a chart or chart series is selected, it builds data source nodes from the
 * report's data sources instead. The markup extension lets XAML create the converter directly.
 */
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Internal;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class SelectedItemToDataSourceConverter : IMultiValueConverter {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // The result is null if any bound value is null or unset, including values after the
            // first two.
            if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
                return null;
            IEnumerable<FieldList.FieldListNodeBase> bands = (IEnumerable<FieldList.FieldListNodeBase>)values[0];
            XtraReportDiagramItem reportModel = (XtraReportDiagramItem)values[1];
            if(!(reportModel.SelectedModel is XRChartDiagramItem) && !(reportModel.SelectedModel is ChartSeriesBaseDiagramItem))
                return bands;
            // The lambda passes GetDataSources(true) to GetDataSourceNodes as a delegate instead
            // of a ready list.
            return FieldListDataSource.GetDataSourceNodes(reportModel.XRObject, reportModel.Diagram, () => reportModel.XRObject.GetDataSources(true));
        }


        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }

        #endregion
    }
    public class SelectedItemToDataSourceConverterExtension : MarkupExtension<SelectedItemToDataSourceConverter> {
    }
}
