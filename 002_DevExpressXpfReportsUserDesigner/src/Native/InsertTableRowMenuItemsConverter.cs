/*
 * Builds a two-item menu for inserting a table row above or below. Given an XRDiagramControl, it
 * uses the diagram's InsertTableRow command with RowInsertPosition.Above or Below as the
 * parameter. These are the same labels and icons as the first two entries of the table item insert
 * menu.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;


namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class InsertTableRowMenuItemsConverter : MenuItemsCreatorBase, IValueConverter {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            XRDiagramControl diagram = value as XRDiagramControl;
            // Anything other than a diagram returns null, and no items are built.
            if(diagram == null)
                return null;
            MenuItem[] itemPreset = new MenuItem[] {
                CreateMenuItem(diagram, ReportDesignerStringId.RowAbove, x => x.XRCommands.InsertTableRow, RowInsertPosition.Above, @"Images/Table/InsertRowAbove.png", @"Images/SVG/Table/InsertRowAbove.svg"),
                CreateMenuItem(diagram, ReportDesignerStringId.RowBelow, x => x.XRCommands.InsertTableRow, RowInsertPosition.Below, @"Images/Table/InsertRowBelow.png", @"Images/SVG/Table/InsertRowBelow.svg"),
            };
            return itemPreset;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
