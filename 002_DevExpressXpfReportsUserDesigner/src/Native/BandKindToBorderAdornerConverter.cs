/*
 * Turns a band kind into a readable caption by splitting its PascalCase enum name, so
 * VerticalHeader is split into its separate words. Any value that is not a BandKind yields null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DevExpress.Data.Helpers;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class BandKindToBorderAdornerConverter : IValueConverter { 
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if ((value as BandKind?).HasValue)
                return SplitStringHelper.SplitPascalCaseString(value.ToString());
            else return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
