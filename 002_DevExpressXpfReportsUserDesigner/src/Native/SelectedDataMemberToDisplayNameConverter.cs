/*
 * Shows the selected data member as is, or the localized null-value text when the member is null
 * or empty. The value is cast to string, so an input of another type throws.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Markup;
using DevExpress.Xpf.Reports.UserDesigner.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class SelectedDataMemberToDisplayNameConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            string dataMember = (string)value;
            if (!String.IsNullOrEmpty(dataMember))
                return dataMember;
            return ReportDesignerLocalizer.GetString(ReportDesignerStringId.Editors_NullValue_Text);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
