/*
 * Adds the converter parameter to a double binding value, for offsets written in XAML. The value
 * must be a boxed double, and the parameter may be a string such as "5". A null parameter converts
 * to 0.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SumConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			return (double)value + System.Convert.ToDouble(parameter);
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotImplementedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) { return this; }
	}
}
