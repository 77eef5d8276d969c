/*
 * Decides from three bound values whether an editor for selected table cells is enabled. The
 * values are a count, the list of selected cells and a multi-selectable flag. Any missing input
 * gives null.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Xpf.Diagram;
    using DevExpress.XtraReports.UI;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    public class SelectedCellsRowCountEditorEnabledConverter : MarkupExtension, IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
                return null;
            int count = (int)values[0];
            List<XRTableCell> selectedCells = (List<XRTableCell>)values[1];
            bool isSelectionMultiSelectable = (bool)values[2];
            // When the flag is set, only the count matters: a count of 3 gives true and a count of
            // 1 gives false.
            if(isSelectionMultiSelectable)
                return count > 1;
            else return (count > 1) && selectedCells.All(cell => cell.RowSpan > 1) && (selectedCells.GroupBy(cell => cell.RowSpan).Count() == 1);
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
