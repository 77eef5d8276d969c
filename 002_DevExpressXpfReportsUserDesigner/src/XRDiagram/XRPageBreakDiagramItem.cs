/*
 * Shows a report page break on the design surface as a diagram item that stretches horizontally,
 * cannot be resized and has no smart tag. The typed XRObject accessor casts the underlying object
 * to a page break, and the icon comes from the designer image loader.
 */
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.XtraReports.UI;
using System.Windows.Media;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public partial class XRPageBreakDiagramItem : SimpleXRControlDiagramItemBase {
        public XRPageBreakDiagramItem()
            : base(false) {
        }
        protected override void BindAnchorsProperty() {
            // Anchoring to both the left and right sides keeps the break spanning the width of its
            // container as that width changes.
            Anchors = Sides.Left | Sides.Right;
        }
        public new XRPageBreak XRObject {
            get { return (XRPageBreak)base.XRObject; }
        }
        public override ImageSource Icon {
            get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/XRPageBreak.png", "Images/SVG/Controls/XRPageBreak.svg"); }
        }
    }
    public partial class XRPageBreakDiagramItem {
        static XRPageBreakDiagramItem() {
            DependencyPropertyRegistrator<XRPageBreakDiagramItem>
                .New()
                .OverrideMetadata(CanResizeProperty, false, null)
                .OverrideDefaultStyleKey();
        }
        protected internal override bool ShouldCreateSmartTag { get { return false; } }
    }
}
