/*
 * Lets XAML create a new DrawingColorToMediaBrushConverter inline, one fresh instance for each
 * markup use.
 */
using System;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class DrawingColorToMediaBrushConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) { return new DrawingColorToMediaBrushConverter(); }
	}
}
