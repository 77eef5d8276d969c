/*
 * A one-way converter that wraps a Color in a new SolidColorBrush, producing null for any value
 * that is not a Color. A fresh brush is created on every call.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System;
	using System.Text;
	using System.Windows;
	using System.Windows.Data;
	using System.Windows.Markup;
	using System.Windows.Media;

	public class ColorToSolidBrushConverter : MarkupExtension, IValueConverter {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			Color? color = value as Color?;
			// A null value or a non-Color value fails the nullable cast and gives null rather than
			// a brush.
			if (!color.HasValue) return null;
			return new SolidColorBrush(color.Value);
		}
		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotImplementedException();
		}
	}
}
