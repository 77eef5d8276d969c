/*
 * Base diagram item for report bands. It registers a read-only BandKind and a BandNestingLevel
 * property, copies the kind from the wrapped Band when initialized, attaches a band renderer and
 * binds layout properties inside a report update batch. Its nested input element turns a press
 * near the bottom edge, or the right edge of a vertical band, into a resize preview driven by a
 * BandResizeAdorner. The nested controller adds margin, header, border, ruler and smart-tag
 * adorners, each switched by an overridable check. It also queues a cross-band update through the
 * dispatcher whenever the band's bounds change.
 */
using DevExpress.Mvvm.Native;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Internal;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraReports.UI;
using IDiagramContainerBase = DevExpress.Diagram.Core.IDiagramContainerBase;
using IDiagramItem = DevExpress.Diagram.Core.IDiagramItem;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.Internal;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Xpf.Core;
using Rect = System.Windows.Rect;
using Rect_Angle = DevExpress.Diagram.Core.Native.Rect_Angle;
using ResizeMode = DevExpress.Diagram.Core.ResizeMode;
using IInputElement = DevExpress.Diagram.Core.Native.IInputElement;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class BandDiagramItemBase : XRControlDiagramContainerBase, IDiagramContainerBase, IDiagramItem {
		public readonly BandLayoutProperties LayoutProperties;
		/// <summary>
		/// Thickness of the strip along the bottom edge, or the right edge for vertical bands,
		/// where a press starts a band resize.
		/// </summary>
		const int resizeAreaWidth = 5;
		BandRendererBase renderer;
		public Band XRObject { get { return (Band)base.XRObject; } }
		public override ImageSource Icon { get { return XRDiagramRoot.GetBandIcon(BandKind, BandFactory.GetBandType(BandKind)); } }
		protected internal override bool ShouldCreateSmartTag { get { return true; } }
		ContainerLayout containerLayout;
		/// <summary>
		/// The layout properties object is created here and attached to this item, so derived
		/// BindLayoutProperties overrides have a target to fill.
		/// </summary>
		protected BandDiagramItemBase() : base(false) {
			LayoutProperties = new BandLayoutProperties(this);
			XRDiagramItemBase.SetLayoutProperties(this, LayoutProperties);
		}
		public static readonly DependencyProperty BandKindProperty;
		static readonly DependencyPropertyKey BandKindPropertyKey;
		/// <summary>
		/// Works in item-relative coordinates. A vertical band checks the right strip first and
		/// sets resizeMode to Right on a hit. Otherwise only the bottom test runs and resizeMode
		/// keeps its incoming value. Example: for a band 300 high, Y = 297 exceeds 300 - 5 = 295,
		/// so it returns true.
		/// </summary>
		internal bool IsResizeArea(Point itemPoint, ref ResizeMode resizeMode) {
			if (!Controller.ActualCanResize)
				return false;
			if (BandDiagramItemBaseExtensions.IsVerticalBand(this)) {
				if (itemPoint.X > ((IDiagramItem)this).Bounds().Width - resizeAreaWidth) {
					resizeMode = ResizeMode.Right;
					return true;
				}
			}
			return itemPoint.Y > ((IDiagramItem)this).Bounds().Height - resizeAreaWidth;
		}
		/// <summary>
		/// By default bands can't be moved, resized or copied and may shrink to zero size. Changing
		/// BandKind calls NotifyLayoutChanged, and BandNestingLevel starts at -1.
		/// </summary>
		static BandDiagramItemBase() {
			DependencyPropertyRegistrator<BandDiagramItemBase>.New()
				.RegisterReadOnly(d => d.BandKind, out BandKindPropertyKey, out BandKindProperty, BandKind.Detail, d => d.NotifyLayoutChanged())
				.Register(d => d.BandNestingLevel, out BandNestingLevelProperty, -1)
				.OverrideMetadata(DiagramItem.CanMoveProperty, false)
				.OverrideMetadata(DiagramItem.CanResizeProperty, false)
				.OverrideMetadata(FrameworkElement.MinHeightProperty, 0d)
				.OverrideMetadata(FrameworkElement.MinWidthProperty, 0d)
				.OverrideMetadata(DiagramItem.SelectionLayerProperty, new BandSelectionLayer())
				.OverrideMetadata(DiagramItem.CanCopyProperty, false);
		}
		/// <summary>
		/// BandKind is copied first so the later steps see the real kind. Any change to Components
		/// invalidates the diagram's render layer so the band redraws.
		/// </summary>
		protected override void InitializeCore() {
			base.InitializeCore();
			BandKind = XRObject.BandKind;
			Components.CollectionChanged += (s, e) => Report.Diagram.InvalidateRenderLayer();
			renderer = Report.CreateBandRenderer(XRObject, Report.XRObject);
			// Detail report bands and controls-container items still get a renderer object, but it
			// isn't registered as their render-layer renderer.
			if (!(this is DetailReportBandDiagramItem) && !(this is BandControlsContainerDiagramItem))
				DiagramControlWithRenderLayer.SetRenderer(this, renderer);
			// Binding runs between BeginUpdate and EndUpdate on the report, so the property
			// changes it makes are grouped into one update.
			Report.XRObject.BeginUpdate();
			BindLayoutProperties();
			Report.XRObject.EndUpdate();
			// CanDeleteBand is read only once, here; a later change to it doesn't reach CanDelete.
			CanDelete = CanDeleteBand;
		}
		/// <summary>
		/// Connects LayoutProperties to the band's XRObject; it runs inside the report update batch
		/// in InitializeCore.
		/// </summary>
		protected abstract void BindLayoutProperties();
		protected internal void SetBandKind(BandKind bandKind) {
			BandKind = bandKind;
		}
		public void InvalidateChild(DiagramItem diagramItem) {
			XRDiagramItemBase.InvalidateChildDiagramItem(this, diagramItem);
		}
		/// <summary>
		/// Bands get no anchors here; sub-bands override this to anchor to the bottom.
		/// </summary>
		protected override void BindAnchorsProperty() {
			Anchors = Sides.None;
		}
		internal override bool ClipToBoundsInternal() {
			return false;
		}
		/// <summary>
		/// Default selection layer for every band item, set in the static constructor. It casts the
		/// diagram to XRDiagramControl and the item to BandDiagramItemBase.
		/// </summary>
		protected class BandSelectionLayer : SelectionPartsLayerBase<BandSelectionAdorner> {
			protected override BandSelectionAdorner CreateAdornerElement(DiagramControl diagram, IDiagramItem item, bool isPrimarySelection) {
				return new BandSelectionAdorner((XRDiagramControl)diagram, (BandDiagramItemBase)item);
			}
		}
		protected internal class BandDiagramItemInputElement : DiagramItemInputElement {
			readonly BandDiagramItemBase item;
			public BandDiagramItemInputElement(BandDiagramItemBase item, ItemInputElementKind kind) : base(() => item, kind) {
				this.item = item;
			}
			/// <summary>
			/// A press outside the resize strip falls through to the default pointer handling. A
			/// press inside it enters a resize preview sized from the adorner, with no snapping and
			/// an empty completion callback.
			/// </summary>
			protected override InputState CreatePointerToolMousePressedState(IDiagramControl diagram, IMouseButtonArgs mouseArgs) {
				// Starting direction for the test; IsResizeArea only changes it to Right for a
				// vertical band's right edge.
				var resizeMode = ResizeMode.Bottom;
				if (item.IsResizeArea(item.GetRelativePosition(mouseArgs.Position), ref resizeMode)) {
					var bandKind = item.GetRealBandKind();
					var resizeAdorner = ((DiagramControl)diagram).CreateAdorner(new BandResizeAdorner((XRDiagramControl)diagram, bandKind, resizeMode));
					// Bottom-resizing a vertical band stretches the preview across the whole
					// parent. It starts at the parent's left edge, at this band's top and height,
					// and its width is the sum of all sibling widths: three 100-wide bands give a
					// 300-wide preview.
					if(item is VerticalBandDiagramItemBase && resizeMode == ResizeMode.Bottom) {
						var parentBounds = item.ParentItem.DiagramBounds();
						double barBandWidth = item.ParentItem.NestedItems.Select(x => x.Width).Sum();
						resizeAdorner.Bounds = new Rect(new Point(parentBounds.Left,
							((IDiagramItem)item).DiagramBounds().Top), new Size(barBandWidth, ((IDiagramItem)item).DiagramBounds().Height));
					} else {
						resizeAdorner.Bounds = ((IDiagramItem)item).DiagramBounds();
					}
					return ResizeState.CreateResizePreviewState(diagram, resizeMode, mouseArgs,
						SizeInfo.Create(resizeAdorner.AsNew(), Item, resizeMode, diagram).YieldToArray(),
						_ => SnapInfo.Empty, mouseArgs.ChangedButton, () => { }, 0);
				}
				return base.CreatePointerToolMousePressedState(diagram, mouseArgs);
			}
		}
		protected abstract class BandDiagramItemControllerBase : XRControlDiagramContainerControllerBase {
			/// <summary>
			/// Stops OnBoundsChangedCore from re-entering while it is already queuing a cross-band
			/// update.
			/// </summary>
			readonly Locker updateBandBoundsLocker = new Locker();
			BandDiagramItemBase Item { get { return (BandDiagramItemBase)base.Item; } }
			protected BandDiagramItemControllerBase(BandDiagramItemBase item)
				: base(item) {
			}
			internal override bool CanDeleteCore() {
				return base.CanDeleteCore();
			}
			protected internal override IInputElement CreateInputElement(ItemInputElementKind kind) {
				return new BandDiagramItemInputElement(Item, kind);
			}
			/// <summary>
			/// The cross-band update is posted with BeginInvoke, so it runs after the current
			/// bounds change has been handled, not inside it.
			/// </summary>
			internal override void OnBoundsChangedCore(Rect_Angle oldBounds, Rect_Angle newBounds) {
				base.OnBoundsChangedCore(oldBounds, newBounds);
				updateBandBoundsLocker.DoLockedActionIfNotLocked(() => {
					Item.Dispatcher.BeginInvoke((Action)(() => LayoutBehaviorHelper.UpdateCrossBands(Item.Report)));
				});
			}
			/// <summary>
			/// Adds to the base related items each cross-band control whose start band and end band
			/// are both this band.
			/// </summary>
			internal override IEnumerable<IDiagramItem> GetRelatedItems(IMeasuredDiagram measuredDiagram) {
				var crossBands = RootItem.DesiredNestedItems(measuredDiagram).OfType<XRCrossBandControlDiagramItem>().Where(x => x.StartBand == Item && x.EndBand == Item);
				return base.GetRelatedItems(measuredDiagram).Concat(crossBands);
			}
			/// <summary>
			/// Adorners are built in a fixed order: margins as a background, the header on the
			/// vertical ruler and made topmost, the border, two vertical ruler layers, then the
			/// smart tag if ShouldCreateSmartTag allows it.
			/// </summary>
			protected internal override IEnumerable<IAdorner> CreateAdorners() {
				var diagram = XRDiagramItemBase.GetDiagram(Item);
				var adorners = base.CreateAdorners();
				if(NeedToCreateMarginsAdorner())
					adorners = adorners.Concat(diagram.CreateBackgroundAdorner(new BandMarginAdorner(Item)).Yield());
				if(NeedToCreateHeaderAdorner()) {
					// Bottom padding is -1 for every band except the bottom margin, which gets 0.
					var innerHeaderAdorner = new BandHeaderAdorner(Item, diagram) {
						Padding = new Thickness(0, 0, 0, Item.BandKind == BandKind.BottomMargin ? 0 : -1),
						BandKind = Item.BandKind,
					};
					// The vertical bands container shows a fixed localized title. Other bands bind
					// their header name one-way to ControlName.
					if(Item is VerticalBandsContainerDiagramItem)
						innerHeaderAdorner.BandName = ReportDesignerStringId.VerticalBands.GetString();
					else
						innerHeaderAdorner.SetBinding(BandHeaderAdorner.BandNameProperty, new Binding(XRComponentDiagramItemBase.ControlNameProperty.Name) { Source = Item, Mode = BindingMode.OneWay });
					innerHeaderAdorner.SetBinding(BandHeaderAdorner.BandNestingLevelProperty, new Binding(BandNestingLevelProperty.Name) { Source = Item, Mode = BindingMode.OneWay });
					innerHeaderAdorner.SetBinding(BandHeaderAdorner.MaxBandNestingLevelProperty, new Binding(XRDiagramControl.MaxBandNestingLevelProperty.Name) { Source = diagram, Mode = BindingMode.OneWay });
					innerHeaderAdorner.SetBinding(BandHeaderAdorner.HeaderLevelWidthProperty, new Binding(XRDiagramControl.BandHeaderLevelWidthProperty.Name) { Source = diagram, Mode = BindingMode.OneWay });
					// The gap between the header and the band follows the diagram's ruler width.
					innerHeaderAdorner.SetBinding(BandHeaderAdorner.BandPanelGapProperty, new Binding() { Path = new PropertyPath(XRDiagramControl.RulerWidthProperty), Source = diagram, Mode = BindingMode.OneWay });
					// For the vertical bands container the header is disabled, and its ruler
					// offset follows the header level width.
					if(Item is VerticalBandsContainerDiagramItem) {
						innerHeaderAdorner.IsEnabled = false;
						innerHeaderAdorner.SetBinding(BandHeaderAdorner.RulerScaleOffsetProperty, new Binding(XRDiagramControl.BandHeaderLevelWidthProperty.Name) { Source = diagram, Mode = BindingMode.OneWay });
					}
					adorners = adorners.Concat(new[] { diagram.CreateVRulerAdorner(innerHeaderAdorner).MakeTopmostEx() });
				}
				if(NeedToCreateBandBorderAdorner())
					adorners = adorners.Concat(diagram.CreateAdorner(new BandBorderAdorner(Item)).Yield());
				if(NeedToCreateRulerAdorner())
					adorners = adorners.Concat(new[] { diagram.CreateVRulerAdorner(new XRVerticalRulerScale(diagram)), diagram.CreateVRulerAdorner(new XRVerticalRulerScaleBackground(diagram)) });
				if(!Item.ShouldCreateSmartTag)
					return adorners;
				return adorners.Concat(diagram.CreateAdorner(new XRControlSmartTagAdorner(Item)).Yield());
			}
			protected virtual bool NeedToCreateMarginsAdorner() {
				return true;
			}
			/// <summary>
			/// Right edge: no boundary adjustment. Bottom edge: auto-adjust. Left and top edges:
			/// moves are denied.
			/// </summary>
			internal override AdjustBoundaryBehavior GetAdjustBoundaryBehavior(Side side) {
				switch(side) {
					case Side.Right:
						return AdjustBoundaryBehavior.None;
					case Side.Bottom:
						return AdjustBoundaryBehavior.AutoAdjust;
				}
				return AdjustBoundaryBehavior.DenyMove;
			}
			protected internal virtual bool NeedToCreateBandBorderAdorner() {
				return true;
			}
			protected virtual bool NeedToCreateRulerAdorner() {
				return true;
			}
			protected virtual bool NeedToCreateHeaderAdorner() {
				return true;
			}
		}
		/// <summary>
		/// The collapsed flag is kept through XRDiagramItemBase accessors on this item, not in a
		/// field.
		/// </summary>
		public bool Collapsed {
			get { return XRDiagramItemBase.GetBandCollapsed(this); }
			set { XRDiagramItemBase.SetBandCollapsed(this, value); }
		}
		protected internal virtual bool CanDeleteBand { get { return true; } }
		#region IDiagramContainerBase
		/// <summary>
		/// The setters in this region ignore the value: bands always report a snap scope and
		/// auto-adjusted bounds. Only Layout stores what it is given.
		/// </summary>
		bool IDiagramContainerBase.IsSnapScope {
			get { return true; }
			set { ; }
		}
		AdjustBoundaryBehavior IDiagramContainerBase.AdjustBoundsBehavior {
			get { return AdjustBoundaryBehavior.AutoAdjust; }
			set { ; }
		}
		ContainerLayout IDiagramContainerBase.Layout {
			get { return containerLayout; }
			set { containerLayout = value; }
		}
		/// <summary>
		/// Can only be set inside this class, from the XRObject in InitializeCore or through
		/// SetBandKind.
		/// </summary>
		public BandKind BandKind {
			get { return (BandKind)GetValue(BandKindProperty); }
			private set { SetValue(BandKindPropertyKey, value); }
		}
		#endregion
		#region BandNestingLevel
		public static readonly DependencyProperty BandNestingLevelProperty;
		/// <summary>
		/// Starts at -1; header adorners bind to it one-way.
		/// </summary>
		public int BandNestingLevel {
			get { return (int)GetValue(BandNestingLevelProperty); }
			set { SetValue(BandNestingLevelProperty, value); }
		}
		#endregion
	}
}
