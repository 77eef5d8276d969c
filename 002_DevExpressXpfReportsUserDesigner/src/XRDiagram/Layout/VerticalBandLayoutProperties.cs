/*
 * Keeps a vertical band's size as two WPF dependency properties: one in display units and one as a
 * float size taken from the report band.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Utils;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout {
	public class VerticalBandLayoutProperties : LayoutProperties<VerticalBandDiagramItemBase> {
		public VerticalBandLayoutProperties(VerticalBandDiagramItemBase item) : base(item) { }
		public static readonly DependencyProperty VerticalBandSizeProperty;
		public static readonly DependencyProperty VerticalBandSizeFProperty;
		static VerticalBandLayoutProperties() {
			// Only the display-unit size asks the item to redo its layout.
			DependencyPropertyRegistrator<VerticalBandLayoutProperties>.New()
				.Register<Size>(d => d.VerticalBandSize, out VerticalBandSizeProperty, new Size(), d => d.Item.NotifyLayoutChanged())
				.Register<System.Drawing.SizeF>(d => d.VerticalBandSizeF, out VerticalBandSizeFProperty, new System.Drawing.SizeF(), (d, o, e) => d.OnBandHeightFChanged(o, e));
		}
		/// <summary>
		/// Links the size pair for the new DPI, then reloads the float size when XRObject is
		/// non-null. That object must be a VerticalBand, or the cast throws.
		/// </summary>
		protected override void UpdateDpi(float oldDpi, float newDpi) {
			this.BindSize(VerticalBandSizeProperty, VerticalBandSizeFProperty, newDpi);
			Item.XRObject.Do(x => VerticalBandSizeF = ((XtraReports.UI.VerticalBand)x).SizeF);
		}
		public System.Windows.Size VerticalBandSize {
			get { return (Size)GetValue(VerticalBandSizeProperty); }
			set { SetValue(VerticalBandSizeProperty, value); }
		}
		public System.Drawing.SizeF VerticalBandSizeF {
			get { return (System.Drawing.SizeF)GetValue(VerticalBandSizeFProperty); }
			set { SetValue(VerticalBandSizeFProperty, value); }
		}
		private void OnBandHeightFChanged(System.Drawing.SizeF old, System.Drawing.SizeF newValue) {
		}
	}
}
