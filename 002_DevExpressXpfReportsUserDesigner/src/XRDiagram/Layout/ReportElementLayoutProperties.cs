/*
 * Exposes a report control's location, size and anchoring to the diagram as WPF dependency
 * properties, keeping location and size both in display units and as float values. A display-unit
 * change asks the item to redo its layout. A float size change is raised to the item's minimum
 * resizing size, or put back to the report control's size when the item can't be resized. The two
 * anchor enums are merged into one Sides flag set on the item. UpdateDpi links the display/float
 * pairs for the new DPI and reloads the float location and size from the report control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Utils;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.XtraReports.UI;
using DevExpress.Mvvm.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout {
	public sealed class ReportElementLayoutProperties : LayoutProperties<XRControlDiagramItem> {
		public static readonly DependencyProperty ControlLocationProperty;
		public static readonly DependencyProperty ControlLocationFProperty;
		public static readonly DependencyProperty ControlSizeProperty;
		public static readonly DependencyProperty ControlSizeFProperty;
		public static readonly DependencyProperty AnchorVerticalProperty;
		public static readonly DependencyProperty AnchorHorizontalProperty;
		static ReportElementLayoutProperties() {
			DependencyPropertyRegistrator<ReportElementLayoutProperties>.New()
				.Register<Point>(d => d.ControlLocation, out ControlLocationProperty, new Point(), d => d.Item.NotifyLayoutChanged())
				.Register<PointFloat>(d => d.ControlLocationF, out ControlLocationFProperty, new PointFloat())
				.Register<Size>(d => d.ControlSize, out ControlSizeProperty, new Size(), d => d.Item.NotifyLayoutChanged())
				.Register<System.Drawing.SizeF>(d => d.ControlSizeF, out ControlSizeFProperty, new System.Drawing.SizeF(), d => d.OnControlSizeFChanged())
				.Register<VerticalAnchorStyles>(d => d.AnchorVertical, out AnchorVerticalProperty, VerticalAnchorStyles.None, d => d.OnAnchorsChanged())
				.Register<HorizontalAnchorStyles>(d => d.AnchorHorizontal, out AnchorHorizontalProperty, HorizontalAnchorStyles.None, d => d.OnAnchorsChanged());
		}
		/// <summary>
		/// The item must be an XRControlDiagramItem; any other IReportElementDiagramItem makes the
		/// cast throw InvalidCastException.
		/// </summary>
		public ReportElementLayoutProperties(IReportElementDiagramItem item) : base((XRControlDiagramItem)item) { }
		/// <summary>
		/// Location and size are reloaded in separate Do calls, and each runs only when XRObject is
		/// non-null. The size assignment also passes through OnControlSizeFChanged.
		/// </summary>
		protected override void UpdateDpi(float oldDpi, float newDpi) {
			this.BindPoint(ControlLocationProperty, ControlLocationFProperty, newDpi);
			this.BindSize(ControlSizeProperty, ControlSizeFProperty, newDpi);
			Item.XRObject.Do(x => ControlLocationF = x.LocationFloat);
			Item.XRObject.Do(x => ControlSizeF = x.SizeF);
		}
		private void OnControlSizeFChanged() {
			// SetCurrentValue writes the coerced size without replacing the property's binding or
			// local value, and it re-enters this callback. On that second pass both sides already
			// meet the minimum, so the value stays the same.
			if(Item.Controller.ActualCanResize) {
				// Asks the controller's layout for the smallest size allowed when resizing from
				// all four sides. With no diagram, the minimum falls back to an empty Size.
				Size minSize = Item.GetDiagram()
					.Return(x => Item.Controller.Layout.GetMinResizingSize(Sides.Left | Sides.Top | Sides.Right | Sides.Bottom, new DesiredDiagram(x)).Value, () => new Size());
				float minWidth = minSize.Width.ToFloat(XRDiagramItemBase.GetDpi(Item));
				float minHeight = minSize.Height.ToFloat(XRDiagramItemBase.GetDpi(Item));
				// NaN means no size was given, so it takes the minimum; otherwise the larger of
				// the two wins. Example: size (NaN, 5) with minimum (15, 8) becomes (15, 8).
				float desiredWidth = float.IsNaN(ControlSizeF.Width) ? minWidth : Math.Max(ControlSizeF.Width, minWidth);
				float desiredHeight = float.IsNaN(ControlSizeF.Height) ? minHeight : Math.Max(ControlSizeF.Height, minHeight);
				SetCurrentValue(ControlSizeFProperty, new System.Drawing.SizeF(desiredWidth, desiredHeight));
			} else {
				// A control that can't be resized is set back to the report control's own size.
				SetCurrentValue(ControlSizeFProperty, Item.XRObject.SizeF);
			}
		}
		private void OnAnchorsChanged() {
			// Each axis adds its own flags. Example: Both horizontally and Top vertically give
			// Left | Right | Top, while None on both axes leaves 0.
			Sides anchors = 0;
			switch(AnchorHorizontal) {
				case HorizontalAnchorStyles.None:
					break;
				case HorizontalAnchorStyles.Left:
					anchors |= Sides.Left;
					break;
				case HorizontalAnchorStyles.Right:
					anchors |= Sides.Right;
					break;
				case HorizontalAnchorStyles.Both:
					anchors |= Sides.Left | Sides.Right;
					break;
			}
			switch(AnchorVertical) {
				case VerticalAnchorStyles.None:
					break;
				case VerticalAnchorStyles.Top:
					anchors |= Sides.Top;
					break;
				case VerticalAnchorStyles.Bottom:
					anchors |= Sides.Bottom;
					break;
				case VerticalAnchorStyles.Both:
					anchors |= Sides.Top | Sides.Bottom;
					break;
			}
			Item.Anchors = anchors;
		}
		public Point ControlLocation {
			get { return (Point)GetValue(ControlLocationProperty); }
			set { SetValue(ControlLocationProperty, value); }
		}
		public PointFloat ControlLocationF {
			get { return (PointFloat)GetValue(ControlLocationFProperty); }
			set { SetValue(ControlLocationFProperty, value); }
		}
		public Size ControlSize {
			get { return (Size)GetValue(ControlSizeProperty); }
			set { SetValue(ControlSizeProperty, value); }
		}
		public System.Drawing.SizeF ControlSizeF {
			get { return (System.Drawing.SizeF)GetValue(ControlSizeFProperty); }
			set { SetValue(ControlSizeFProperty, value); }
		}
		public VerticalAnchorStyles AnchorVertical {
			get { return (VerticalAnchorStyles)GetValue(AnchorVerticalProperty); }
			set { SetValue(AnchorVerticalProperty, value); }
		}
		public HorizontalAnchorStyles AnchorHorizontal {
			get { return (HorizontalAnchorStyles)GetValue(AnchorHorizontalProperty); }
			set { SetValue(AnchorHorizontalProperty, value); }
		}
	}
}
