/*
 * Binding converter that appends a single NoneNode after the field-list nodes of the bound list,
 * so a none choice appears last. Conversion is one-way, and ProvideValue returns the converter
 * itself for direct use in XAML.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native.FieldListDataSource;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    public class FieldListNodesWithNoneConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // A value that is not an IList becomes null, and Cast then throws. Cast runs lazily,
            // so an item of the wrong type throws only when the result is enumerated.
            IEnumerable<FieldListNodeBase> enumerable = (value as IList).Cast<FieldListNodeBase>();
            enumerable = enumerable.Concat(new NoneNode().Yield());
            return enumerable;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
