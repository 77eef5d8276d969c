/*
 * Decides where the New button appears from the bound report storage: the shared default mode when
 * the storage can create new reports, otherwise nowhere. The class is its own markup extension,
 * and conversion is one-way.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Internal;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
    public class ReportStorageToNewButtonShowModeConverter : MarkupExtension, IValueConverter
    {
        static ReportStorageToNewButtonShowModeConverter()
        {
            DefaultNewButtonShowMode = NewButtonShowMode.InTabPanel;
        }

        /// <summary>
        /// Static and settable, so changing it affects every instance on later conversions; it
        /// starts as InTabPanel.
        /// </summary>
        public static NewButtonShowMode DefaultNewButtonShowMode { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var storage = value as IReportStorage;
            // A null value, or one that is not an IReportStorage, falls back to false, so the
            // button is hidden.
            return storage.Return(x => x.CanCreateNew(), () => false)
                ? DefaultNewButtonShowMode
                : NewButtonShowMode.NoWhere;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
