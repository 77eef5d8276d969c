/*
 * Lets XAML create an ImageToImageSourceConverter inline, a new instance per ProvideValue call.
 */
using System;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ImageToImageSourceConverterExtension:MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new ImageToImageSourceConverter();
		}
	}
}
