/*
 * A diagram container lays out a report's vertical bands side by side as columns, and a Band
 * subclass serves as its model, with a reference to the owning report. The container's component
 * collection wraps the report's vertical bands, and inserts and removes on that list are forwarded
 * to report.Bands. The controller sums the child widths into the inherited VerticalBandsWidth and
 * takes its height from BandHeight. It also reserves top padding while a band is selected in the
 * report explorer or when zoom changes. Horizontal scrolling in the templated scroll viewer
 * updates VerticalBandOffset, shifts the padding left and refreshes bounds, selection adorners and
 * rendering.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.InteractiveLayout.Native;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.Native.Serialization;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.CustomCommands;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraReports.UI;
using XRAdornerLayer = DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native.XRAdornerLayer;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class VerticalBandsContainerDiagramItem : BandDiagramItemBase {
		/// <summary>
		/// Runs the zoom-driven padding update through ExecuteAction instead of applying it inline
		/// in the event handler.
		/// </summary>
		private readonly ImmediateActionsManagerWithTimer actionManager = new ImmediateActionsManagerWithTimer();
		
		/// <summary>
		/// A list over the report's vertical bands whose insert and remove hooks also change
		/// report.Bands, so list edits change the report model.
		/// </summary>
		private class VerticalBandsCollectionWrapper : CollectionBase {
			private readonly IList<VerticalBand> verticalBands;
			private readonly XtraReportBase report;

			public VerticalBandsCollectionWrapper(XtraReportBase report, BandCollection ordinaryBands) {
				// ToList takes a snapshot, so vertical bands added to the report by other means
				// after construction do not appear in this list.
				this.verticalBands = report.VerticalBands.ToList();
				this.report = report;
				foreach(VerticalBand band in verticalBands)
					InnerList.Add(band);
			}

			/// <summary>
			/// The band leaves report.Bands before the inner list is updated, and values that are
			/// not a VerticalBand only reach the base call.
			/// </summary>
			protected override void OnRemove(int index, object value) {
				var verticalBand = value as VerticalBand;
				if(verticalBand != null)
					report.Bands.Remove(verticalBand);

				base.OnRemove(index, value);
			}
			protected override void OnInsert(int index, object value) {
				var verticalBand = value as VerticalBand;
				if(verticalBand != null) 
					report.Bands.Add(verticalBand);
				base.OnInsert(index, value);
			}
		}
		
		protected class VerticalBandsContainerController : BandDiagramItemBase.BandDiagramItemControllerBase {

			public VerticalBandsContainerController(VerticalBandsContainerDiagramItem item) : base(item) { }

			internal override LayoutTraits GetLayoutTraits() {
				return LayoutTraits.Create(Item, new VerticalBandsContainerLayoutBehavior());
			}

			internal override bool ActualCanResize {
				get { return base.ActualCanResize; }
			}

			/// <summary>
			/// Right and bottom boundaries get no adjustment behavior, and every other side
			/// disables out-of-bounds placement.
			/// </summary>
			internal override AdjustBoundaryBehavior GetAdjustBoundaryBehavior(Side side) {
				switch(side) {
					case Side.Right:
						return AdjustBoundaryBehavior.None;
					case Side.Bottom:
						return AdjustBoundaryBehavior.None;
				}
				return AdjustBoundaryBehavior.DisableOutOfBounds;
			}

			/// <summary>
			/// Only vertical band items may be dropped in, and All returns true for an empty
			/// sequence.
			/// </summary>
			internal override bool CanAddItemsCore(IEnumerable<IDiagramItem> items) {
				return items.All(x => x is VerticalBandDiagramItemBase);
			}

			internal override void ChildChanged(IDiagramItem child, ItemChangedKind kind) {
				if(kind == ItemChangedKind.BoundsInvalidated) {
					// Width is the sum of child widths: bands of 100, 150 and 50 give 300, and
					// every descendant inherits that value.
					var horizontalBandsWidth = Item.NestedItems.Select(x => x.Width).Sum();
					VerticalBandsContainerDiagramItem.SetVerticalBandsWidth(Item, horizontalBandsWidth);
				} else if(kind == ItemChangedKind.ReportExplorerObjectSelected) {
					// Reserves TopOffset divided by zoom above the bands while a band is selected
					// in the report explorer; at zoom 2 this is 10.5.
					Item.Padding = new Thickness(Item.ActualPadding.Left, TopOffset / Diagram.ZoomFactor, 0, 0);
				}
				else if(kind == ItemChangedKind.ReportExplorerObjectDeselected) {
					// Deselection removes only the reserved top space and keeps the left padding,
					// which carries the scroll offset.
					Item.Padding = new Thickness(Item.ActualPadding.Left, 0, 0, 0);
				}

				base.ChildChanged(child, kind);
			}
			
			/// <summary>
			/// Height is set from BandHeight before base layout runs, so the base pass sees the
			/// current height.
			/// </summary>
			protected override void UpdateLayout() {
				((FrameworkElement)Item).Height = Item.LayoutProperties.BandHeight;
				base.UpdateLayout();
			}
			protected internal override DevExpress.Diagram.Core.Native.IInputElement CreateInputElement(ItemInputElementKind kind) {
				return new BandDiagramItemInputElement(Item, kind);
			}
			protected VerticalBandsContainerDiagramItem Item {
				get { return (VerticalBandsContainerDiagramItem)base.Item; }
			}

			internal override IAdjustment CreateLayoutAdjustment(Rect_Angle diagramBounds, IActualPaddingInfo actualPaddingInfo) {
				var resultAdjustment = base.CreateLayoutAdjustment(diagramBounds, actualPaddingInfo);
				// The BandHeight adjustment reads the diagram bounds height lazily and is listed
				// ahead of the base adjustment.
				return new CombinedAdjustment(new IAdjustment[] {
					new DoubleAdjustment(Item, XRDiagramItemProperties.BandHeightProperty, () => diagramBounds.Rect.Height),
					resultAdjustment
				});
			}

			internal override void BeforeDelete(ITransaction transaction) {
				base.BeforeDelete(transaction);
				// Registers with the transaction the item's finder, a step that stores the item's
				// nested index map and a step that restores that map on the item found again.
				transaction.Execute(Item.GetFinder(),
					x => new { ItemFinder = x, Map = DiagramItemIndicesHelper.Store(x.FindItem()) },
					x => {
						DiagramItemIndicesHelper.Restore(x.ItemFinder.FindItem(), x.Map);
						return x.ItemFinder;
					});
			}

			/// <summary>
			/// Serializes the item now with the clone serializer. The returned function
			/// deserializes it and restores the stored indices later, and Single throws unless
			/// exactly one item comes back.
			/// </summary>
			internal override Func<IDiagramItem> CustomStore() {
				XRDiagramControl diagram = Diagram;
				var indexMap = DiagramItemIndicesHelper.Store(Item);
				var serializer = diagram.Controller.CloneSerializer;
				string serialized = serializer.Serialize(Item.YieldToArray());
				return () => {
					IDiagramItem restoredItem = Either.UnwrapException<UnknownItemKindException, IList<IDiagramItem>>(serializer.Deserialize(serialized, null)).Single();
					DiagramItemIndicesHelper.Restore(restoredItem, indexMap);
					return restoredItem;
				};
			}
		}

		/// <summary>
		/// Top padding in diagram units is this value divided by zoom, so on screen it stays 21 at
		/// any zoom factor.
		/// </summary>
		internal const double TopOffset = 21;
		private const string PART_ScrollViewer = "PART_ScrollViewer";

		private VerticalBandsScrollViewer scrollViewer;

		/// <summary>
		/// Both values are attached, read-only and inherited, so nested band items read them
		/// through the getters while only this class can set them through the keys.
		/// </summary>
		public static readonly DependencyProperty VerticalBandsWidthProperty;
		private static readonly DependencyPropertyKey VerticalBandsWidthPropertyKey;
		public static readonly DependencyProperty VerticalBandOffsetProperty;
		private static readonly DependencyPropertyKey VerticalBandOffsetPropertyKey;

		/// <summary>
		/// The container cannot be moved or receive drops but can be selected.
		/// </summary>
		static VerticalBandsContainerDiagramItem() {
			DependencyPropertyRegistrator<VerticalBandsContainerDiagramItem>.New()
				.RegisterAttachedReadOnly(d => GetVerticalBandsWidth(d), out VerticalBandsWidthPropertyKey, out VerticalBandsWidthProperty, 0d, frameworkOptions: FrameworkPropertyMetadataOptions.Inherits)
				.RegisterAttachedReadOnly(d => GetVerticalBandOffset(d), out VerticalBandOffsetPropertyKey, out VerticalBandOffsetProperty, 0d, frameworkOptions: FrameworkPropertyMetadataOptions.Inherits)
				.OverrideMetadata(DiagramItem.CanMoveProperty, false)
				.OverrideMetadata(DiagramItem.CanSelectProperty, true)
				.OverrideMetadata(AllowDropProperty, false)
				.OverrideDefaultStyleKey();
		}

		/// <summary>
		/// Forwards component collection changes to the parent's report explorer update, and a
		/// parent that is neither type fails the cast and throws.
		/// </summary>
		protected override void OnComponentsCollectionChanged(NotifyCollectionChangedEventArgs e) {
			var parentItem = ParentItem as XtraReportDiagramItem;
			if(parentItem != null)
				parentItem.UpdateReportExplorerItems(e);
			else
				((XRControlDiagramContainerBase)ParentItem).UpdateReportExplorerItems(e);
		}

		public static double GetVerticalBandsWidth(FrameworkElement d) {
			return (double)d.GetValue(VerticalBandsWidthProperty);
		}
		static void SetVerticalBandsWidth(FrameworkElement d, double value) {
			d.SetValue(VerticalBandsWidthPropertyKey, value);
		}

		public static double GetVerticalBandOffset(FrameworkElement d) {
			return (double)d.GetValue(VerticalBandOffsetProperty);
		}
		static void SetVerticalBandOffset(FrameworkElement d, double value) {
			d.SetValue(VerticalBandOffsetPropertyKey, value);
		}

		protected override bool ReverseItemsOrder {
			get { return false; }
		}

		/// <summary>
		/// Column layout places the nested bands side by side horizontally.
		/// </summary>
		public VerticalBandsContainerDiagramItem() {
			((IDiagramContainerBase)this).Layout = ContainerLayout.Columns;
		}

		public override void OnApplyTemplate() {
			base.OnApplyTemplate();

			// If the template lacks this part, the cast yields null and Do skips the subscription,
			// so scrolling never updates the offset.
			scrollViewer = GetTemplateChild(PART_ScrollViewer) as VerticalBandsScrollViewer;
			scrollViewer.Do(x => x.OffsetChanged += OnOffsetChanged);
		}

		protected override void OnAttachItem() { }
		protected override void OnDetachItem() { }
		/// <summary>
		/// A new wrapper is built on each call, so it reflects the report's vertical bands as they
		/// are at that moment.
		/// </summary>
		protected override IList<XRControl> GetComponentCollection() {
			VerticalBandsContainer verticalBandsContainer = ((VerticalBandsContainer)XRObject);
			XtraReportBase report = verticalBandsContainer.Owner;

			var ordinaryBands = report.Bands;
			VerticalBandsCollectionWrapper list = new VerticalBandsContainerDiagramItem.VerticalBandsCollectionWrapper(report, ordinaryBands);
			return ListAdapter<XRControl>.FromObjectList(list);
		}
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new VerticalBandsContainerController(this);
		}
		protected override void BindLayoutProperties() {
			BandLayoutPropertiesBinder.Bind(LayoutProperties, XRObject);
		}

		protected override void OnAttached(DiagramControl diagram) {
			base.OnAttached(diagram);
			// Subscribed here and removed in OnDetached, so a detached container no longer reacts
			// to that diagram's zoom.
			diagram.ZoomFactorChanged += OnZoomFactorChanged;
		}
		protected override void OnDetached(DiagramControl diagram) {
			diagram.ZoomFactorChanged -= OnZoomFactorChanged;
			base.OnDetached(diagram);
		}

		private void OnZoomFactorChanged(object sender, DiagramZoomFactorChangedEventArgs e) {
			actionManager.ExecuteAction(() => {
				// Space is reserved only when the container has bands: at zoom 1.5 this is 21 /
				// 1.5 = 14, and with no bands the top padding becomes 0.
				var padding = NestedItems.Any() ? TopOffset : 0;
				Padding = new Thickness(ActualPadding.Left, padding / e.NewValue, 0, 0);
			});
		}
		private void OnOffsetChanged(object sender, EventArgs e) {
			// Sets the offset before the adorner layer check, so nested items get the new offset
			// even if the method returns early.
			SetVerticalBandOffset(this, scrollViewer.HorizontalOffset);

			// SingleOrDefault throws if the diagram has more than one adorner layer, and a missing
			// or different layer leaves the padding untouched.
			var adorner = Report.Diagram.GetAdornerLayers().SingleOrDefault() as XRAdornerLayer;
			if(adorner == null) return;

			// A negative left padding shifts the bands left by the scroll amount: an offset of 40
			// moves them 40 units left.
			Padding = new Thickness(-scrollViewer.HorizontalOffset, ActualPadding.Top, 0, 0);
			// Invalidating each band's bounds reaches the controller's ChildChanged, which
			// recomputes the total width before the selection adorners are redrawn.
			NestedItems.ForEach(x => Report.Diagram.Controller.ItemChanged(x, ItemChangedKind.BoundsInvalidated));
			adorner.UpdateSelectionAdorners();
			Report.Diagram.InvalidateRenderLayer();
		}
	}

	/// <summary>
	/// Band model for the container, and Owner stays null until Initialize is called.
	/// </summary>
	public class VerticalBandsContainer : Band {
		private XtraReportBase owner;

		public void Initialize(XtraReportBase owner) {
			this.owner = owner;
		}
		
		public XtraReportBase Owner {
			get { return owner; }
		}

		internal override System.Drawing.RectangleF GetBounds(Band band, bool rotate) {	
			return base.GetBounds(band, rotate);
		}
		protected internal override int GetWeightingFactor() {
			return 499;
		}
	}

	/// <summary>
	/// A scroll viewer that ignores the mouse wheel and reports every scroll change through
	/// OffsetChanged.
	/// </summary>
	class VerticalBandsScrollViewer : ScrollViewer {
		protected override void OnMouseWheel(System.Windows.Input.MouseWheelEventArgs e) {}
		protected override void OnScrollChanged(ScrollChangedEventArgs e) {
			// Marking the event handled stops it from bubbling to outer scroll handlers before
			// OffsetChanged is raised.
			e.Handled = true;
			base.OnScrollChanged(e);
			OffsetChanged.Do(x => x(this, EventArgs.Empty));
		}
		public event EventHandler OffsetChanged;
	}
}
