/*
 * Multi-value converter that builds the description shown for the selected item in the expression
 * editor. values[0] is the selected item, values[1] the field list node and values[2] an optional
 * color provider. Items outside the Fields category get an HTML description colored as field
 * names. Fields get plain text with their data type and the node's description.
 */
using DevExpress.XtraReports.Localization;
using System;
using System.Drawing;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Data.Controls.ExpressionEditor;
using DevExpress.DataAccess.Native.Localization;
using DevExpress.DataAccess.Native.ExpressionEditor;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class SelectedOperatorToDescriptionConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if(values[0] == null || values[0] == DependencyProperty.UnsetValue)
                return null;
            var provider = values[2] as IExpressionEditorColorProvider;
            var info = values[0] as ColumnInfo;
            // The category is compared with the localized Fields caption, so both sides must come
            // from the same localizer.
            if(info == null || info.Category != ReportDesignerLocalizer.GetString(ReportDesignerStringId.ExpressionEditor_Fields_Caption)) {
                // values[0] must be an ItemInfoBase. Without a provider, Return falls back to
                // Color.Empty.
                return ItemDescriptionHelper.FormatItemHtmlDescription(
                 (ItemInfoBase)values[0],
                 provider.Return(p => p.GetColorForElement(ExpressionElementKind.FieldName), () => Color.Empty));
            }
            // A field with no resolved node yields null.
            if (values[1] == null || values[1] == DependencyProperty.UnsetValue)
                return null;
            var node = (FieldListNodeBase)values[1];
            StringBuilder sb = new StringBuilder();
            // The type line is skipped for list nodes and when Type is null. Example: a non-list
            // field with a type and a description gives a type line, a caption line, then the
            // description; with neither, the result is an empty string.
            if (!FieldListNodeExtension.IsListNode(node) && info.Type != null)
                sb.AppendLine(DevExpress.XtraReports.Localization.ReportStringId.UD_Expression_SelectedItemDataType.GetString() + info.Type);
            if (!string.IsNullOrEmpty(node.Description)) {
                sb.AppendLine(DevExpress.XtraReports.Localization.ReportLocalizer.GetString(DevExpress.XtraReports.Localization.ReportStringId.UD_Expression_SelectedItemDescription));
                sb.Append(node.Description);
            }
            return sb.ToString();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
    public class SelectedOperatorToDescriptionConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            // Returns a new converter for each use.
            return new SelectedOperatorToDescriptionConverter();
        }
    }
}
