/*
 * XAML converter, usable inline because ProvideValue returns itself, that reports whether the
 * selected diagram items expose any property marked with ExpressionPropertyAttribute. A null
 * selection gives false.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.Expressions;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class SelectedObjectToCanSelectExpressionConverter : MarkupExtension, IValueConverter {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }

        object IValueConverter.Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture) {
            if (value == null) {
                return false;
            }
            var item = value as SelectionModel<IDiagramItem>;
            // Every property descriptor of the selection model is scanned. One marked property
            // anywhere is enough to return true.
            var properties = item.GetProperties(null);
            var canSelect = properties.Cast<System.ComponentModel.PropertyDescriptor>()
                .Any(x => x.Attributes.OfType<ExpressionPropertyAttribute>().Any());
            return canSelect;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture) {
            // One-way only.
            throw new NotImplementedException();
        }
    }
}
