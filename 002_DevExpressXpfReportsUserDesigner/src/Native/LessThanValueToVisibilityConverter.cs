/*
 * Collapses an element when a bound double is at or below the configurable MinValue threshold, and
 * shows it otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class LessThanValueToVisibilityConverter : MarkupExtension, IValueConverter {
		public double MinValue { get; set; }
		public override object ProvideValue(System.IServiceProvider serviceProvider) {
			return this;
		}
		object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			double doubleValue = (Double)value;
			// The comparison is inclusive: with MinValue 20, a value of 20 collapses and 20.5
			// stays visible. MinValue defaults to 0.
			return (doubleValue <= MinValue) ? Visibility.Collapsed : Visibility.Visible;
		}
		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotImplementedException();
		}
	}
}
