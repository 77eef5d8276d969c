/*
 * Turns a report diagram item into the tree of nodes that is offered for fields or expressions. In
 * Bindings mode it returns the item's prepared FieldListNodes. Otherwise it finds the report of
 * the selected control and gets the effective data source and member. It then asks GroupSortUtils
 * for expression nodes. The converter works one way only, and ProvideValue returns the instance
 * itself so XAML can use it inline as a converter.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Data;
using DevExpress.XtraReports.Expressions.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ReportModelToExpressionNodesConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var reportDiagramItem = value as XtraReportDiagramItem;
			if(reportDiagramItem == null)
				return null;

			if(reportDiagramItem.DataBindingMode == DataBindingMode.Bindings)
				return reportDiagramItem.FieldListNodes;

			// The selected model must wrap an XRControl, since the cast throws for any other
			// object.
			var report = ((XRControl)reportDiagramItem.SelectedModel.XRObject).Report;
			IDataContainerBase2 dataContainer = new ReportExpressionDataContainer(report);
			return GroupSortUtils.GetExpressionNodes(
				reportDiagramItem, dataContainer.GetEffectiveDataSource(), dataContainer.GetEffectiveDataMember(), false, true);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}

		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
