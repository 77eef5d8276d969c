/*
 * Builds the menu for inserting vertical bands. Given an XRDiagramControl, it returns three items
 * for vertical header, vertical detail and vertical total, each running the diagram's InsertBand
 * command with the matching BandKind. It uses the same command as the horizontal band menu, so
 * only the BandKind parameter decides which band is inserted.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;


namespace DevExpress.Xpf.Reports.UserDesigner.Native  {
    public class InsertVerticalBandMenuItemsConverter : MenuItemsCreatorBase, IValueConverter {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            XRDiagramControl diagram = value as XRDiagramControl;
            // A null or non-diagram value yields null instead of an item array.
            if(diagram == null)
                return null;
            MenuItem[] itemPreset = new MenuItem[] {
                CreateMenuItem(diagram, ReportDesignerStringId.VerticalHeader, x => x.XRCommands.InsertBand, BandKind.VerticalHeader, @"Images/BandIcons/VerticalHeaderBand.png", @"Images/SVG/Bands/VerticalHeaderBand.svg"),
                CreateMenuItem(diagram, ReportDesignerStringId.VerticalDetail, x => x.XRCommands.InsertBand, BandKind.VerticalDetail, @"Images/BandIcons/VerticalDetailBand.png", @"Images/SVG/Bands/VerticalDetailBand.svg"),
                CreateMenuItem(diagram, ReportDesignerStringId.VerticalTotal, x => x.XRCommands.InsertBand, BandKind.VerticalTotal, @"Images/BandIcons/VerticalTotalBand.png", @"Images/SVG/Bands/VerticalTotalBand.svg"),
            };
            return itemPreset;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
