/*
 * A one-way converter that shows a report explorer item as its TypeString.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native {
    public class ReportExplorerItemToTypeStringConverter : IValueConverter {
        /// <summary>
        /// Converting back is unsupported, so bindings must stay one-way.
        /// </summary>
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // A value that is not an IReportExplorerItem, including null, becomes null here rather
            // than throwing.
            return (value as IReportExplorerItem).With(x => x.TypeString);
        }
    }
}
