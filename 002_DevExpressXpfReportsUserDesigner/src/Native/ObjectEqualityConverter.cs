using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ObjectEqualityConverter : MarkupExtension, IMultiValueConverter {
		object IMultiValueConverter.Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			// While any binding is unresolved the items count as different; only the first two
			// values are compared, and a null first value counts as different.
			if(values.Any(x => x == DependencyProperty.UnsetValue))
				return false;
			return values[0] != null && values[0].Equals(values[1]);
		}
		object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
