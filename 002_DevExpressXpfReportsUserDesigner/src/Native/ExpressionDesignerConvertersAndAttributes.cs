/*
 * WPF value converters used by designer templates. RowSpanningCellToBorderThicknessConverter
 * chooses the border thickness of a table cell depending on whether and how it takes part in row
 * spanning. SeriesToToolTipVisibilityConverter returns its Diagram3DToolTip for charts whose
 * ShowToolTips setting is Diagram3D, and null otherwise; the matching markup extension returns a
 * new instance of it.
 */
using System;
using System.Linq;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Reports.Design.Native.Model;
using DevExpress.Xpf.Reports.Designer.Native.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraReports.Expressions;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class RowSpanningCellToBorderThicknessConverter : System.Windows.Markup.MarkupExtension, System.Windows.Data.IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// If any bound value is null or unset, the cell gets zero thickness.
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return new Thickness();
			var tableCell = (XRTableCellDiagramItem)values[1];
			// A cell spanning several rows draws left, top and right edges but no bottom.
			if(tableCell.RowSpan > 1)
				return new Thickness(1, 1, 1, 0);
			// values[0] is a flag; when it is true, the cell is checked against the table's
			// merged-cell entries.
			if((bool)values[0]) {
				// Cell to row to table: the table is the cell's grandparent item.
				var table = (XRTableDiagramItem)tableCell.ParentItem.ParentItem;
				XRTableCellDiagramItem mainCell =
					DevExpress.Internal.MayBe.With(table.MergedCells.Where(x => x.RowSpanningCell == tableCell).FirstOrDefault(), y => y.MainCell);
				if(mainCell != null) {
					var spanningCells = table.MergedCells.Where(x => x.MainCell == mainCell);
					// Highest row index among cells covered by the same main cell. Example: a main
					// cell spanning rows 2 to 4 gives maxIndex 4, so the cell in row 4 gets
					// (1,0,1,1) and the cell in row 3 gets (1,0,1,0).
					int maxIndex = spanningCells.Max(x => x.RowSpanningCell.XRObject.Row.Index);
					return new Thickness(1, 0, 1, tableCell.XRObject.Row.Index == maxIndex ? 1 : 0);
				}
			}
			// Default: right and bottom edges only.
			return new Thickness(0, 0, 1, 1);
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			// Returns itself, so the converter can be written directly as a markup extension in
			// XAML.
			return this;
		}
	}
	
	public class SeriesToToolTipVisibilityConverter : System.Windows.Data.IMultiValueConverter {
		public SuperTipControl Diagram3DToolTip { get; set; }
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue)) return null;
			ChartToolTip toolTipPosition = ChartToolTipPropertiesExtensions.GetShowToolTips((XRChartDiagramItem)values[0]);
			switch(toolTipPosition) {
				case ChartToolTip.Diagram3D: return Diagram3DToolTip;
				default: return null;
			}
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class SeriesToToolTipVisibilityConverterExtension : System.Windows.Markup.MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new SeriesToToolTipVisibilityConverter();
		}
	}
}
