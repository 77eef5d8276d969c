/*
 * Converts a WPF TextAlignment into a 16x16 glyph image source, giving the image loader both a PNG
 * pack URI and an SVG path built from the enum name. The class is its own markup extension, so
 * XAML can use it directly as a converter, and only one-way conversion is supported.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Reports.UserDesigner.ImageLoading;
using DevExpress.Xpf.Utils;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class TextAlignmentToGlyphConverter : System.Windows.Markup.MarkupExtension, IValueConverter {
		static TextAlignmentToGlyphConverter() {
			// A static constructor runs once, before the type is first used.
			AssemblyInitializer.Init();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		#region IValueConverter Members
		object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			System.Windows.TextAlignment? alignment = value as System.Windows.TextAlignment?;
			if(alignment.HasValue) {
				// The boxed nullable formats as the enum name, so Center gives
				// AlignCenter_16x16.png and JustifyCenter.svg.
				string imageUri = string.Format("pack://application:,,,/DevExpress.Images;component/Images/Format/Align{0}_16x16.png", alignment);
				var result = ReportDesignerImageLoader.GetDXImageSource(imageUri, string.Format("Images/SVG/FontGroup/Justify{0}.svg", alignment));
				return result;
			}
			// Null and any value that is not a TextAlignment produce no image.
			return null;
		}
		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		#endregion
	}
}
