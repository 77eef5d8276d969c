/*
 * Two one-way converters turn a designer document view kind into localized tab text: one gives the
 * tooltip content and the other the tab name. Each covers Design, Preview and ScriptEditor, and
 * any other kind throws ArgumentException. Each class is its own markup extension, so XAML uses
 * the same instance it declares.
 */
using DevExpress.Xpf.Reports.UserDesigner;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraReports.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
    public class ViewKindToTabSTipContentConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast throws if the value is null or of another type, before any branch
            // is checked.
            var kind = (ReportDesignerDocumentViewKind)value;
            if (kind == ReportDesignerDocumentViewKind.Design)
            {
                return ReportStringId.UD_TabToolTipContent_Report.GetString();
            }
            else if (kind == ReportDesignerDocumentViewKind.Preview)
            {
                return ReportStringId.UD_TabToolTipContent_Preview.GetString();
            }
            else if (kind == ReportDesignerDocumentViewKind.ScriptEditor)
            {
                return ReportStringId.UD_TabToolTipContent_Script.GetString();
            }
            else
                throw new ArgumentException("value");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }

    public class ViewKindToTabDisplayNameConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // These branches mirror the tooltip converter's, so a new view kind must be added to
            // both, or either one throws for it.
            var kind = (ReportDesignerDocumentViewKind)value;
            if (kind == ReportDesignerDocumentViewKind.Design)
            {
                return ReportStringId.UD_TabName_Report.GetString();
            }
            else if (kind == ReportDesignerDocumentViewKind.Preview)
            {
                return ReportStringId.UD_TabName_Preview.GetString();
            }
            else if (kind == ReportDesignerDocumentViewKind.ScriptEditor)
            {
                return ReportStringId.UD_TabName_Script.GetString();
            }
            else
                throw new ArgumentException("value");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }


        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
