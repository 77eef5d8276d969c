/*
 * Represents a report cross-band control, which starts in one band and ends in another, as a
 * diagram item. InitializeCore binds the layout properties and border width to the report control,
 * then sizes the item by adding up band heights between its start and end points. The nested
 * controller turns a moved or resized diagram rectangle into new start and end bands, start and
 * end points and width. After each bounds change it queues a cross-band relayout of the report on
 * the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Data;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.InteractiveLayout.Native;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraReports.UI;
using BoundsConverter = DevExpress.Xpf.Reports.UserDesigner.Native.BoundsConverter;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class XRCrossBandControlDiagramItem : XRControlDiagramItem {
		public static readonly DependencyProperty BorderWidthProperty;
		public readonly CrossBandControlLayoutProperties LayoutProperties;
		BandDiagramItemBase startBand;
		BandDiagramItemBase endBand;
		protected override void InitializeCore() {
			base.InitializeCore();
			LayoutProperties.Bind(XRObject);
			// Read before the binding is attached, because a OneWayToSource binding pushes the
			// property's current value (default 0) into XRObject.BorderWidth. Writing the saved
			// value back restores it and updates BorderThickness.
			float borderWidth = XRObject.BorderWidth;
			SetBinding(BorderWidthProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.BorderWidth)) { Source = XRObject, Mode = BindingMode.OneWayToSource });
			BorderWidth = borderWidth;
			// GetDiagramItemSize reads the heights and positions of both bands, so bounds are set
			// only when both are assigned.
			if(XRObject.StartBand != null && XRObject.EndBand != null)
				this.SetBounds(new Rect(Position, GetDiagramItemSize()));
		}
		/// <summary>
		/// Within one band the height is EndPointF.Y minus StartPointF.Y. Across bands it is the
		/// rest of the start band, plus each band between them in AllBands order, plus the end
		/// offset. For example, a start band 100 high with start Y 30, one middle band of 50 and
		/// end Y 20 gives 70 + 50 + 20 = 140, which is then converted to diagram size at this
		/// item's DPI.
		/// </summary>
		Size GetDiagramItemSize() {
			if(XRObject.StartBand == XRObject.EndBand)
				return BoundsConverter.ToSize(new SizeF(XRObject.WidthF, XRObject.EndPointF.Y - XRObject.StartPointF.Y), GetDpi(this));
			float height = XRObject.StartBand.HeightF - XRObject.StartPointF.Y;
			int startBandIndex = Report.XRObject.AllBands.IndexOf(XRObject.StartBand);
			int endBandIndex = Report.XRObject.AllBands.IndexOf(XRObject.EndBand);
			height += XRObject.EndPointF.Y;
			for(int i = startBandIndex + 1; i < endBandIndex; i++)
				height += Report.XRObject.AllBands[i].HeightF;
			return BoundsConverter.ToSize(new SizeF(XRObject.WidthF, height), GetDpi(this));
		}
		/// <summary>
		/// The empty override means the base anchor binding is not set up for cross-band items.
		/// </summary>
		protected override void BindAnchorsProperty() {
		}
		public float BorderWidth {
			get { return (float)GetValue(BorderWidthProperty); }
			set { SetValue(BorderWidthProperty, value); }
		}
		static XRCrossBandControlDiagramItem() {
			DependencyPropertyRegistrator<XRCrossBandControlDiagramItem>.New()
				.Register(d => d.BorderWidth, out BorderWidthProperty, default(float), d => d.OnBorderWidthChanged());
		}
		/// <summary>
		/// Mirrors the report border width onto BorderThickness, equal on all four sides.
		/// </summary>
		void OnBorderWidthChanged() {
			BorderThickness = new Thickness(BorderWidth);
		}
		protected XRCrossBandControlDiagramItem()
			: base(false) {
			// Created here because the field is readonly. InitializeCore later binds it to
			// XRObject.
			LayoutProperties = new CrossBandControlLayoutProperties(this);
			XRDiagramItemBase.SetLayoutProperties(this, LayoutProperties);
		}
		/// <summary>
		/// Adds property grid entries to the base list for the start and end points, border width,
		/// width, and start and end bands. The XRCrossBandControl member names come from
		/// expressions.
		/// </summary>
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			return base.GetEditableProperties()
									.InjectProperty(XRDiagramItemProperties.StartPointFProperty,
										ExpressionHelper.GetPropertyName<XRCrossBandControl, PointFloat>(x => x.StartPointFloat), false)
									.InjectProperty(XRDiagramItemProperties.CrossBandBorderWidthProperty, null)
									.InjectEndPointProperty(XRDiagramItemProperties.EndPointFProperty, ExpressionHelper.GetPropertyName<XRCrossBandControl, PointFloat>(x => x.EndPointFloat))
									.InjectProperty(XRDiagramItemProperties.WidthFProperty, ExpressionHelper.GetPropertyName<XRCrossBandControl, float>(x => x.WidthF), false)
									.InjectBandLocationProperty(XRDiagramItemProperties.StartBandProperty, ExpressionHelper.GetPropertyName<XRCrossBandControl, Band>(x => x.StartBand))
									.InjectBandLocationProperty(XRDiagramItemProperties.EndBandProperty, ExpressionHelper.GetPropertyName<XRCrossBandControl, Band>(x => x.EndBand));
		}
		/// <summary>
		/// The controller's adjustments read these band items to translate points and to set the
		/// band properties.
		/// </summary>
		internal BandDiagramItemBase StartBand {
			get { return startBand; }
			set { startBand = value; }
		}
		internal BandDiagramItemBase EndBand {
			get { return endBand; }
			set { endBand = value; }
		}
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRCrossBandControlDiagramItemController(this);
		}
		protected internal override bool ShouldCreateSmartTag { get { return true; } }
		public XRCrossBandControl XRObject { get { return (XRCrossBandControl)base.XRObject; } }
		protected class XRCrossBandControlDiagramItemController : XRDiagramItemControllerBase {
			readonly Locker updateBoundsLocker = new Locker();
			public XRCrossBandControlDiagramItemController(IDiagramItem item)
				: base(item) {
			}
			public new XRCrossBandControlDiagramItem Item { get { return (XRCrossBandControlDiagramItem)base.Item; } }
			/// <summary>
			/// Applies the band properties first, then the start point, end point and width, then
			/// the base adjustments. All of them are computed from the same target rectangle.
			/// </summary>
			internal override IAdjustment CreateLayoutAdjustment(Rect_Angle diagramBounds, IActualPaddingInfo actualPaddingInfo) {
				return new CombinedAdjustment(new IAdjustment[] {
					new BandAdjustment(Item, XRDiagramItemProperties.StartBandProperty, () => Item.StartBand.With(x => x.XRObject as Band)),
					new BandAdjustment(Item, XRDiagramItemProperties.EndBandProperty, () => Item.EndBand.With(x => x.XRObject as Band)),
					new PointAdjustment(Item, XRDiagramItemProperties.StartPointProperty, () => {
						// A top above the diagram origin is clamped to Y 0. A position below the
						// start band is clamped to its height: with a band 100 high, a relative Y
						// of 120 gives (diagram X, 100).
						if(diagramBounds.Rect.Top < 0)
							return new Point(diagramBounds.Rect.X, 0);
						var relativeLocation = Item.StartBand.GetItemRelativeRect(diagramBounds.Rect).Location;
						if(relativeLocation.Y > Item.StartBand.Height)
							return new Point(diagramBounds.Rect.X, Item.StartBand.Height);
						return relativeLocation;
					}),
					new PointAdjustment(Item, XRDiagramItemProperties.EndPointProperty, () => {
						// A bottom edge above the end band's top pins the end point to Y 0.
						// Otherwise the bottom-left corner is translated into end band
						// coordinates.
						if(diagramBounds.Rect.Bottom < Item.EndBand.Bounds().Top)
							return new Point(diagramBounds.Rect.X, 0);
						return TranslatePoint(diagramBounds.Rect.BottomLeft, Item.EndBand);
					}),
					new DoubleAdjustment(Item, XRDiagramItemProperties.WidthProperty, () => {
						return Item.ParentItem().GetItemRelativeRect(diagramBounds.Rect).Width;
					}),
					base.CreateLayoutAdjustment(diagramBounds, actualPaddingInfo)
				});
			}
			internal override void OnBoundsChangedCore(Rect_Angle oldBounds, Rect_Angle newBounds) {
				base.OnBoundsChangedCore(oldBounds, newBounds); 
				// BeginInvoke defers the report-wide cross-band update until after this bounds
				// change returns.
				updateBoundsLocker.DoLockedActionIfNotLocked(() => Item.Dispatcher.BeginInvoke(new Action(() => LayoutBehaviorHelper.UpdateCrossBands(Item.Report))));
			}
			/// <summary>
			/// Appends a smart tag adorner to the base adorners when ShouldCreateSmartTag is true,
			/// which this class always returns.
			/// </summary>
			protected internal override IEnumerable<IAdorner> CreateAdorners() {
				if(!Item.ShouldCreateSmartTag)
					return base.CreateAdorners();
				return base.CreateAdorners().Concat(this.Diagram.CreateAdorner(new XRControlSmartTagAdorner(Item)).Yield());
			}
			internal override void OnDeleting(IDesiredDiagram desiredDiagram) {
				base.OnDeleting(desiredDiagram);
			}
			/// <summary>
			/// A null band yields (0, 0). Otherwise the point is converted through the root
			/// element's TranslatePoint.
			/// </summary>
			static Point TranslatePoint(Point diagramPoint, BandDiagramItemBase relativeTo) {
				if(relativeTo == null)
					return new Point();
				var root = (XRDiagramRoot)relativeTo.GetRootDiagram().RootItem();
				return root.TranslatePoint(diagramPoint, relativeTo);
			}
			/// <summary>
			/// Writes a band-valued property, either the start or the end band, from the band that
			/// getBand returns.
			/// </summary>
			public sealed class BandAdjustment : IAdjustment {
				readonly XRCrossBandControlDiagramItem item;
				readonly PropertyDescriptor property;
				readonly Func<Band> getBand;
				public BandAdjustment(XRCrossBandControlDiagramItem item, PropertyDescriptor property, Func<Band> getBand) {
					this.item = item;
					this.property = property;
					this.getBand = getBand;
				}
				AdjustmentData IAdjustment.Apply(ITransaction transaction, Func<IDiagramItem, bool> isInvalidated, bool forceRouting) {
					// Compares by reference, and the result is returned as the adjustment's
					// invalidation flag.
					bool isInvalid = getBand() != property.GetValue(item);
					// The two Execute calls bracket the property write with mirrored delegate
					// pairs, suspend/resume and then resume/suspend. This keeps the report
					// control's layout suspended around the band change. The item is located
					// through a DiagramItemFinder.
					transaction
						.Execute<DiagramItemFinder, DiagramItemFinder>(new DiagramItemFinder(item), finder => {
							GetXRControl(finder).Do(x => x.SuspendLayout());
							return finder;
						}, finder => {
							GetXRControl(finder).Do(x => x.ResumeLayout());
							return finder;
						});
					DiagramPropertyActions.SetItemProperty(transaction, item, getBand(), property);
					transaction
						.Execute<DiagramItemFinder, DiagramItemFinder>(new DiagramItemFinder(item), finder => {
							GetXRControl(finder).Do(x => x.ResumeLayout());
							return finder;
						}, finder => {
							GetXRControl(finder).Do(x => x.SuspendLayout());
							return finder;
						});
					return new AdjustmentData(isInvalid, EmptyArray<IDiagramItem>.Instance);
				}
				/// <summary>
				/// Yields null when the found item is not an IXRDiagramItem, so the Do calls above
				/// do nothing.
				/// </summary>
				static XRControl GetXRControl(DiagramItemFinder finder) {
					var controlDiagramItem = finder.FindItem() as IXRDiagramItem;
					return controlDiagramItem.With(x => (XRControl)x.XRObject);
				}
			}
		}
	}
}
