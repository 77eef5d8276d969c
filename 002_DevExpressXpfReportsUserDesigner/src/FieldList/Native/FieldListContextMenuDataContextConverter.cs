/*
 * Supplies the DataContext of the field list's context menu from a multi-binding of the diagram
 * and a node. The markup extension returns a new converter on each use, and only Convert is
 * supported.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
	public class FieldListContextMenuDataContextConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new FieldListContextMenuDataContextConverter();
		}
	}

	/// <summary>
	/// Menu data that also exposes the right-clicked field-list node, alongside the base diagram
	/// and item array.
	/// </summary>
	public class FieldListContextMenuItemsData : XRDiagramContextMenuItemsData {
		readonly FieldListNodeBase node;

		public FieldListContextMenuItemsData(XRDiagramControl diagram, DiagramItem[] diagramItems, FieldListNodeBase node)
			: base(diagram, diagramItems) {
			this.node = node;
		}
		public FieldListNodeBase Node {
			get { return node; }
		}
	}
	
	public class FieldListContextMenuDataContextConverter : IMultiValueConverter {
		#region IMultiValueConverter implementation
		/// <summary>
		/// Returns null while either bound value is null or unset. values[0] must be an
		/// XRDiagramControl and values[1] a FieldListNodeBase. The item array holds the node's
		/// diagram item for the root report, or is null when the node has none.
		/// </summary>
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue)) return null;

			var diagram = (XRDiagramControl)values[0];
			var node = (FieldListNodeBase)values[1];

			return new FieldListContextMenuItemsData(diagram, node.With(x => x.GetDiagramItem(diagram.RootItem.XRObject)).With(x => x.YieldToArray()), node);
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
		#endregion
	}
}
