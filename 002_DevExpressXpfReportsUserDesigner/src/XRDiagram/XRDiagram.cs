/*
 * Exposes XtraCharts chart objects (diagrams, panes, axes and annotations) as child-element lists
 * for the report designer's diagram surface. It also supplies layout helpers and attached text
 * properties for diagram items. Each chart container overrides CreateElements and joins adapters
 * over the underlying chart object with ListAdapter.FromTwoLists. A derived container can call
 * base.CreateElements and wrap that result, as the swift plot and pane items do. XRDiagramList
 * reports a vertical or horizontal list layout from its Orientation property, and its controller
 * pairs that with a list layout behavior.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    using System;
    using System.Collections.Generic;
    using System.Windows;
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Diagram.Core.InteractiveLayout;
	using DevExpress.Diagram.Core.InteractiveLayout.Native;
	using DevExpress.Mvvm.Native;
	using DevExpress.Xpf.Diagram;
	using DevExpress.XtraCharts;
    using DevExpress.Xpf.Reports.UserDesigner.Native;

    public class ChartSwiftPlotDiagramDiagramItem : ChartXYDiagram2DDiagramItem {
        /// <summary>
        /// Starts from the XY 2D list of default pane and panes, then wraps it twice: first with
        /// the primary X and Y axes, then with the secondary axis collections. For the primary
        /// axes, the second delegate given to FromObject throws NotSupportedException, so assigning
        /// an axis through these adapters fails.
        /// </summary>
        internal override IList<ChartElement> CreateElements() {
            IList<ChartElement> elements = base.CreateElements();

            IList<SwiftPlotDiagramAxis> axes = ListAdapter<SwiftPlotDiagramAxis>.FromTwoLists(
                ListAdapter<SwiftPlotDiagramAxisX>.FromObject(() => XRObject.AxisX,
                    x => { throw new NotSupportedException(); }, null),
                ListAdapter<SwiftPlotDiagramAxisY>.FromObject(() => XRObject.AxisY,
                    x => { throw new NotSupportedException(); }, null));
            elements = ListAdapter<ChartElement>.FromTwoLists(axes, elements);

            IList<SwiftPlotDiagramAxis> secondaryAxes = ListAdapter<SwiftPlotDiagramAxis>.FromTwoLists(
                ListAdapter<SwiftPlotDiagramSecondaryAxisX>.FromObjectList(XRObject.SecondaryAxesX),
                ListAdapter<SwiftPlotDiagramSecondaryAxisY>.FromObjectList(XRObject.SecondaryAxesY));
            elements = ListAdapter<ChartElement>.FromTwoLists(secondaryAxes, elements);
            return elements;
        }

        /// <summary>
        /// The cast throws InvalidCastException if the wrapped chart object is not a
        /// SwiftPlotDiagram.
        /// </summary>
        public SwiftPlotDiagram XRObject {
            get { return (SwiftPlotDiagram)base.XRObject; }
        }
    }

    public class ChartXYDiagram2DDiagramItem : XRChartElementDiagramContainer {
        public XYDiagram2D XRObject {
            get { return (XYDiagram2D)base.XRObject; }
        }
        /// <summary>
        /// The default pane is a single-object adapter whose assignment delegate throws, while the
        /// Panes collection is adapted as a list.
        /// </summary>
        internal override IList<ChartElement> CreateElements() {
            IList<XYDiagramPane> panes = ListAdapter<XYDiagramPane>.FromObjectList(XRObject.Panes);
            IList<XYDiagramDefaultPane> defaultPane = ListAdapter<XYDiagramDefaultPane>.FromObject(
                () => XRObject.DefaultPane, x => { throw new NotSupportedException(); }, null);
            IList<ChartElement> result = ListAdapter<ChartElement>.FromTwoLists(defaultPane, panes);
            return result;
        }
    }

    public class ChartXYDiagram3DDiagramItem : XRChartElementDiagramContainer {
        public XYDiagram3D XRObject {
            get { return (XYDiagram3D)base.XRObject; }
        }
        /// <summary>
        /// Does not call base.CreateElements, so this 3D item exposes only its X and Y axes, with
        /// assignment through either adapter throwing NotSupportedException.
        /// </summary>
        internal override IList<ChartElement> CreateElements() {
            IList<ChartElement> elements = ListAdapter<ChartElement>.FromTwoLists(
                ListAdapter<AxisX3D>.FromObject(() => XRObject.AxisX,
                    x => { throw new NotSupportedException(); }, null),
                ListAdapter<AxisY3D>.FromObject(() => XRObject.AxisY,
                    x => { throw new NotSupportedException(); }, null));
            return elements;
        }
    }

    public class ChartXYDiagramPaneDiagramItem : XRChartElementDiagramContainer, IAnnotatedComponent {
        public XYDiagramPaneBase XRObject {
            get { return (XYDiagramPaneBase)base.XRObject; }
        }
        /// <summary>
        /// Assigned only in CreateElements, so it is null until that method has run at least once.
        /// </summary>
        internal XRAnnotationCollection<XYDiagramPaneBase, AnnotationCollection> AnnotationCollection { get; private set; }
        AnnotationCollection IAnnotatedComponent.Annotations { get { return XRObject.Annotations; } }
        ILockableCollection IAnnotatedComponent.LockableCollection { get { return AnnotationCollection; } }
        internal override IList<ChartElement> CreateElements() {
            // A new collection wrapping XRObject.Annotations is created on every call, with
            // AnnotationUpdater.UpdateAnnotations passed as its update callback; the same instance
            // is returned as the IAnnotatedComponent lockable collection.
            AnnotationCollection = new XRAnnotationCollection<XYDiagramPaneBase, AnnotationCollection>(XRObject.Annotations, AnnotationUpdater.UpdateAnnotations);
            // The annotations are joined with the container's base elements into one ChartElement
            // list.
            IList<ChartElement> items = ListAdapter<ChartElement>.FromTwoLists<Annotation, ChartElement>(AnnotationCollection, base.CreateElements());
            return items;
        }
    }

    public static class ReportElementDiagramItemHelper {
        /// <summary>
        /// Combines three adjustments: control location and control size, both read lazily from the
        /// parent item's relative rectangle for diagramBounds when the adjustment runs, plus the
        /// caller's own baseAdjustment.
        /// </summary>
        public static IAdjustment CreateControlAdjustment(IReportElementDiagramItem item, Rect_Angle diagramBounds, IAdjustment baseAdjustment) {
            return new CombinedAdjustment(
                new IAdjustment[] {
                    new PointAdjustment(item, XRDiagramItemProperties.ControlLocationProperty,
                        () => item.ParentItem().GetItemRelativeRect(diagramBounds.Rect).Location),
                    new SizeAdjustment(item, XRDiagramItemProperties.ControlSizeProperty,
                        () => item.ParentItem().GetItemRelativeRect(diagramBounds.Rect).Size),
                    baseAdjustment
                });
        }
        /// <summary>
        /// Pushes the stored ControlLocation and ControlSize back onto the item as its bounds, so
        /// the item's rectangle follows whatever those layout properties currently hold.
        /// </summary>
        public static void UpdateControlLayout(IReportElementDiagramItem item) {
            item.SetBounds(new System.Windows.Rect(item.LayoutProperties.ControlLocation, item.LayoutProperties.ControlSize));
        }
    }
    public abstract class TextItemAspect {
        public static readonly DependencyProperty IsTextItemProperty;
        public static readonly DependencyProperty TextProperty;
        public static readonly DependencyProperty IsMultilineProperty;
        public static readonly DependencyProperty LinesProperty;

        /// <summary>
        /// Registers four attached properties on DiagramItem: IsTextItem and IsMultiline default to
        /// false, Text and Lines default to null. Text and Lines carry change callbacks that copy
        /// each value into the other form.
        /// </summary>
        static TextItemAspect() {
            DevExpress.Mvvm.UI.Native.DependencyPropertyRegistrator<TextItemAspect>.New()
                .RegisterAttached<DiagramItem, bool>(x => GetIsTextItem(x), out IsTextItemProperty, false)
                .RegisterAttached<DiagramItem, string>(x => GetText(x), out TextProperty, null, (d, e) => OnTextChanged(d, e))
                .RegisterAttached<DiagramItem, bool>(x => GetIsMultiline(x), out IsMultilineProperty, false)
                .RegisterAttached<DiagramItem, string[]>(x => GetLines(x), out LinesProperty, null, (d, e) => OnLinesChanged(d, e));
        }
        /// <summary>
        /// Splits the new text into Lines only when the item is multiline; for a single-line item,
        /// Lines is left unchanged.
        /// </summary>
        static void OnTextChanged(DiagramItem d, DependencyPropertyChangedEventArgs e) {
            if(GetIsMultiline(d)) {
                SetLines(d, XtraReports.UI.XRConvert.StringToStringArray((string)e.NewValue));
            }
        }
        /// <summary>
        /// Gated on IsTextItem rather than IsMultiline: any text item gets its Text rebuilt from
        /// the joined Lines array.
        /// </summary>
        static void OnLinesChanged(DiagramItem d, DependencyPropertyChangedEventArgs e) {
            if(GetIsTextItem(d)) {
                SetText(d, XtraReports.UI.XRConvert.StringArrayToString((string[])e.NewValue));
            }
        }
        public static bool GetIsTextItem(DiagramItem d) { return (bool)d.GetValue(IsTextItemProperty); }
        public static void SetIsTextItem(DiagramItem d, bool value) { d.SetValue(IsTextItemProperty, value); }

        public static string GetText(DiagramItem d) { return (string)d.GetValue(TextProperty); }
        public static void SetText(DiagramItem d, string value) { d.SetValue(TextProperty, value); }

        public static bool GetIsMultiline(DiagramItem d) { return (bool)d.GetValue(IsMultilineProperty); }
        public static void SetIsMultiline(DiagramItem d, bool value) { d.SetValue(IsMultilineProperty, value); }

        public static string[] GetLines(DiagramItem d) { return (string[])d.GetValue(LinesProperty); }
        public static void SetLines(DiagramItem d, string[] value) { d.SetValue(LinesProperty, value); }
    }
    /// <summary>
    /// Container whose IDiagramContainerBase settings are fixed or derived: it is never a snap
    /// scope, never adjusts its bounds, and takes its list direction from Orientation.
    /// </summary>
    public abstract class XRDiagramList : XRControlDiagramContainerBase, IDiagramContainerBase {
        const OrientationKind DefaultOrientation = OrientationKind.Vertical;
        /// <summary>
        /// The explicit interface setters here and below ignore the assigned value, so these
        /// settings cannot be changed through the interface.
        /// </summary>
        bool IDiagramContainerBase.IsSnapScope { get { return false; } set { } }
        AdjustBoundaryBehavior IDiagramContainerBase.AdjustBoundsBehavior { get { return AdjustBoundaryBehavior.None; } set { } }
        ContainerLayout IDiagramContainerBase.Layout {
            // For example, Orientation set to Horizontal reports HorizontalList; any value other
            // than Vertical maps to HorizontalList.
            get { return Orientation == OrientationKind.Vertical ? ContainerLayout.VerticalList : ContainerLayout.HorizontalList; }
            set { }
        }
        public static readonly DependencyProperty OrientationProperty;
        /// <summary>
        /// Orientation defaults to Vertical, and a change to it calls NotifyLayoutChanged so the
        /// list re-lays its children. CanRotate is overridden to false, so list containers cannot
        /// be rotated.
        /// </summary>
        static XRDiagramList() {
            DevExpress.Mvvm.UI.Native.DependencyPropertyRegistrator<XRDiagramList>.New()
                .Register(d => d.Orientation, out OrientationProperty, DefaultOrientation, (d) => { d.NotifyLayoutChanged(); })
                .OverrideMetadata(DiagramItem.CanRotateProperty, false)
                .OverrideDefaultStyleKey();
        }
        protected XRDiagramList() : base(false) { }
        /// <summary>
        /// Supplies the list-specific controller, which decides the layout traits below.
        /// </summary>
        protected override XRDiagramItemControllerBase CreateXRItemController() {
            return new XRDiagramListController(this);
        }
        public OrientationKind Orientation {
            get { return (OrientationKind)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }
        protected class XRDiagramListController : XRControlDiagramContainerControllerBase {
            public XRDiagramListController(XRDiagramList item)
                : base(item) {
            }
            public new XRDiagramList Item { get { return (XRDiagramList)base.Item; } }
            /// <summary>
            /// Pairs the item, seen through its IDiagramContainerBase members, with a
            /// ListLayoutBehavior, so the Layout value derived from Orientation feeds the list
            /// arrangement.
            /// </summary>
            internal override LayoutTraits GetLayoutTraits() {
                return LayoutTraits.Create<IDiagramContainerBase>(Item, new ListLayoutBehavior());
            }
        }

    }
}
