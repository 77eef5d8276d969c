/*
 * Gives XAML the sparkline view types Line, Area, Bar and WinLoss, each paired with an SVG glyph.
 * The glyphs are created once, in a static array that every use of the markup extension returns.
 */
using DevExpress.Sparkline;
using DevExpress.Xpf.Core;
using System;
using System.Windows;
using System.Windows.Markup;
namespace DevExpress.Xpf.Reports.UserDesigner {
	internal class SparklineViewData : DevExpress.Utils.ImmutableObject {
		public SparklineViewType View { get; private set; }
		public object Glyph { get; private set; }
		public SparklineViewData(SparklineViewType view) {
			View = view;
			// The image URI is built from the view's name. For example, SparklineViewType.Bar
			// points to Images/Svg/Sparkline/SparklineBar.svg in the designer assembly.
			Glyph = new SvgImageSourceExtension() {
				Uri = new Uri("pack://application:,,,/DevExpress.Xpf.ReportDesigner.v18.2" +
					string.Format(";component/Images/Svg/Sparkline/Sparkline{0}.svg", view))
			}.ProvideValue(null);
		}
	}
	public class SparklineViewTypeSource:MarkupExtension {
		/// <summary>
		/// Static and shared, so every caller receives the same array object.
		/// </summary>
		private static readonly SparklineViewData[] views = new[] {
			new SparklineViewData(SparklineViewType.Line),
			new SparklineViewData(SparklineViewType.Area),
			new SparklineViewData(SparklineViewType.Bar),
			new SparklineViewData(SparklineViewType.WinLoss),
		};
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return views;
		}
	}
}
