/*
 * A two-way XAML converter between a border width and a check state. Convert yields true only when
 * the bound value is a float equal to Expected. ConvertBack writes Expected when checked and
 * leaves the source untouched when unchecked.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System;
	using System.Windows.Data;
	using System.Windows.Markup;

	public class BorderWidthToBooleanConverter : MarkupExtension, IValueConverter {
		public float Expected { get; set; }
		public override object ProvideValue(IServiceProvider serviceProvider) {
			// Returns itself so markup can create and use the converter inline.
			return this;
		}

		object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// Anything that is not a float, null included, gives false.
			float? actual = value as float?;
			if (!actual.HasValue)
				return false;
			return actual.Value.Equals(Expected);
		}

		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			bool? actual = value as bool?;
			// Binding.DoNothing keeps unchecking from writing any width back.
			if (!actual.HasValue || !actual.Value)
				return Binding.DoNothing;
			return Expected;
		}
	}
}
