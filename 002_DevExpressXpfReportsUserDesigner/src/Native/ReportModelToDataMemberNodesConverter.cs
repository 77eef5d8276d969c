/*
 * Two XAML converters turn the report diagram model into the field-list nodes shown for the
 * current selection. The data-member converter returns the report's field list in advanced
 * expression mode. For a selected parameter it lists the parameter's lookup data source, and for
 * any other data container it lists that container's effective data source. The binding converter
 * walks up from a chart element to the owning chart and uses the chart's source and member. In
 * Bindings mode or for a report it returns the field list; otherwise it uses the report's
 * expression data container.
 */
using System;
using System.Globalization;
using DevExpress.Data;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Expressions.Native;
using DevExpress.XtraReports.UI;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.ReportDesigner;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ReportModelToDataMemberNodesConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			XtraReportDiagramItem reportDiagramItem = value as XtraReportDiagramItem;
			if(reportDiagramItem == null)
				return null;
			if(reportDiagramItem.DataBindingMode == DataBindingMode.ExpressionsAdvanced)
				return reportDiagramItem.FieldListNodes;
			// Parameters are checked before data containers; a parameter without lookup settings
			// gives null instead of falling through.
			Parameter parm = reportDiagramItem.SelectedModel.XRObject as Parameter;
			if(parm != null) {
				if(parm.LookUpSettings != null)
					return GroupSortUtils.GetExpressionNodes(reportDiagramItem, parm.LookUpSettings.DataSource, string.Empty, false, false);
				return null;
			}
			IDataContainerBase2 dataContainer = reportDiagramItem.SelectedModel.XRObject as IDataContainerBase2;
			if(dataContainer == null)
				return null;
			return GroupSortUtils.GetExpressionNodes(reportDiagramItem, dataContainer.GetEffectiveDataSource(), string.Empty, false, false);
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}

	public class ReportModelToDataBindingNodesConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var reportModel = value as XtraReportDiagramItem;
			if(reportModel == null)
				return null;
			var selectedChartElementModel = reportModel.SelectedModel as XRChartElementDiagramItem;
			if(selectedChartElementModel != null) {
				var chart = GetChartDiagramItem(selectedChartElementModel);
				return GroupSortUtils.GetExpressionNodes(reportModel, ((IDataContainerBase2)chart.XRObject).GetEffectiveDataSource(), chart.XRObject.DataMember ?? string.Empty, false, true);
			}
			// The selection must hold an XRControl at this point, because the cast throws for any
			// other object.
			var selectedControl = (XRControl)reportModel.SelectedModel.XRObject;
			if(reportModel.DataBindingMode == DataBindingMode.Bindings || selectedControl is XtraReportBase)
				return reportModel.FieldListNodes;
			var rep = selectedControl.Report;
			IDataContainerBase2 rdc = new ReportExpressionDataContainer(rep);
			return GroupSortUtils.GetExpressionNodes(reportModel, rdc.GetEffectiveDataSource(), rdc.GetEffectiveDataMember(), false, true);
		}
		/// <summary>
		/// Recurses through ParentItem until an XRChartDiagramItem is found; reaching a null item
		/// returns null.
		/// </summary>
		static XRChartDiagramItem GetChartDiagramItem(DevExpress.Diagram.Core.IDiagramItem diagramItem) {
			return diagramItem as XRChartDiagramItem ?? (diagramItem == null ? null : GetChartDiagramItem(diagramItem.ParentItem()));
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
