/*
 * Decides whether a band's border is shown, from two bound values: the edit-area visibility flag
 * and the band kind. The border is Visible only when the edit area is visible and the band is one
 * of the three vertical kinds. Every other combination collapses it, and an unset or null input
 * yields null.
 */
using System;
using DevExpress.XtraReports.UI;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows;
using System.Globalization;
using System.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class BandKindToBorderVisibilityConverter : MarkupExtension, IMultiValueConverter {
        /// <summary>
        /// Returns true for exactly the three vertical kinds; any other kind gives false.
        /// </summary>
        public static bool IsVerticalBand(BandKind bandKind) {
            switch (bandKind) {
                case BandKind.VerticalHeader:
                case BandKind.VerticalDetail:
                case BandKind.VerticalTotal:
                    return true;
                default:
                    return false;
            }
        }
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if (values.Any(x => x == null || x == DependencyProperty.UnsetValue)) {
                return null;
            }
            // The flag and the kind are unboxed directly, so the first binding must supply a bool
            // and the second a BandKind.
            bool isEditAreaVisible = (bool)values[0];
            BandKind bandKind = (BandKind)values[1];
            bool isBorderVisible = isEditAreaVisible && IsVerticalBand(bandKind);
            return isBorderVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
