/*
 * Builds the PropertyEditorData that an annotation property editor binds to, from the report model
 * and a property-grid row. A markup extension lets XAML create the converter.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
// ReSharper disable once CheckNamespace

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class AnnotationEditorDataConverter : IMultiValueConverter {
		#region Implementation of IMultiValueConverter
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue)) {
				return null;
			}
			XtraReportDiagramItem model = (XtraReportDiagramItem)values[0];
			var rowData = (RowData)values[1];
			var value = rowData.Value;
			RowData parent = rowData.Parent;
			if(parent == null) return null;
			// A row under a category takes its edited object from the root row; any other row
			// takes it from its direct parent, whose value must be an IMultiModel.
			rowData = parent.IsCategory ? rowData.Root : parent;
			var multiModel = (IMultiModel)rowData.Value;
			DiagramItem item = null;
			// A failure to resolve the underlying item is swallowed. SelectedComponent then stays
			// null while the model and value are still passed on.
			try {
				item = (DiagramItem)multiModel.GetUnderlyingItem();
			}
			catch {
			}
			return new PropertyEditorData { ReportModel = model, SelectedComponent = item, Value = value };
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) { throw new NotSupportedException(); }
		#endregion
	}
	public class AnnotationEditorDataConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new AnnotationEditorDataConverter();
		}
	}
}
