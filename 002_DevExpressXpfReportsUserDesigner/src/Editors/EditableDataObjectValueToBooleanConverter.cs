/*
 * Returns true only for an EditableDataObject whose Value is non-null, and false for anything
 * else, including null. ConvertBack throws, so the converter works only in one-way bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class EditableDataObjectValueToBooleanConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return (value as EditableDataObject).Return(x => x.Value != null, () => false);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
