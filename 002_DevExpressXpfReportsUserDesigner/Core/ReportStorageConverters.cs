using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    // The converters the designer's markup extensions (ExtensionsProvideValue.cs) hand out.
    public class StringToUpperConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) { return value == null ? null : value.ToString().ToUpper(culture ?? CultureInfo.CurrentCulture); }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { return value; }
    }
    // Open is offered only with a storage that can open (as ReportDesignerDocumentStore.CanOpen).
    public class ReportStorageToCanOpenConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) { var storage = value as IReportStorage; return storage != null && storage.CanOpen(); }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { throw new NotSupportedException(); }
    }
    // New is offered without a storage, or with one that can create (as ReportDesignerDocumentStore.CanCreateNew).
    public class ReportStorageToCanCreateNewConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) { var storage = value as IReportStorage; return storage == null || storage.CanCreateNew(); }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { throw new NotSupportedException(); }
    }
    // A band's title strip is shown while the band is collapsed (its BandCollapsed value).
    public class CollapsedBandTitleToVisibilityConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) { return value is bool && (bool)value ? Visibility.Visible : Visibility.Collapsed; }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { throw new NotSupportedException(); }
    }
}
