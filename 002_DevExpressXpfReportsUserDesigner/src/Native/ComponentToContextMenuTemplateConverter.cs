/*
 * Chooses the context menu template for an item selected in the report designer. Style groups use
 * the style sheet template, formatting rule groups use the FormattingRuleSheet template, and other
 * groups get null. The report item uses the XtraReport template, and other diagram items are
 * looked up by the runtime type of their XRObject.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;
using DevExpress.Mvvm.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ComponentToContextMenuTemplateConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if(value == null)
				return null;
			if(value.IsComponentGroup())
				return value.GetType() == typeof(ComponentGroup<XRControlStyle>)
					? ContextMenuTemplateFinder.FindByComponentType(typeof(XRControlStyleSheet))
					: value.GetType() == typeof(ComponentGroup<FormattingRule>)
						? ContextMenuTemplateFinder.FindByComponentType(typeof(FormattingRuleSheet))
						: null;
			if(value is XtraReportDiagramItem)
				return ContextMenuTemplateFinder.FindByComponentType(typeof(XtraReport));
			var diagramItem = value as XRDiagramItem;
			// Values that are not diagram items, and diagram items without an XRObject, get no
			// template.
			return diagramItem == null || diagramItem.XRObject == null ? null : ContextMenuTemplateFinder.FindByComponentType(diagramItem.XRObject.GetType());
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
