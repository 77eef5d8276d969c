/*
 * Declares how the report designer gets the DataTemplate for each of its dialogs. There are
 * thirteen methods, one per dialog, and each takes a FrameworkElement and returns that dialog's
 * template.
 */
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    /// <summary>
    /// Adding a dialog means adding a method here with no default body, and every existing
    /// implementation must then supply it before it compiles.
    /// </summary>
    public interface IReportDesignerResourceProvider {
        DataTemplate GetPageSetupDialogTemplate(FrameworkElement element);
        DataTemplate GetChartSeriesCollectionDialogTemplate(FrameworkElement element);
        DataTemplate GetChartAnnotationsCollectionDialogTemplate(FrameworkElement element);
        DataTemplate GetDataSourceWizardDialogTemplate(FrameworkElement element);
        DataTemplate GetCalculatedFieldsDialogTemplate(FrameworkElement element);
        DataTemplate GetAddNewParameterDialogTemplate(FrameworkElement element);
        DataTemplate GetManageQueriesDialogTemplate(FrameworkElement element);
        DataTemplate GetMasterDetailDialogTemplate(FrameworkElement element);
        DataTemplate GetManageRelationsDialogTemplate(FrameworkElement element);
        DataTemplate GetFavoritePropertiesEditorDialogTemplate(FrameworkElement element);
        DataTemplate GetSplitTableCellsEditorDialogTemplate(FrameworkElement element);
        DataTemplate GetSetExpressionDialogTemplate(FrameworkElement element);
        DataTemplate GetConvertBindingsQuestionDialogTemplate(FrameworkElement element);
    }
}
