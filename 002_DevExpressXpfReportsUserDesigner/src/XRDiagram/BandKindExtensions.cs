/*
 * Classifies band kinds. IsVerticalBand is true only for VerticalHeader, VerticalDetail and
 * VerticalTotal. The two leveled checks test membership in BandLayoutProperties.LeveledBandKinds,
 * one for a band's kind and one for a bare kind.
 */
using System;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public static class BandKindExtensions {
        public static bool IsVerticalBand(this BandKind bandKind) {
            switch (bandKind) {
                case BandKind.VerticalHeader:
                case BandKind.VerticalDetail:
                case BandKind.VerticalTotal:
                    return true;
                default:
                    return false;
            }
        }
        internal static bool IsLeveledBand(this Band band) {
            return BandLayoutProperties.LeveledBandKinds.Contains(band.BandKind);
        }
        internal static bool IsLeveledBandKind(this BandKind bandKind) {
            return BandLayoutProperties.LeveledBandKinds.Contains(bandKind);
        }
    }
}
