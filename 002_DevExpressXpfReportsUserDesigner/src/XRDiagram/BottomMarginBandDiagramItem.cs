/*
 * Bottom margin band item whose band cannot be deleted.
 */
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class BottomMarginBandDiagramItem : BandDiagramItem {
        protected internal override bool CanDeleteBand { get { return false; } }
    }
}
