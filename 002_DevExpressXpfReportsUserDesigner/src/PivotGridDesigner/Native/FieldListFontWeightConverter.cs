/*
 * Chooses the font weight for each field in the field list: a field shows in bold while no
 * pivot-grid field item on the diagram uses its name, and in normal weight once one does. The
 * markup extension lets XAML create the converter inline.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Markup;
    using System.Windows.Data;
    using System.Globalization;
    using System.Windows;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

    public class FieldListFontWeightConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            // Null or unset inputs mean a binding has not resolved yet; returning null leaves the
            // default font weight in place.
            if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
                return null;
            var fieldName = (string)values[0];
            var items = (IEnumerable<XRPivotGridFieldDiagramItem>)values[1];
            return items.Any(x => x.XRObject.FieldName == fieldName) ? FontWeights.Normal : FontWeights.Bold;
        }
        /// <summary>
        /// Only one-way bindings are supported.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }

    public class FieldListFontWeightConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new FieldListFontWeightConverter();
        }
    }
}
