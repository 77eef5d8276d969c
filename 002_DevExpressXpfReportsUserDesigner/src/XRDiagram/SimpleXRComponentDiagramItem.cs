/*
 * Defines base diagram items for report components that stay fixed on the design surface: they
 * cannot be copied, moved or resized, but can still be deleted. The constructor installs an empty
 * selection layer. The static constructor overrides the capability defaults once for the whole
 * class.
 */
using System;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public abstract class SimpleXRComponentDiagramItem : XRComponentDiagramItem { }
    public abstract partial class XRComponentDiagramItem : XRComponentDiagramItemBase {
        protected XRComponentDiagramItem() {
            SelectionLayer = new EmptySelectionLayer();
        }
        protected override XRDiagramItemControllerBase CreateXRItemController() {
            // Returns the plain base controller; subclasses such as the pivot grid item override
            // this to supply their own.
            return new XRDiagramItemControllerBase(this);
        }
    }
    public partial class XRComponentDiagramItem {
        static XRComponentDiagramItem() {
            DependencyPropertyRegistrator<XRComponentDiagramItem>
                .New()
                .OverrideMetadata(FrameworkElement.DefaultStyleKeyProperty, (Action<XRComponentDiagramItem>)null)
                .OverrideMetadata(DiagramItem.CanCopyProperty, false, null)
                .OverrideMetadata(DiagramItem.CanMoveProperty, false, null)
                .OverrideMetadata(DiagramItem.CanResizeProperty, false, null)
                .OverrideMetadata(DiagramItem.CanDeleteProperty, true, null);
        }
    }
}
