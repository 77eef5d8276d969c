/*
 * Resolves the band kind that a band diagram item actually stands for, so vertical-band checks
 * also work for container items.
 */
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public static class BandDiagramItemBaseExtensions {
        public static bool IsVerticalBand(this BandDiagramItemBase band) {
            var bandKind = band.GetRealBandKind();
            return bandKind.IsVerticalBand();
        }
        public static BandKind GetRealBandKind(this BandDiagramItemBase band) {
            var vertical = band as VerticalBandsContainerDiagramItem;
            if(vertical != null)
                return vertical.BandKind;
            var bandControl = band as BandControlsContainerDiagramItem;
            if(bandControl != null)
                return ((BandControlsContainerDiagramItem)band).OwnerBandItem.BandKind;
            return band.BandKind;
        }
    }
}
