/*
 * Shows a diagram item's smart tag only when that item is the only one selected in its diagram.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;
    using DevExpress.Xpf.Diagram;
    public class SelectedItemToSmartagVisibilityConverter : MarkupExtension, IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
                return null;
            DiagramItem item = (DiagramItem)values[0];
            DiagramControl diagram = item.GetDiagram();
            if(diagram == null)
                return Visibility.Collapsed;
            bool isSingleSelected = item.IsSelected && diagram.SelectedItems.Count == 1;
            // An attached item that is not the only selection gives Hidden, which keeps the tag's
            // space. For example, when two items are selected, both give Hidden.
            return isSingleSelected ? Visibility.Visible : Visibility.Hidden;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
