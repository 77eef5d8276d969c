/*
 * Turns a BindingData value into display text for a WPF binding, and can be written directly in
 * XAML as a markup extension.
 */
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraReports.UI;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native {
    public class GroupSortItemToDisplayNameConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Any value that is not a BindingData, null included, yields null rather than text.
            var fieldValue = value as BindingData;
            if(fieldValue == null) {
                return null;
            }
            return fieldValue.ToString();
        }

        /// <summary>
        /// Back-conversion hands the value back unchanged.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            if(value == null) {
                return null;
            }
            return value;
        }

        /// <summary>
        /// Returning the instance itself lets XAML use the converter inline without declaring a
        /// separate resource.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
