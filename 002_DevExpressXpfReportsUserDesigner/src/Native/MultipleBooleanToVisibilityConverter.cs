/*
 * Multi-binding converter that makes an element visible only when every bound value is true.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.Mvvm.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class MultipleBooleanToVisibilityConverter : IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// A null or unset input collapses the element before the bool cast below can fail.
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return Visibility.Collapsed;
			var convertor = new BooleanToVisibilityConverter();
			// Non-bool values throw here; an empty values array gives true, so the element is
			// visible.
			var currentValue = values.Cast<bool>().All(x => x);
			return convertor.Convert(currentValue, targetType, parameter, culture);
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
