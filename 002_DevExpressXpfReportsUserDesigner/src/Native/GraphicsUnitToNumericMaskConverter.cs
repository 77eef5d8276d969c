/*
 * XAML converter that turns a GraphicsUnit into a numeric format mask: "f" (fixed-point) for
 * inches and for an unset binding, and "d" (integer) for every other unit. It returns itself from
 * ProvideValue and works one way only.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class GraphicsUnitToNumericMaskConverter : MarkupExtension, IValueConverter {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if(value == DependencyProperty.UnsetValue)
				return "f";
			switch((GraphicsUnit)value) {
				case GraphicsUnit.Inch:
					return "f";
				default:
					return "d";
			}
		}
		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
