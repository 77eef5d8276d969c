/*
 * Wraps a single bound value in a one-element array, so one value can feed a binding that expects
 * a collection. When UseEnumerableConverter is set, the array is further passed through
 * EnumerableConverter with the same target type and parameter. The converter works one way only.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class YieldConverterExtension : MarkupExtension {
		public bool UseEnumerableConverter { get; set; }
		public override object ProvideValue(IServiceProvider serviceProvider) {
			// Creates a new converter on each use and copies the flag into it.
			return new YieldConverter {UseEnumerableConverter =  UseEnumerableConverter};
		}
	}
	public class YieldConverter : IValueConverter {
		public bool UseEnumerableConverter { get; set; }
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// A null value still gives an array holding one null element.
			object[] result = new[] { value };
			return UseEnumerableConverter ? new EnumerableConverter().Convert(result, targetType, parameter, culture) : result;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
