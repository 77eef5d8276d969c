/*
 * A one-way converter that keeps a color's red, green and blue channels and forces its alpha to
 * fully transparent or fully opaque, depending on Transparent. Non-color input gives
 * Colors.Transparent.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System;
	using System.Text;
	using System.Windows;
	using System.Windows.Data;
	using System.Windows.Markup;
	using System.Windows.Media;

	public class ColorTransparencyConverter : MarkupExtension, IValueConverter {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		public bool Transparent { get; set; }
		object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			Color? color = value as Color?;
			if(!color.HasValue) return Colors.Transparent;
			// For example, ARGB (128, 10, 20, 30) becomes (255, 10, 20, 30) when Transparent is
			// false, and (0, 10, 20, 30) when it is true.
			Color result = Color.FromArgb(Transparent ? (byte)0 : (byte)255, color.Value.R, color.Value.G, color.Value.B);
			return result;
		}
		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotImplementedException();
		}
	}
}
