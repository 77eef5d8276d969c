/*
 * Describes one gauge style for a gallery, pairing it with a display name and an SVG glyph. The
 * gauge type is "Linear" for the two linear styles and "Circular" for every other style.
 */
using System;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.XtraGauges.Core.Customization;
using DevExpress.XtraGauges.Core.Model;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class GaugeGalleryItem : ImmutableObject {
		public DashboardGaugeStyle Style { get; private set; }
		public string DisplayName { get; private set; }
		public object Glyph { get; private set; }
		public GaugeGalleryItem(DashboardGaugeStyle style) {
			var gaugeType = (style == DashboardGaugeStyle.LinearHorizontal || style == DashboardGaugeStyle.LinearVertical) ? "Linear" : "Circular";
			// For example, LinearVertical gives "Linear, " followed by that style's display name.
			DisplayName = string.Format("{0}, {1}", gaugeType, DisplayTypeNameHelper.GetDisplayTypeName(style));
			Style = style;
			// The SVG resource file name is the style's enum name followed by the gauge type, so
			// LinearHorizontal loads LinearHorizontalLinear.svg. Calling ProvideValue(null)
			// evaluates the extension directly in code.
			Glyph = new SvgImageSourceExtension(){ Uri = new Uri("pack://application:,,,/DevExpress.Xpf.ReportDesigner.v18.2" + String.Format(";component/Images/Svg/Gauge/{0}{1}.svg", style, gaugeType)) }.ProvideValue(null);
		}
	}
}
