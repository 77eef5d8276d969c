/*
 * Builds the insert menu for a table in the report designer. Given an XRDiagramControl, it returns
 * five items: row above, row below, column to the left, column to the right, and a cell. Each item
 * pairs a localized label and a PNG/SVG icon with one of the diagram's table commands, plus a
 * parameter that gives the insert position.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;


namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class InsertTableItemMenuItemsConverter : MenuItemsCreatorBase, IValueConverter {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            XRDiagramControl diagram = value as XRDiagramControl;
            // Non-diagram values give null instead of a menu.
            if(diagram == null)
                return null;
            // Row items pass a RowInsertPosition and column items a CellInsertPosition to their
            // commands; the cell item passes null as its parameter.
            MenuItem[] itemPreset = new MenuItem[] {
                CreateMenuItem(diagram, ReportDesignerStringId.RowAbove, x => x.XRCommands.InsertTableRow, RowInsertPosition.Above, @"Images/Table/InsertRowAbove.png", @"Images/SVG/Table/InsertRowAbove.svg"),
                CreateMenuItem(diagram, ReportDesignerStringId.RowBelow, x => x.XRCommands.InsertTableRow, RowInsertPosition.Below, @"Images/Table/InsertRowBelow.png", @"Images/SVG/Table/InsertRowBelow.svg"),
                CreateMenuItem(diagram, ReportDesignerStringId.ColumnToLeft, x => x.XRCommands.InsertTableColumn, CellInsertPosition.Before, @"Images/Table/InsertColumnToLeft.png", @"Images/SVG/Table/InsertColumnToLeft.svg"),
                CreateMenuItem(diagram, ReportDesignerStringId.ColumnToRight, x => x.XRCommands.InsertTableColumn, CellInsertPosition.After, @"Images/Table/InsertColumnToRight.png", @"Images/SVG/Table/InsertColumnToRight.svg"),
                CreateMenuItem(diagram, ReportDesignerStringId.Cell, x => x.XRCommands.InsertTableCell, null, @"Images/Table/InsertCell.png", @"Images/SVG/Table/InsertCell.svg"),

            };

            return itemPreset;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
