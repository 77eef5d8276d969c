/*
 * Holds two converters for gauge settings. The first maps a gauge type to the array of styles
 * offered for it. The second maps the gauge theme to a checked state and back. The theme converter
 * is its own markup extension and returns itself from ProvideValue.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraGauges.Core.Customization;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class DashboardGaugeTypeToDashboardGaugeStylesConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new DashboardGaugeTypeToDashboardGaugeStylesConverter();
		}
	}
	public class DashboardGaugeTypeToDashboardGaugeStylesConverter : IValueConverter {
		static readonly DashboardGaugeStyle[] linearStyles;
		static readonly DashboardGaugeStyle[] circularStyles;
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if(value != null)
				return (DashboardGaugeType)value == DashboardGaugeType.Linear ? linearStyles : circularStyles;
			return null;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class GaugeLightThemeIsCheckedConverter : MarkupExtension, IValueConverter {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var nullable = value as DashboardGaugeTheme?;
			// Only Light gives true. Dark, null and values of other types give false.
			return nullable != null && nullable.Value == DashboardGaugeTheme.Light;
		}
		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			var nullable = value as bool?;
			// A checked state or a null value maps to Light, and an unchecked state maps to Dark.
			return nullable == null || nullable.Value ? DashboardGaugeTheme.Light : DashboardGaugeTheme.Dark;
		}
	}
}
