/*
 * A multi-value converter that turns a length and an integer zoom factor into a Thickness applied
 * to the side chosen by Side. The length is scaled by the zoom factor before use.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System;
	using System.Linq;
	using System.Windows;
	using System.Windows.Data;
	using System.Windows.Markup;
	using DevExpress.Xpf.Printing.Native;
	using DevExpress.XtraPrinting;

	public class DoubleToMarginConverter : MarkupExtension, IMultiValueConverter {
		public BorderSide Side { get; set; }
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		object IMultiValueConverter.Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// Exactly three values are required and none may be unset, otherwise an empty
			// Thickness is returned. Only the first two values are read.
			if(values.Any(x => x == DependencyProperty.UnsetValue) || values.Length != 3) return default(Thickness);
			// The first value must be a boxed double and the second a boxed int, or the casts
			// throw.
			double value = (double)values[0]; int zoomFactor = (int)values[1];
			value = value * zoomFactor;
			// For example, 2.5 with zoom 4 gives 10. Top yields (0, 10, 0, 0) and All yields 10 on
			// every side. Any other Side gives an empty Thickness.
			switch(Side) {
				case BorderSide.Left:
					return new Thickness(value, 0, 0, 0);
				case BorderSide.Top:
					return new Thickness(0, value, 0, 0);
				case BorderSide.Right:
					return new Thickness(0, 0, value, 0);
				case BorderSide.Bottom:
					return new Thickness(0, 0, 0, value);
				case BorderSide.All:
					return new Thickness(value, value, value, value);
				default:
					return default(Thickness);
			}
		}
		object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotImplementedException();
		}
	}
}
