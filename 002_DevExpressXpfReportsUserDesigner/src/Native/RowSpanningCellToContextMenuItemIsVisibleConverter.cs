/*
 * Returns true when none of the diagram's selected table cells spans rows, and also when no table
 * cells are selected, since All is true for an empty sequence. It returns null for anything that
 * isn't an XRDiagramControl. ProvideValue returns the instance itself for inline XAML use.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System;
	using System.Linq;
	using System.Globalization;
	using System.Windows.Data;
	using System.Windows.Markup;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

	public class RowSpanningCellToContextMenuItemIsVisibleConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var reportDiagram = value as XRDiagramControl;
			if(reportDiagram == null)
				return null;
			return reportDiagram.SelectedItems
				.OfType<XRTableCellDiagramItem>()
				.All(x => !x.IsRowSpanningCell);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}

		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
