/*
 * Computes the upper limit for a margin editor from four bound values and a boolean parameter. The
 * limit is the page width multiplied by the total-width value, plus the paper width for the left
 * margin or the left-right margins value for the right one. For example, width 2, total width 100
 * and a left paper width of 50 give 250. Any missing input or a null parameter yields
 * int.MaxValue.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class PageSizeToMarginMaxValueConverter : MarkupExtension, IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            if (values.Any(x => x == null || x == DependencyProperty.UnsetValue) || parameter == null) {
                return int.MaxValue;
            }

            var pageSize = (Size)values[0];
            var paperWidth = (double)values[1];
            var leftRightMargins = (double)values[2];
            var pageTotalWidth = (double)values[3];
            bool isLeftMargin = (bool)parameter;

            double maxMarginWidth = pageSize.Width * pageTotalWidth + (isLeftMargin ? paperWidth : leftRightMargins);

            return maxMarginWidth;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
