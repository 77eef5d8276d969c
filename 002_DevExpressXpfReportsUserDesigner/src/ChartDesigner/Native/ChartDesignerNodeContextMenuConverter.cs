/*
 * Picks a popup menu for a node in the chart designer tree. It checks the bound value against
 * three collection node kinds: annotations, series and indicators. For a match, it loads a fresh
 * popup from the theme template with the matching key. Any other value, or a template that cannot
 * be found, yields null, so no menu is shown. The markup extension lets XAML create a new
 * converter wherever it is used.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Core.Native;
    using DevExpress.Xpf.Reports.UserDesigner.Themes;
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;

    public class ChartDesignerNodeContextMenuConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Checks run in order and the first match wins; a value matching none falls through to
            // null.
            if(value is ChartAnnotationCollectionNode) {
                return FindMenu(ChartDesignerThemeKeys.PopupAddAnnotationTemplate);
            }
            if(value is ChartSeriesCollectionNode) {
                return FindMenu(ChartDesignerThemeKeys.PopupAddSeriesTemplate);
            }
            if(value is SeriesIndicatorCollectionNode) {
                return FindMenu(ChartDesignerThemeKeys.PopupAddIndicatorTemplate);
            }           
            return null;
        }
        /// <summary>
        /// One-way only; any attempt to convert back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
        private BarPopupExpandable FindMenu(ChartDesignerThemeKeys key) {
            // A bare, unparented element serves only as a starting point for resource lookup, so
            // the search goes past local resources to application and theme resources.
            var resources = new FrameworkElement();
            var dataTemplate = (DataTemplate)resources.TryFindResource(new ChartDesignerThemeKeysExtension() { ResourceKey = key });
            if(dataTemplate == null) {
                return null;
            }
            // Each call builds a new popup from the template, so callers never share one menu
            // instance.
            var res = TemplateHelper.LoadFromTemplate<BarPopupExpandable>(dataTemplate);                         
            return res;                
        }
    }
    public class ChartDesignerNodeContextMenuConverterExtension: MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new ChartDesignerNodeContextMenuConverter();
        }
    }
}
