/*
 * Maps a RotatedShape to its cached view model from RotatedShapeViewModelHelper. Any other value,
 * and null, gives null. The markup extension returns a new converter for each use. Conversion back
 * is not supported.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System;
	using System.Globalization;
	using System.Windows.Data;
	using System.Windows.Markup;
	using DevExpress.Mvvm.Native;
	using DevExpress.XtraPrinting.Shape.Native;

	public class RotatedShapeViewModelConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			// The `as` cast yields null for other types, and With then skips the lookup.
			return (value as RotatedShape).With(x => RotatedShapeViewModelHelper.GetViewModel(x));
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}

	public class RotatedShapeViewModelConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new RotatedShapeViewModelConverter();
		}
	}
}
