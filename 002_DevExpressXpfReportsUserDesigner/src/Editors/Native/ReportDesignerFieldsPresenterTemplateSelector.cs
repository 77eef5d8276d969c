/*
 * Chooses the documentation layout for items in the expression editor's field list. Only a
 * CategoryNode whose Category equals the localized Fields caption gets the full-description
 * layout. Every other item, including items that are not category nodes, gets the short layout.
 */
using DevExpress.DataAccess.Native.ExpressionEditor;
using DevExpress.Xpf.ExpressionEditor.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using System.Windows;
using DevExpress.Xpf.ExpressionEditor.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class ReportDesignerFieldsPresenterTemplateSelector : FieldsPresenterTemplateSelector {
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            var categoryNode = item as CategoryNode;
            bool iSFieldsCategory =
                categoryNode != null
                && categoryNode.Category == ReportDesignerLocalizer.GetString(ReportDesignerStringId.ExpressionEditor_Fields_Caption);
            return GetTemplateByKey(container, iSFieldsCategory
                ? DocumentationControlTemplateKeys.FullDescriptionLayout
                : DocumentationControlTemplateKeys.ShortDescriptionLayout);
        }
    }
}
