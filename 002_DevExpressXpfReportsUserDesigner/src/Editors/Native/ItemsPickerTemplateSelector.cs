/*
 * Picks the data template for the expression editor's item picker. It maps a CategoryNode's
 * caption to an ItemPickerType and looks the template up through a theme key on the container
 * element.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.DataAccess.Native.ExpressionEditor;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native
{
    public class ItemsPickerTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = (FrameworkElement)container;

            // A null item falls back to the Functions template.
            if (item == null)
                return element.TryFindResource(new ReportDesignerExpressionEditorThemeKeyExtension() { ResourceKey = ItemPickerType.Functions }) as DataTemplate;

            // Non-null items must be CategoryNode instances and the container a FrameworkElement,
            // or the casts throw.
            ItemPickerType actualPickerType = SetActualPickerType((CategoryNode)item);
            return element.TryFindResource(new ReportDesignerExpressionEditorThemeKeyExtension() { ResourceKey = actualPickerType }) as DataTemplate;
        }

        /// <summary>
        /// Compares the category against localized captions, so a category matching none of Fields,
        /// ReportItems or Values maps to Functions.
        /// </summary>
        ItemPickerType SetActualPickerType(CategoryNode item)
        {
            if (item.Category == ReportStringId.ExpressionEditor_Fields_Caption.GetString())
                return ItemPickerType.Fields;
            if (item.Category == ReportStringId.ExpressionEditor_ReportItems_Caption.GetString())
                return ItemPickerType.ReportItems;
            if (item.Category == ReportStringId.ExpressionEditor_Values_Caption.GetString())
                return ItemPickerType.Values;
            return ItemPickerType.Functions;
        }
    }
}
