/*
 * Two-way converter for paper-size toggles, where the binding parameter names a PaperKind. Convert
 * reports whether the bound value equals that kind. ConvertBack writes that kind back only when
 * the toggle is checked.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System;
    using System.Drawing.Printing;
    using System.Windows.Data;
    using System.Windows.Markup;
    public class SelectedPaperKindConverter : MarkupExtension, IValueConverter {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            PaperKind? paperKind = value as PaperKind?;
            // A value that is not a PaperKind, including null, shows as unchecked.
            if(paperKind == null)
                return false;
            PaperKind actualPaperKind = GetPaperKind(parameter);
            return paperKind == actualPaperKind;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if(!(bool)value)
                return Binding.DoNothing;
            PaperKind actualPaperKind = GetPaperKind(parameter);
            return actualPaperKind;
        }
        PaperKind GetPaperKind(object parameter) {
            PaperKind kind = PaperKind.Letter;
            // When parsing fails, TryParse sets kind to default(PaperKind), which replaces the
            // Letter start value. A null parameter throws at ToString.
            Enum.TryParse(parameter.ToString(), out kind);
            return kind;
        }
    }
}
