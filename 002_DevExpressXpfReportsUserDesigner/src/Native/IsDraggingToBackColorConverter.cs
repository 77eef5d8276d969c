/*
 * Turns a boolean flag into a background brush, light pink when true and transparent when false,
 * for one-way XAML bindings.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class IsDraggingToBackColorConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// The value is unboxed directly, so a null or non-boolean input throws instead of
			// falling back to transparent.
			return (bool)value ? Brushes.LightPink : Brushes.Transparent; 
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException(); 
		}
		public override object ProvideValue(System.IServiceProvider serviceProvider) {
			return this;
		}
	}
}
