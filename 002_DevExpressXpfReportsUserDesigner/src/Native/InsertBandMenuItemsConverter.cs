/*
 * Builds the Insert Band menu for the report designer. Given an XRDiagramControl, it returns seven
 * menu items, one per horizontal band kind, and each runs the diagram's InsertBand command with
 * its BandKind as the parameter. Localized labels and PNG/SVG icon pairs are resolved through
 * MenuItemsCreatorBase, which also lets the converter act as a markup extension.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;


namespace DevExpress.Xpf.Reports.UserDesigner.Native  {
    public class InsertBandMenuItemsConverter : MenuItemsCreatorBase, IValueConverter {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            XRDiagramControl diagram = value as XRDiagramControl;
            // A value that is not a diagram yields null instead of a menu.
            if(diagram == null)
                return null;
            // Items follow the vertical order of bands in a report: report header, page header,
            // group header, detail, group footer, page footer, report footer.
            MenuItem[] itemPreset = new MenuItem[] {
                CreateMenuItem(diagram, ReportDesignerStringId.ReportHeader, x => x.XRCommands.InsertBand, BandKind.ReportHeader, @"Images/BandIcons/ReportHeader.png", @"Images/SVG/Bands/ReportHeaderBand.svg"),
                CreateMenuItem(diagram, ReportDesignerStringId.PageHeader, x => x.XRCommands.InsertBand, BandKind.PageHeader,@"Images/BandIcons/PageHeader.png", @"Images/SVG/Bands/PageHeaderBand.svg"),
                CreateMenuItem(diagram, ReportDesignerStringId.GroupHeader, x => x.XRCommands.InsertBand, BandKind.GroupHeader, @"Images/BandIcons/GroupHeader.png", @"Images/SVG/Bands/GroupHeaderBand.svg"),
                CreateMenuItem(diagram, ReportDesignerStringId.Detail, x => x.XRCommands.InsertBand, BandKind.Detail, @"Images/BandIcons/DetailBand.png", @"Images/SVG/Bands/DetailBand.svg"),
                CreateMenuItem(diagram, ReportDesignerStringId.GroupFooter, x => x.XRCommands.InsertBand, BandKind.GroupFooter, @"Images/BandIcons/GroupFooter.png", @"Images/SVG/Bands/GroupFooterBand.svg"),
                CreateMenuItem(diagram, ReportDesignerStringId.PageFooter, x => x.XRCommands.InsertBand, BandKind.PageFooter, @"Images/BandIcons/PageFooter.png", @"Images/SVG/Bands/PageFooterBand.svg"),
                CreateMenuItem(diagram, ReportDesignerStringId.ReportFooter, x => x.XRCommands.InsertBand, BandKind.ReportFooter, @"Images/BandIcons/ReportFooter.png", @"Images/SVG/Bands/ReportFooterBand.svg"),
            };
            return itemPreset;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
