/*
 * Helpers that tell whether a diagram item lies inside a vertical band and, for adorners, give the
 * vertical band offset.
 */
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Diagram.Core.Layout;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Adorners;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    internal static class VerticalBandExtensions {
        public static bool IsInVerticalBand(this DiagramItem diagramItem) {
            // The walk starts at the item itself and climbs through its parents. It stops below
            // any detail report band item, so an item inside a detail report nested in a vertical
            // band does not count as in one.
            var parents = diagramItem.Yield()
                .Flatten(x => !(x.ParentItem is DetailReportBandDiagramItem) && x.ParentItem != null ? x.ParentItem.Yield() : Enumerable.Empty<DiagramItem>());
            return parents.Any(x =>  x is VerticalBandDiagramItemBase);
        }
        public static double? GetVerticalBandOffset(this IXRAdorner adorner) {
            // Adorners outside a vertical band get null. Otherwise the offset comes from the
            // vertical bands container for the adorner's item.
            if(!adorner.IsInVerticalBand)
                return null;
            return VerticalBandsContainerDiagramItem.GetVerticalBandOffset(adorner.DiagramItem);
        }
    }
}
