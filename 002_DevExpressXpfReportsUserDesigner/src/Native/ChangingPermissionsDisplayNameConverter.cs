/*
 * Turns a ChangingPermissions value into localized display text from PreviewLocalizer for one-way
 * WPF bindings. The markup extension below lets XAML create a new converter instance inline.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Localization;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ChangingPermissionsDisplayNameConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			// The unboxing cast throws for a null value or a value of another type. Enum values
			// outside the five listed cases fall through to the InvalidOperationException.
			switch((ChangingPermissions)value) {
				case ChangingPermissions.AllowAll:
					return PreviewLocalizer.GetString(PreviewStringId.Msg_ChangingPermissions_All);
				case ChangingPermissions.AllowOnlyAnnotations:
					return PreviewLocalizer.GetString(PreviewStringId.Msg_ChangingPermissions_AllowOnlyAnnotations);
				case ChangingPermissions.AllowOnlyComments:
					return PreviewLocalizer.GetString(PreviewStringId.Msg_ChangingPermissions_AllowOnlyComments);
				case ChangingPermissions.AllowOnlyFillingIn:
					return PreviewLocalizer.GetString(PreviewStringId.Msg_ChangingPermissions_AllowOnlyFillingIn);
				case ChangingPermissions.Nothing:
					return PreviewLocalizer.GetString(PreviewStringId.Msg_ChangingPermissions_Nothing);
			}
			throw new InvalidOperationException();
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			// Display text cannot be mapped back to a permission value, so only one-way bindings
			// work.
			throw new NotSupportedException();
		}
	}
	public class ChangingPermissionsDisplayNameConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new ChangingPermissionsDisplayNameConverter();
		}
	}
}
