/*
 * Wraps a report control as a diagram item and keeps its layout in step with the designer. The
 * base class creates one ReportElementLayoutProperties per item in its constructor, then binds it
 * to the wrapped XRObject during InitializeCore. Its nested controller sends layout adjustment and
 * layout updates through ReportElementDiagramItemHelper. The editable properties gain the
 * control's location, size and anchors.
 */
using System.Windows.Media;
using System.ComponentModel;
using System.Collections.Generic;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.Service.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.Toolbox;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    /// <summary>
    /// Adds nothing to its base; it only passes the in-place editing flag on.
    /// </summary>
    public abstract class SimpleXRControlDiagramItem : SimpleXRControlDiagramItemBase {
        protected SimpleXRControlDiagramItem(bool supportInplaceEditing) : base(supportInplaceEditing) {
        }
    }
    public abstract class SimpleXRControlDiagramItemBase : XRControlDiagramItem, IReportElementDiagramItem {
        public readonly ReportElementLayoutProperties LayoutProperties;
        protected SimpleXRControlDiagramItemBase(bool supportInplaceEditing) : base(supportInplaceEditing) {
            // The field is readonly, so this one instance is the one returned through the
            // interface below for the item's lifetime.
            LayoutProperties = new ReportElementLayoutProperties(this);
            SetLayoutProperties(this, LayoutProperties);
        }
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            // Four nested InjectProperty calls extend the base list, innermost first: location,
            // size, vertical anchor, then horizontal anchor. Each is tied to the XRControl
            // property whose name the lambda yields.
            return DiagramItemPropertyHelper.InjectProperty(DiagramItemPropertyHelper.InjectProperty(DiagramItemPropertyHelper.InjectProperty(DiagramItemPropertyHelper.InjectProperty(base.GetEditableProperties(), XRDiagramItemProperties.ControlLocationFProperty, ExpressionHelper.GetPropertyName<XRControl, PointFloat>(x => x.LocationFloat), false), XRDiagramItemProperties.ControlSizeFProperty, ExpressionHelper.GetPropertyName<XRControl, System.Drawing.SizeF>(x => x.SizeF), false), XRDiagramItemProperties.AnchorVerticalProperty, ExpressionHelper.GetPropertyName<XRControl, VerticalAnchorStyles>(x => x.AnchorVertical), false), XRDiagramItemProperties.AnchorHorizontalProperty, ExpressionHelper.GetPropertyName<XRControl, HorizontalAnchorStyles>(x => x.AnchorHorizontal), false);
        }
        ReportElementLayoutProperties IReportElementDiagramItem.LayoutProperties { get { return LayoutProperties; } }
        protected override XRDiagramItemControllerBase CreateXRItemController() {
            return new SimpleXRControlDiagramItemController(this);
        }
        protected override void InitializeCore() {
            base.InitializeCore();
            // Layout properties are bound to the wrapped XRObject only after the base
            // initialization has run.
            ReportElementLayoutPropertiesBinder.Bind(LayoutProperties, XRObject);
        }
        protected class SimpleXRControlDiagramItemController : XRControlDiagramItemController {
            public SimpleXRControlDiagramItemController(SimpleXRControlDiagramItemBase item) : base(item) {}
            protected new SimpleXRControlDiagramItemBase Item { get { return (SimpleXRControlDiagramItemBase)base.Item; } }
            internal override IAdjustment CreateLayoutAdjustment(Rect_Angle diagramBounds, IActualPaddingInfo actualPaddingInfo) {
                // The base adjustment is built first and passed to the helper, which combines it
                // with the item and diagram bounds.
                return ReportElementDiagramItemHelper.CreateControlAdjustment(Item, diagramBounds, base.CreateLayoutAdjustment(diagramBounds, actualPaddingInfo));
            }
            protected override void UpdateLayout() {
                // The control's own layout is updated before the base update runs.
                ReportElementDiagramItemHelper.UpdateControlLayout(Item);
                base.UpdateLayout();
            }
        }
    }
}
