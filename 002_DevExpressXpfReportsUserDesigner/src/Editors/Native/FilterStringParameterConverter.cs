/*
 * This multi-binding converter builds a new report Parameter for filter-string editing. The
 * parameter's dynamic look-up settings take their data source from the first bound value and their
 * data member from the second value's Member. It converts one way only, and the markup extension
 * lets XAML create it inline.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraReports.Parameters;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class FilterStringParameterConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            // If any binding has not resolved yet, this returns null instead of building a
            // parameter from incomplete input.
            if(values.Any(x => x == System.Windows.DependencyProperty.UnsetValue))
                return null;
            object itemsSource = values[0];
            // The cast throws if the second value is some other type. With yields a null
            // DataMember when the binding data itself is null.
            var bindingData = (DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions.BindingData)values[1];
            return new Parameter {
                LookUpSettings = new DynamicListLookUpSettings {
                    DataSource = itemsSource, DataMember = bindingData.With(x => x.Member) }
            };
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }

    public class FilterStringParameterConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new FilterStringParameterConverter();
        }
    }
}
