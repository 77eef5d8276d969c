/*
 * One-way converter that turns an enum value into its display name through DisplayTypeNameHelper,
 * paired with a markup extension that creates a new converter per use.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Mvvm.Native;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class EnumNameConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // MayBe.With gives null when the value is null or not an Enum, so such inputs bind to
            // null instead of throwing.
            return MayBe.With<Enum, string>(value as Enum, x => DisplayTypeNameHelper.GetDisplayTypeName(x));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
    public class EnumNameConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new EnumNameConverter();
        }
    }
}
