/*
 * One-way WPF converter that unwraps a SelectionModel<DBSetFilter> into the DBSetFilter it wraps,
 * so a binding can reach the filter object itself. It returns itself from ProvideValue, so XAML
 * can use it inline as a markup extension.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.DataAccess.EntityFramework;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.Editors;

namespace DevExpress.Xpf.Reports.UserDesigner.Native  {
    public class DBSetFilterConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            SelectionModel<DBSetFilter> filter = value as SelectionModel<DBSetFilter>;
            // Any value that is not a SelectionModel<DBSetFilter>, including null, yields null
            // rather than an exception.
            if(filter == null)
                return null;
            DBSetFilter filterObj = SelectionModelHelper<IDiagramItem, DBSetFilter>.GetUnderlyingItem(filter);
            return filterObj;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
