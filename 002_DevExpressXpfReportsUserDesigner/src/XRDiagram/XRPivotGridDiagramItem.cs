/*
 * Presents a report pivot grid on the design surface and lets the user hover over and select its
 * individual fields, which are drawn as bricks inside the grid. Initialization mirrors the grid's
 * field list into a collection of field diagram items. It also hooks highlight and select
 * callbacks that hit-test field rectangles against the pointer. When a brick is created, each
 * field brick's rectangle is copied into its item, and the brick is marked hot or selected. Flag
 * changes go through one helper that then redraws the render layer. An inherited attached property
 * lets descendant items find their owning pivot grid item.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Diagram.Core.Native;
using System.Collections.ObjectModel;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UI.PivotGrid;
using DevExpress.XtraPivotGrid;
using DevExpress.Xpf.Diagram;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Printing;
using DevExpress.XtraReports.Design;
using DevExpress.XtraPrinting;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public partial class XRPivotGridDiagramItem : XRDiagramLogicRootItem {
        public static readonly DependencyProperty AreaProperty;
        /// <summary>
        /// This read-only attached property inherits down the element tree. The constructor sets it
        /// to the grid item itself, so GetPivotGridItem on any descendant returns the owning grid.
        /// </summary>
        public static readonly DependencyPropertyKey PivotGridItemPropertyKey;
        public static readonly DependencyProperty PivotGridItemProperty;

        public override ImageSource Icon {
            get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/XRPivotGrid.png", "Images/SVG/Controls/XRPivotGrid.svg"); }
        }

        protected override void InitializeCore() {
            base.InitializeCore();
            // The hover and selection hit tests use rectangles copied from these bricks, so they
            // follow the most recently created layout.
            XRObject.BrickCreated += (s, e) => {
                UpdateDrawInfos(e.Brick as PanelBrick);
            };
            // Components mirrors XRObject.Fields through the report factory, and BindDiagramItems
            // ties that collection to this item's Items.
            Components = XRObjectModelCollection<XRPivotGridFieldDiagramItem>.Create(
                ListAdapter<XRPivotGridField>.FromObjectList(XRObject.Fields), Report.Factory);
            XRObjectDiagramItem.BindDiagramItems(Components, Items);

            // The diagram calls these with pointer positions, so hovering and clicking inside the
            // grid can target individual fields.
            HighlightItemAtCallback = HighlightObjectAt;
            SelectItemAtCallback = SelectObjectAt;

            // Clears every hot flag on leave; otherwise the last hovered field would stay
            // highlighted.
            MouseLeave += (s, e) => {
                DoWithPivotGridFieldsAndInvalidate(x => x.IsFieldHot = false);
            };
        }
        public ObservableCollection<XRPivotGridFieldDiagramItem> Components { get; private set; }
        public void UpdateSelection() {
            // A field is flagged only when it is the diagram's primary selection; if the grid
            // itself or anything else is selected, every field's flag is cleared.
            var selectedPivotGridField = GetDiagram(this).PrimarySelection as XRPivotGridFieldDiagramItem;
            DoWithPivotGridFieldsAndInvalidate(
                x => x.IsFieldSelected = selectedPivotGridField != null && x == selectedPivotGridField);
        }
        void UpdateDrawInfos(PanelBrick brick) {
            if(brick == null)
                return;
            // Only design pivot bricks whose value is a Component are treated as fields; other
            // child bricks are skipped.
            foreach(var second in brick.Bricks) {
                var designPivotBrick = second as DesignPivotBrick;
                if(designPivotBrick == null || !(designPivotBrick.Value is Component))
                    continue;
                var pivotFieldBrickRect = second.Rect;
                var pivotGridFieldDiagramItem = (XRPivotGridFieldDiagramItem)Report.Factory.GetModel((PivotGridFieldBase)designPivotBrick.Value);
                // Rect is kept in document units; the hit tests convert it to pixels.
                pivotGridFieldDiagramItem.Rect = pivotFieldBrickRect;
                // Marking the brick carries the item's selection and hover state into what gets
                // drawn.
                if(pivotGridFieldDiagramItem.IsFieldSelected) {
                    designPivotBrick.MarkAsSelected();
                }
                if(pivotGridFieldDiagramItem.IsFieldHot) {
                    designPivotBrick.MarkAsHot();
                }
            }
        }
        Option<Cursor> HighlightObjectAt(Point point) {
            // The pointer is tested against each field's rectangle after conversion to pixels, so
            // overlapping fields can all become hot; no cursor override is returned.
            DoWithPivotGridFieldsAndInvalidate(x => x.IsFieldHot = GraphicsUnitConverter.DocToPixel(x.Rect).Contains(Convert.ToSingle(point.X), Convert.ToSingle(point.Y)));
            return Option<Cursor>.Empty;
        }
        DiagramItem SelectObjectAt(Point point) {
            var selectedModel = (XRPivotGridFieldDiagramItem)null;
            // If rectangles overlap, every matching field gets IsFieldSelected, but the last match
            // in Components is returned.
            foreach(var pivotGridFieldDiagramItem in Components) {
                if(GraphicsUnitConverter.DocToPixel(pivotGridFieldDiagramItem.Rect).Contains((float)point.X, (float)point.Y)) {
                    pivotGridFieldDiagramItem.IsFieldSelected = true;
                    selectedModel = pivotGridFieldDiagramItem;
                } else {
                    pivotGridFieldDiagramItem.IsFieldSelected = false;
                }
            }
            // When no field contains the point, the grid's own model is returned, so clicking
            // empty grid space selects the whole grid.
            return selectedModel ?? Report.Factory.GetModel(XRObject);
        }
        void DoWithPivotGridFieldsAndInvalidate(Action<XRPivotGridFieldDiagramItem> action) {
            foreach(var pivotGridFieldDiagramItem in Components) {
                action(pivotGridFieldDiagramItem);
            }
            // The first field is used to reach the diagram. With and Do skip null values, so when
            // there are no fields or no diagram, nothing is redrawn.
            Components.FirstOrDefault().With(x => GetDiagram(x).Do(y => y.InvalidateRenderLayer()));
        }
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            // Adds Area to the properties the designer lets the user edit for this item.
            return base.GetEditableProperties().Concat(XRDiagramItemProperties.AreaProperty.Yield());
        }
    }
    public partial class XRPivotGridDiagramItem {
        static XRPivotGridDiagramItem() {
            DependencyPropertyRegistrator<XRPivotGridDiagramItem>
                .New()
                .Register(d => d.Area, out AreaProperty, DevExpress.XtraPivotGrid.PivotArea.RowArea)
                .RegisterAttachedReadOnly(d => GetPivotGridItem(d), out PivotGridItemPropertyKey, out PivotGridItemProperty, default(XRPivotGridDiagramItem), FrameworkPropertyMetadataOptions.Inherits)
                .OverrideDefaultStyleKey();
        }
        public XRPivotGridDiagramItem() {
            // Setting the inherited value on itself makes this item the answer for lookups from
            // all of its descendants.
            SetPivotGridItem(this, this);
        }
        public PivotArea Area {
            get { return (PivotArea)GetValue(AreaProperty); }
            set { SetValue(AreaProperty, value); }
        }
        protected override XRDiagramItemControllerBase CreateXRItemController() {
            return new XRPivotGridDiagramItemController(this);
        }
        public static XRPivotGridDiagramItem GetPivotGridItem(DiagramItem d) {
            return (XRPivotGridDiagramItem)d.GetValue(PivotGridItemProperty);
        }
        static void SetPivotGridItem(DiagramItem d, XRPivotGridDiagramItem value) {
            d.SetValue(PivotGridItemPropertyKey, value);
        }
        protected internal override bool ShouldCreateSmartTag {
            get {
                return true;
            }
        }
        protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
            return new XRPivotGridSmartTagViewModel(reportModel);
        }
    }
    public partial class XRPivotGridDiagramItem {
        public new XRPivotGrid XRObject {
            get { return (XRPivotGrid)base.XRObject; }
        }
        protected class XRPivotGridDiagramItemController : XRDiagramLogicRootItemController {
            /// <summary>
            /// Copy and delete permissions come directly from the item's CanCopy and CanDelete
            /// properties.
            /// </summary>
            internal override bool CanCopyCore() {
                return Item.CanCopy;
            }
            internal override bool CanDeleteCore() {
                return Item.CanDelete;
            }
            public XRPivotGridDiagramItemController(XRPivotGridDiagramItem item) : base(item) {
            }
        }
    }
}
