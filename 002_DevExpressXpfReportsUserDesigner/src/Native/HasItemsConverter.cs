/*
 * One-way converter that yields true when the value is a sequence with at least one element and
 * false otherwise, null included. It returns itself from ProvideValue for use as a markup
 * extension.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using System.Collections.Generic;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class HasItemsConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Value-type sequences such as IEnumerable<int> fail the IEnumerable<object> cast and
            // so report false.
            return MayBe.Return(value as IEnumerable<object>, x => x.Any(), () => false);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
