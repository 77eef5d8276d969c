/*
 * Converts any bound value to its ToString text for one-way WPF bindings, and converting back is
 * not supported.
 */
using DevExpress.Mvvm.Native;
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class ObjectToStringConverter : IValueConverter {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // With skips the call for a null value, so null converts to null instead of throwing.
            return value.With(x => x.ToString());
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
        #endregion
    }
    public class ObjectToStringConverterExtension : MarkupExtension {
        /// <summary>
        /// Returns a new converter each time it is called.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new ObjectToStringConverter();
        }
    }
}
