/*
 * Converts a predicate in values[0] and an item in values[1] into Visible when the predicate
 * accepts the item, and Collapsed otherwise.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class DiagramItemTypeToVisibilityConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            // A null array or an unset first value yields Collapsed instead of failing the casts
            // below.
            if(values == null || values[0] == DependencyProperty.UnsetValue)
                return Visibility.Collapsed;

            var predicate = (Predicate<IMultiModel>)values[0];
            var item = (IMultiModel)values[1];
            return predicate.Invoke(item) ? Visibility.Visible : Visibility.Collapsed;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            // Only one-way bindings are supported because converting back always throws.
            throw new NotSupportedException();
        }
    }
}
