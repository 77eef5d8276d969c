/*
 * Two XAML converters compare a bound ReportDesignerDocumentViewKind with the kind given as
 * ConverterParameter. Both return themselves from ProvideValue, so they can be written inline as
 * markup extensions without declaring a resource.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class ViewKindToVisibilityConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Both value and parameter must be ReportDesignerDocumentViewKind. A null value or a
            // value of another type throws on the unboxing cast.
            ReportDesignerDocumentViewKind viewKind = (ReportDesignerDocumentViewKind)value;
            ReportDesignerDocumentViewKind targetViewKind = (ReportDesignerDocumentViewKind)parameter;
            // Any kind other than the parameter collapses the element, so it takes no layout
            // space.
            return viewKind == targetViewKind ? Visibility.Visible : Visibility.Collapsed;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
    public class ViewKindToBooleanConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            ReportDesignerDocumentViewKind viewKind = (ReportDesignerDocumentViewKind)value;
            ReportDesignerDocumentViewKind targetViewKind = (ReportDesignerDocumentViewKind)parameter;
            return viewKind == targetViewKind;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // A true value yields the parameter's kind. False, or a null targetType, returns
            // Binding.DoNothing and leaves the source unchanged. Unchecking one option therefore
            // never overwrites the kind chosen by another.
            if(targetType == null)
                return System.Windows.Data.Binding.DoNothing;
            // The parameter is cast before the value is checked, so a parameter of the wrong type
            // throws even when value is false.
            ReportDesignerDocumentViewKind targetViewKind = (ReportDesignerDocumentViewKind)parameter;
            if(!(bool)value)
                return System.Windows.Data.Binding.DoNothing;
            return targetViewKind;
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
