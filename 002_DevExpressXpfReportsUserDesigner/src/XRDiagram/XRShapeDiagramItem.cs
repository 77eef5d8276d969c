/*
 * Diagram item for a report shape that adds Ctrl+drag rotation to the normal pointer handling. A
 * custom controller supplies an input element whose mouse-pressed state watches pointer movement.
 * If Ctrl alone is held once the drag threshold is passed, the state switches to a rotation state.
 * Otherwise it starts the standard drag or pointer drag. While rotating, each move recomputes
 * XRShape.Angle from the angle between the pointer and the press point, then redraws the render
 * layer. Shape and Angle are also exposed as editable properties.
 */
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Xpf.Utils;
using DevExpress.XtraReports.UI;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.UI.Native;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using System;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class XRShapeDiagramItem : SimpleXRControlDiagramItemBase {
        static XRShapeDiagramItem() {
            DependencyPropertyRegistrator<XRShapeDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }

        public XRShapeDiagramItem() : base(false) { }
        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/XRShape.png", "Images/SVG/Controls/XRShape.svg"); } }
        public new XRShape XRObject { get { return (XRShape)base.XRObject; } }
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            // Shape is appended to the end of the base properties, and Angle is injected among
            // them.
            return base.GetEditableProperties().Concat(LinqExtensions.Yield(XRDiagramItemProperties.ShapeProperty))
                       .InjectProperty(XRDiagramItemProperties.AngleProperty);
        }
        /// <summary>
        /// Supplying this controller is what routes mouse input for shapes through the
        /// rotation-aware input element.
        /// </summary>
        protected override XRDiagramItemControllerBase CreateXRItemController() {
            return new XRShapeDiagramItemController(this);
        }
        protected class XRShapeDiagramItemController : SimpleXRControlDiagramItemController {
            public XRShapeDiagramItemController(XRShapeDiagramItem item) : base(item) { }
            protected new XRShapeDiagramItem Item { get { return (XRShapeDiagramItem)base.Item; } }
            protected internal override DevExpress.Diagram.Core.Native.IInputElement CreateInputElement(ItemInputElementKind kind) {
                // The item is passed as a lambda, so the input element resolves it whenever it is
                // needed instead of holding a reference.
                return new XRShapeDiagramItemInputElement(() => Item, kind);
            }
            protected class XRShapeDiagramItemInputElement : DiagramItemInputElement {
                public XRShapeDiagramItemInputElement(Func<IDiagramItem> getItem, ItemInputElementKind kind) : base(getItem, kind) { }

                protected new XRShapeDiagramItem Item { get { return (XRShapeDiagramItem)base.Item; } }
                protected override InputState CreatePointerToolMousePressedState(IDiagramControl diagram, IMouseButtonArgs mouseArgs) {
                    // The cursor is built from the hit info and pointer cursor at the press
                    // position. The custom pressed state then replaces the default one.
                    var cursor = new DiagramCursor(mouseArgs.Position, GetHitInfo(mouseArgs.Position), GetPointerToolCursor(diagram, mouseArgs.Position, mouseArgs));
                    return new XRShapeDiagramItemMouseActiveInputState(this, diagram, cursor, mouseArgs);
                }
                class XRShapeDiagramItemMouseActiveInputState : MouseActiveInputState {
                    readonly XRShapeDiagramItemInputElement inputElement;
                    readonly IMouseButtonArgs mouseArgs;
                    /// <summary>
                    /// The press point is used both as the origin for the drag threshold and as the
                    /// pivot reference for rotation.
                    /// </summary>
                    readonly Point startPosition;
                    readonly int startRotationAngle;
                    public XRShapeDiagramItemMouseActiveInputState(XRShapeDiagramItemInputElement inputElement, IDiagramControl diagram, DiagramCursor cursor, IMouseButtonArgs mouseArgs)
                        : base(diagram, cursor, mouseArgs.ChangedButton) {
                        this.inputElement = inputElement;
                        this.mouseArgs = mouseArgs;
                        this.startPosition = mouseArgs.Position;
                        this.startRotationAngle = inputElement.Item.XRObject.Angle;

                    }
                    protected new XRDiagramControl Diagram { get { return (XRDiagramControl)diagram; } }

                    /// <summary>
                    /// Reached when the button is released before any drag starts. The element's
                    /// normal mouse-up handler runs, and then the state exits.
                    /// </summary>
                    protected override InputState MouseUp(IMouseButtonArgs mouseArgs) {
                        inputElement.GetMouseUpHandler(mouseArgs)(Diagram, mouseArgs);
                        return Escape(mouseArgs);
                    }
                    protected override InputResult MouseMove(IMouseArgs mouseArgs) {
                        // Ctrl alone, with no other modifier, switches to rotation once the pointer
                        // has moved at least MinDragDistance.
                        if(mouseArgs.Modifiers == ModifierKeys.Control && MathHelper.IsDragGesture(mouseArgs.Position, startPosition, Diagram.MinDragDistance)) {
                            // The rotation state gets a cursor fixed at the press point, with a
                            // no-op hit handler and the hand drag preview cursor.
                            return new RotateXRShapeInputState(Diagram, inputElement.Item, new DiagramCursor(startPosition, _ => { }, x => x.HandDragPreview), button, startPosition)
                                .AsHandled();
                        }
                        // Any modifier combination other than Ctrl alone, such as Ctrl+Shift or no
                        // modifier, falls through to normal dragging. A drag action returned by
                        // StartDrag ends this state. Otherwise a pointer drag state is tried, and
                        // the state escapes if that returns null.
                        if(MathHelper.IsDragGesture(mouseArgs.Position, startPosition, Diagram.MinDragDistance) && mouseArgs.Modifiers != ModifierKeys.Control) {
                            var dragAction = inputElement.StartDrag(diagram, mouseArgs, startPosition, button);
                            if(dragAction != null)
                                return Escape(mouseArgs).AsHandled(dragAction);
                            return (inputElement.StartPointerDrag(diagram, mouseArgs, startPosition, button) ?? Escape(mouseArgs)).AsHandled();
                        }
                        // Below the drag threshold, the move is handled as the base state handles
                        // it.
                        return base.MouseMove(mouseArgs);
                    }
                    /// <summary>
                    /// Rotates relative to the angle the shape had when this state began, so each
                    /// move sets an absolute angle and does not add to the previous move's result.
                    /// </summary>
                    class RotateXRShapeInputState : MouseActiveInputState {
                        readonly XRShapeDiagramItem diagramItem;
                        readonly Point startPosition;
                        readonly int startRotationAngle;

                        public RotateXRShapeInputState(XRDiagramControl diagram, XRShapeDiagramItem diagramItem, DiagramCursor cursor, MouseButtonKind button, Point startPosition)
                            : base(diagram, cursor, button) {
                            this.diagramItem = diagramItem;
                            this.startPosition = startPosition;
                            // Captured once, when the state is created; every later move computes
                            // its angle from this value.
                            this.startRotationAngle = diagramItem.XRObject.Angle;
                        }
                        protected new XRDiagramControl Diagram { get { return (XRDiagramControl)diagram; } }

                        protected override InputResult MouseMove(IMouseArgs mouseArgs) {
                            // Selects the shape on every move, so the rotated item stays the
                            // selected one.
                            diagram.SelectItem(diagramItem);
                            // The computed angle is subtracted from the starting angle, with any
                            // fraction dropped by the int cast. For example, a starting angle of
                            // 30 and a computed angle of 45 give -15.
                            diagramItem.XRObject.Angle = startRotationAngle - (int)MathHelper.GetAngle(mouseArgs.Position, startPosition);
                            // The angle is changed on the report object directly, so the render
                            // layer is invalidated to redraw the shape.
                            Diagram.InvalidateRenderLayer();
                            return base.MouseMove(mouseArgs);
                        }
                        protected override InputState MouseUp(IMouseButtonArgs mouseArgs) {
                            // Releasing the button leaves the last angle in place and exits
                            // rotation.
                            return Escape(mouseArgs);
                        }
                    }
                }
            }
        }

        protected internal override bool ShouldCreateSmartTag { get { return true; } }
        protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
            return new XRShapeSmartTagViewModel(reportModel);
        }
    }
}
