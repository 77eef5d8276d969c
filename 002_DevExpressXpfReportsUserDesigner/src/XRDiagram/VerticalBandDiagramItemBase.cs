/*
 * Provides the base diagram item for vertical bands and ties its layout size to the report band's
 * SizeF. The constructor creates a layout-properties object, and BindLayoutProperties pushes that
 * object's size one way into the report object, so a resize in the diagram writes through to the
 * band. A nested controller adds border, header and smart tag adorners, turns off the ruler,
 * header and margins adorners, and sets the item's bounds to the layout size. For interactive
 * layout, the controller combines a size adjustment with a bounds adjustment that pins the band to
 * its parent's top. A layout behavior stretches table-of-contents and page-break children across
 * the band and passes measuring to the generic container behavior.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using System.Windows.Data;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraReports.UI;

using DevExpress.Mvvm.UI.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class VerticalBandDiagramItemBase : BandDiagramItemBase {
		static VerticalBandDiagramItemBase() {
			// Enables resizing by default for every vertical band item and gives the type its own
			// default style key.
			DependencyPropertyRegistrator<VerticalBandDiagramItemBase>.New()
#pragma warning disable DX0002
				.OverrideDefaultStyleKey()
#pragma warning restore DX0002
				.OverrideMetadata(CanResizeProperty, true,null)
			;
		}
		/// <summary>
		/// Holds the size the diagram layout works with. It is created in the constructor and bound
		/// to the report object in BindLayoutProperties.
		/// </summary>
		public readonly VerticalBandLayoutProperties LayoutProperties;
		protected override bool ReverseItemsOrder {
			get {
				return false;
			}
		}
		public VerticalBandDiagramItemBase() {
			LayoutProperties = new VerticalBandLayoutProperties(this);
			SetLayoutProperties(this, LayoutProperties);
		}
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			return base.GetEditableProperties().InjectProperty(XRDiagramItemProperties.VerticalBandSizeFProperty, "SizeF");
		}
		protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
			return new BandSmartTagViewModel(reportModel);
		}
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new VerticalBandController(this);
		}
		protected override IList<XRControl> GetComponentCollection() {
			return ListAdapter<XRControl>.FromObjectList(XRObject.Controls);
		}
		protected override void BindLayoutProperties() {
			// The size is read before binding so that it can serve both as the binding's fallback
			// and as the first layout value. With OneWayToSource, the binding only writes layout
			// changes into XRObject.SizeF and never reads it back.
			System.Drawing.SizeF sizeF = XRObject.SizeF;
			BindingOperations.SetBinding(LayoutProperties, VerticalBandLayoutProperties.VerticalBandSizeFProperty,
				new Binding(BindableBase.GetPropertyName(() => XRObject.SizeF)) { Source = XRObject, Mode = BindingMode.OneWayToSource, FallbackValue = sizeF });
			// Assigning the value after the binding exists sends the starting size through the
			// binding, so the layout and the report object start out equal.
			LayoutProperties.VerticalBandSizeF = sizeF;
		}
		protected class VerticalBandController: BandDiagramItemControllerBase {
			public VerticalBandController(VerticalBandDiagramItemBase item) : base(item) { }
			protected internal override IEnumerable<IAdorner> CreateAdorners() {
				XRDiagramControl diagram = XRDiagramItemBase.GetDiagram(Item);
				List<IAdorner> adorners = new List<IAdorner>();
				adorners.Add(diagram.CreateAdorner(new VerticalBandBorderAdorner(Item)));
				VerticalBandHeaderAdorner headerAdorner = new VerticalBandHeaderAdorner(Item);
				headerAdorner.BandKind = Item.BandKind;
				headerAdorner.SetBinding(VerticalBandHeaderAdorner.BandNameProperty,
					new Binding(XRComponentDiagramItemBase.ControlNameProperty.Name) { Source = Item, Mode = BindingMode.OneWay});
				// The header height is a fixed 21 here rather than a value taken from the band.
				headerAdorner.BandHeaderHeight = 21.0;
				adorners.Add(diagram.CreateAdorner(headerAdorner));
				adorners.Add(diagram.CreateAdorner(new XRControlSmartTagAdorner(Item)));
				return adorners;
			}
			protected override bool NeedToCreateRulerAdorner() { return false; }
			protected override bool NeedToCreateHeaderAdorner() { return false; }
			protected override bool NeedToCreateMarginsAdorner() { return false; }
			protected VerticalBandDiagramItemBase Item {
				get { return (VerticalBandDiagramItemBase)base.Item; }
			}
			protected override void UpdateLayout() {
				// Keeps the item's current top-left corner and takes the size from the layout
				// properties, so the bounds always follow VerticalBandSize.
				Item.SetBounds(new Rect(Item.Bounds().TopLeft, Item.LayoutProperties.VerticalBandSize));
			}
			#region Layout
			internal override LayoutTraits GetLayoutTraits() {
				return LayoutTraits.Create(Item, new VerticalBandLayoutBehavior());
			}
			internal override IAdjustment CreateLayoutAdjustment(Rect_Angle diagramBounds, IActualPaddingInfo actualPaddingInfo) {
				IAdjustment boundsAdjustment = new VerticalBandBoundsAdjustment(Item, diagramBounds, actualPaddingInfo);
				// The array lists the size adjustment, which writes the requested diagram size to
				// VerticalBandSizeProperty, before the bounds adjustment that places the item.
				return new DevExpress.Diagram.Core.InteractiveLayout.Native.CombinedAdjustment(new IAdjustment[] { new SizeAdjustment(Item, XRDiagramItemProperties.VerticalBandSizeProperty, () => diagramBounds.Rect.Size), boundsAdjustment });
			}
			#endregion
			internal override AdjustBoundaryBehavior GetAdjustBoundaryBehavior(Side side) {
				// Only the top and bottom edges are adjusted against the boundary. The left and
				// right edges are left alone.
				if(side == Side.Right || side == Side.Left) return AdjustBoundaryBehavior.None;
				return AdjustBoundaryBehavior.Adjust;
			}
		}
		private sealed class VerticalBandBoundsAdjustment : IAdjustment {
			readonly IDiagramItem item;
			readonly Rect_Angle diagramBounds;
			readonly IActualPaddingInfo actualPaddingInfo;
			readonly bool needRouting;
			public VerticalBandBoundsAdjustment(IDiagramItem item, Rect_Angle diagramBounds, IActualPaddingInfo actualPaddingInfo) {
				this.item = item;
				this.diagramBounds = diagramBounds;
				this.actualPaddingInfo = actualPaddingInfo;
				// Routing is needed when the requested bounds differ from the item's current
				// rotated bounds on any side. This is decided once, at construction, before Apply
				// changes anything.
				this.needRouting = MathHelper.RemoveBiasAndGetChangedSides(diagramBounds, item.RotatedDiagramBounds()) != Sides.None;
			}
			AdjustmentData IAdjustment.Apply(DevExpress.Utils.ITransaction transaction, Func<IDiagramItem, bool> isInvalidated, bool forceRouting) {
				// Captured before actualPaddingInfo.Apply runs further down, so the result
				// reflects the padding state as it was found.
				bool hasPaddingChanges = actualPaddingInfo != null && actualPaddingInfo.HasChanges;
				IEnumerable<IDiagramItem> parents;
				// The item itself is returned for re-routing when routing is forced or needed;
				// otherwise the set is empty.
				if(forceRouting || this.needRouting) {
					parents = item.Yield();
				} else {
					parents = EmptyArray<IDiagramItem>.Instance;
				}
				double oldAngle = item.Angle;
				Rect currentBounds = item.Bounds();
				// The requested X is converted to parent coordinates and passed to RemoveBias with
				// the current X and a tolerance of 1e-10.
				double left = MathHelper.RemoveBias(item.ParentItem().GetItemRelativeRect(diagramBounds.Rect).X, currentBounds.X, 0.0000000001);
				// Top is always 0, so the band starts at its parent's top. For example, requested
				// bounds of 300x500 whose parent-relative X is 40 give Rect(40, 0, 300, 500),
				// whatever the requested Y was.
				Rect updatedRect = new Rect(left, 0.0, diagramBounds.Rect.Width, diagramBounds.Rect.Height);
				// The stored angle is relative to the parent. A requested 30° inside a parent
				// rotated by 10° is stored as 20°.
				double newAngle = diagramBounds.Angle - item.ParentItem().RotatedDiagramBounds().Angle;
				DiagramPropertyActions.SetItemProperty(transaction, item, new Rect_Angle(updatedRect, newAngle), DevExpress.Diagram.Core.InteractiveLayout.Native.DiagramItemProperties.BoundsProperty);
				if(actualPaddingInfo != null) {
					actualPaddingInfo.Apply(transaction);
				}
				// Reports a change when the padding changed, the angle changed, or the new
				// rectangle differs from the bounds read before the property was set.
				return new AdjustmentData(hasPaddingChanges || newAngle != oldAngle || updatedRect != currentBounds, parents);
			}
			public override string ToString() {
				return item + ": " + diagramBounds + ": " + actualPaddingInfo + "\r\n";
			}
		}
		class VerticalBandLayoutBehavior : ILayoutBehavior<VerticalBandDiagramItemBase> {
			static readonly ILayoutBehavior<IDiagramContainerBase> containerLayoutBehavior = new DevExpress.Diagram.Core.InteractiveLayout.Native.ContainerLayoutBehavior();
			void ILayoutBehavior<VerticalBandDiagramItemBase>.UpdateLayout(VerticalBandDiagramItemBase item) {
				XRDiagramControl diagram = XRDiagramItemBase.GetDiagram(item);
				// Layout is skipped when the item is not on a diagram, because the right padding
				// below comes from the diagram.
				if(diagram == null) return;
				// Only table-of-contents and page-break children are stretched. Other nested items
				// keep their bounds.
				IEnumerable<DiagramItem> items = item.NestedItems.Where(x => x is XRTableOfContentsDiagramItem || x is XRPageBreakDiagramItem);
				foreach(DiagramItem child in items) {
					Rect itemBounds = item.Bounds();
					Rect childBounds = child.Bounds();
					double diagramWidth = itemBounds.Width - XRDiagramItemBase.GetDiagram(item).RightPadding;
					// Each child moves to X 0 and spans the band width minus the diagram's right
					// padding. A 650-wide band with padding 50 gives width 600. If the result is
					// not positive, the child keeps its own width. Top and height stay unchanged.
					Rect updatedBounds = new Rect(0, childBounds.Top, diagramWidth > 0 ? diagramWidth : childBounds.Width, childBounds.Height);
					child.SetBounds(updatedBounds);
				}
			}
			void ILayoutBehavior<VerticalBandDiagramItemBase>.ArrangeNestedItems(VerticalBandDiagramItemBase item, IMeasuredDiagram measuredDiagram) {
				// Every nested item that has desired bounds info has that info written as move
				// data, with null as the second argument. Items without info are skipped.
				item.DesiredNestedItems(measuredDiagram)
					.Select(nestedItem => nestedItem.DesiredBoundsInfo(measuredDiagram))
					.Where(x => x != null)
					.ForEach(y => {
						ItemLayoutBehaviorHelper.WriteMoveData(y, null, measuredDiagram);
					});
			}
			/// <summary>
			/// Measuring and child bound limits are delegated to one shared ContainerLayoutBehavior
			/// instance.
			/// </summary>
			ItemBoundsInfo ILayoutBehavior<VerticalBandDiagramItemBase>.MeasureBounds(VerticalBandDiagramItemBase item, IDesiredDiagram desiredDiagram) {
				return containerLayoutBehavior.MeasureBounds(item, desiredDiagram);
			}
			IMeasureInfo ILayoutBehavior<VerticalBandDiagramItemBase>.MeasureInfo(VerticalBandDiagramItemBase item, ItemBoundsInfo info, IDesiredDiagram desiredDiagram) {
				return containerLayoutBehavior.MeasureInfo(item, info, desiredDiagram);
			}
			RectArea ILayoutBehavior<VerticalBandDiagramItemBase>.GetMaxChildBounds(VerticalBandDiagramItemBase item, IDiagramItem child, Side side, IMeasuredDiagram measuredDiagram) {
				return containerLayoutBehavior.GetMaxChildBounds(item, child, side, measuredDiagram);
			}
			Size? ILayoutBehavior<VerticalBandDiagramItemBase>.GetMinResizingSize(VerticalBandDiagramItemBase item, Sides sides, IMeasuredDiagram measuredDiagram) {
				DiagramItem parent = item.ParentItem;
				// A band without a parent item gets the helper's minimum with no orientations.
				if(parent == null)
					return ItemLayoutBehaviorHelper.GetMinResizingSize(item, respectActualSizeConstraints: true, respectPadding: false, bounds:  null, actualPaddingInfo: null, 
																		orientations: 0, sides: sides, measuredDiagram: measuredDiagram);
				// For a bottom-only resize, the minimum height is the largest minimum height among
				// all of the parent's nested items, and the width is 0. For example, minimums of
				// 120, 80 and 200 give Size(0, 200).
				if(sides == Sides.Bottom) {
					var childs = parent.NestedItems;
					List<Size?> results = new List<Size?>();
					foreach(DiagramItem child in childs) {
						results.Add(ItemLayoutBehaviorHelper.GetMinResizingSize(child, respectActualSizeConstraints: true, respectPadding: false, bounds: null,
													actualPaddingInfo: null, orientations: 0, sides: sides, measuredDiagram: measuredDiagram));
					}
					return new Size(0.0, results.Max(x => x.Value.Height));
				}
				// Every other combination of sides uses the item's own minimum across both
				// orientations.
				return ItemLayoutBehaviorHelper.GetMinResizingSize(item, respectActualSizeConstraints: true, respectPadding: false, bounds:  null, actualPaddingInfo: null, 
																	orientations: Orientations.Horizontal | Orientations.Vertical, sides: sides, measuredDiagram: measuredDiagram);
				
			}
		}
	}
}
