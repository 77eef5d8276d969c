/*
 * Holds the layout state of a cross-band diagram item as WPF dependency properties: a start point,
 * an end point, a width and the start and end bands. Each geometric value is kept twice, once in
 * display units and once as a float value from the report control. Changing a display-unit value,
 * the width or either band asks the item to redo its layout. The float start and end points keep
 * each other's X coordinate equal. UpdateDpi links each display/float pair for the new DPI and
 * then reloads the float values from the report control.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Utils;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Mvvm.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout {
	public sealed class CrossBandControlLayoutProperties : LayoutProperties<XRCrossBandControlDiagramItem> {
		static CrossBandControlLayoutProperties() {
			// WidthF is the only property registered without a change callback, so setting it
			// alone never triggers a layout update.
			DependencyPropertyRegistrator<CrossBandControlLayoutProperties>.New()
				.Register<Point>(d => d.StartPoint, out StartPointProperty, new Point(), d => d.Item.NotifyLayoutChanged())
				.Register<PointFloat>(d => d.StartPointF, out StartPointFProperty, new PointFloat(), d => d.OnStartPointChanged())
				.Register<Point>(d => d.EndPoint, out EndPointProperty, new Point(), d => d.Item.NotifyLayoutChanged())
				.Register<PointFloat>(d => d.EndPointF, out EndPointFProperty, new PointFloat(), d => d.OnEndPointChanged())
				.Register<double>(d => d.Width, out WidthProperty, 0.0d, d => d.Item.NotifyLayoutChanged())
				.Register<float>(d => d.WidthF, out WidthFProperty, 0.0f)
				.Register<Band>(d => d.StartBand, out StartBandProperty, null, d => d.Item.NotifyLayoutChanged())
				.Register<Band>(d => d.EndBand, out EndBandProperty, null, d => d.Item.NotifyLayoutChanged());
		}
		/// <summary>
		/// Copies the new end X into the start point and leaves both Y values alone. Example: start
		/// (10,5) with end set to (30,80) gives start (30,5). That change runs OnStartPointChanged,
		/// which writes end (30,80) again; the value is unchanged, so the pair stops re-triggering
		/// each other.
		/// </summary>
		private void OnEndPointChanged() {
			StartPointF = new PointFloat(EndPointF.X, StartPointF.Y);
		}
		/// <summary>
		/// This is the counterpart of OnEndPointChanged: the end point takes the start point's X,
		/// so the two float points share one X after either changes.
		/// </summary>
		private void OnStartPointChanged() {
			EndPointF = new PointFloat(StartPointF.X, EndPointF.Y);
		}
		public CrossBandControlLayoutProperties(XRCrossBandControlDiagramItem item) : base(item) { }
		/// <summary>
		/// The pairs are bound first. The float values are then read from the report control only
		/// when Item.XRObject is non-null; otherwise they keep their current values.
		/// </summary>
		protected override void UpdateDpi(float oldDpi, float newDpi) {
			this.BindPoint(StartPointProperty, StartPointFProperty, newDpi);
			this.BindPoint(EndPointProperty, EndPointFProperty, newDpi);
			this.BindFloat(WidthProperty, WidthFProperty, newDpi);
			Item.XRObject.Do(x => {
				StartPointF = x.StartPointFloat;
				EndPointF = x.EndPointFloat;
				WidthF = x.WidthF;
			});
		}
		public static readonly DependencyProperty StartPointProperty;
		public static readonly DependencyProperty StartPointFProperty;
		public static readonly DependencyProperty EndPointProperty;
		public static readonly DependencyProperty EndPointFProperty;
		public static readonly DependencyProperty WidthProperty;
		public static readonly DependencyProperty WidthFProperty;
		public static readonly DependencyProperty StartBandProperty;
		public static readonly DependencyProperty EndBandProperty;
		public Point StartPoint {
			get { return (Point)GetValue(StartPointProperty); }
			set { SetValue(StartPointProperty, value); }
		}
		public PointFloat StartPointF {
			get { return (PointFloat)GetValue(StartPointFProperty); }
			set { SetValue(StartPointFProperty, value); }
		}
		public Point EndPoint {
			get { return (Point)GetValue(EndPointProperty); }
			set { SetValue(EndPointProperty, value); }
		}
		public PointFloat EndPointF {
			get { return (PointFloat)GetValue(EndPointFProperty); }
			set { SetValue(EndPointFProperty, value); }
		}
		public double Width {
			get { return (double)GetValue(WidthProperty); }
			set { SetValue(WidthProperty, value); }
		}
		public float WidthF {
			get { return (float)GetValue(WidthFProperty); }
			set { SetValue(WidthFProperty, value); }
		}
		public Band StartBand {
			get { return (Band)GetValue(StartBandProperty); }
			set { SetValue(StartBandProperty, value); }
		}
		public Band EndBand {
			get { return (Band)GetValue(EndBandProperty); }
			set { SetValue(EndBandProperty, value); }
		}
	}
}
