/*
 * Rewrites a dotted property path so its last segment gets an Editable prefix, pointing a binding
 * at the editable counterpart of a style property. A separate markup extension hands out a fresh
 * converter on each use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Ribbon;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class EditableStylePropertyNameConverter : System.Windows.Data.IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            var path = (string) value;
            // Example: "Style.BackColor" splits into [Style, BackColor], keeps Style, appends
            // EditableBackColor and joins back to "Style.EditableBackColor"; a path without dots
            // becomes just "Editable" plus the path.
            var split = path.Split('.');
            var propertyName = split.Last();
            List<string> aggregated = split.Take(split.Length - 1).ToList();
            aggregated.Add($"Editable{propertyName}");
            return string.Join(".", aggregated);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
    public class EditableStylePropertyNameConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new EditableStylePropertyNameConverter();
        }
    }
}
