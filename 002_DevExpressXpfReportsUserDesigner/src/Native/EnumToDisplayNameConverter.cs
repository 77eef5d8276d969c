/*
 * A one-way converter that shows an enum value by its display name and passes any other value
 * through unchanged.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System;
	using System.Text;
	using System.Windows.Data;
	using System.Windows.Markup;
	using DevExpress.Mvvm.Native;
	using DevExpress.Xpf.Core;
	using DevExpress.Xpf.Core.Native;
	using DevExpress.Xpf.DataAccess;
	using DevExpress.XtraPrinting.Native;

	public class EnumToDisplayNameConverter : MarkupExtension, IValueConverter {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			Enum enumValue = value as Enum;
			// When the value is not an Enum, enumValue is null and the fallback returns the
			// original value.
			return enumValue.Return(x => DisplayTypeNameHelper.GetDisplayTypeName(x), () => value);
		}
		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotImplementedException();
		}
	}
}
