/*
 * Maps the three-state DefaultBoolean to a nullable bool and back. Default becomes null, True
 * becomes true and False becomes false. The converter also serves as its own markup extension.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public class DefaultBooleanToBooleanConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			// A value that is not a DefaultBoolean throws here.
			DefaultBoolean boolean = (DefaultBoolean)value;
			return boolean == DefaultBoolean.Default ? null : (bool?)(boolean == DefaultBoolean.True);
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			bool? nullableBoolean = (bool?)value;
			if(!nullableBoolean.HasValue)
				return DefaultBoolean.Default;
			return nullableBoolean == true ? DefaultBoolean.True : DefaultBoolean.False;
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			// Returning itself lets XAML use the converter directly as a markup extension.
			return this;
		}
	}
}
