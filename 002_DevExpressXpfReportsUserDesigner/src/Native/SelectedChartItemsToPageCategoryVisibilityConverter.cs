/*
 * Decides whether a chart page category applies. It returns true only in the Designer view, when
 * the selection resolves to exactly one diagram item and that item is a chart or a chart element.
 * The result is a bool, and every failed check gives false.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    public class SelectedChartItemsToPageCategoryVisibilityConverter : MarkupExtension, IMultiValueConverter {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
        object IMultiValueConverter.Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            // The view kind is checked first, so a Preview or any other non-Designer view gives
            // false whatever is selected.
            if(values.Any(x => x == null || x == DependencyProperty.UnsetValue) || (ReportDesignerDocumentViewKind)values[0] != ReportDesignerDocumentViewKind.Designer)
                return false;
            IMultiModel multiModel = values[1] as IMultiModel;
            if(multiModel == null)
                return false;
            IXRDiagramItem[] items = multiModel.GetAllUnderlyingItems().ToArray();
            // No items or several items give false. With exactly one item, the two All checks
            // reduce to a type test on that item.
            if(items.Length != 1)
                return false;
            return items.All(x => x is XRChartDiagramItem) || items.All(x => x is XRChartElementDiagramItem);
        }
        object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
