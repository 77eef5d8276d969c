/*
 * Supplies the DataTemplates for the designer's dialogs by finding each one by its theme key in
 * the resources reachable from a given element. Each template is cached after it is found. Every
 * public getter passes its own field and key to GetResource, so each template is looked up at most
 * once per provider instance. Later calls return the cached template no matter which element is
 * passed.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System.Windows;
    using DevExpress.Xpf.Reports.UserDesigner.Themes;
    public class ReportDesignerResourceProvider : IReportDesignerResourceProvider {
        /// <summary>
        /// Each field caches one template for one getter, and null means it has not been looked up
        /// yet.
        /// </summary>
        DataTemplate pageSetupTemplate;
        DataTemplate chartSeriesTemplate;
        DataTemplate chartAnnotationsTemplate;
        DataTemplate dataSourceWizardDialogTemplate;
        DataTemplate calculatedFieldsDialogTemplate;
        DataTemplate manageQueriesDialogTemplate;
        DataTemplate manageRelationsDialogTemplate;
        DataTemplate splitTableCellsEditorDialogTemplate;
        DataTemplate addNewParameterDialogTemplate;
        DataTemplate favoritePropertiesEditorDialogTemplate;
        DataTemplate setExpressionDialogTemplate;
        DataTemplate convertBindingsQuestionDialogTemplate;
        DataTemplate masterDetailDialogTemplate;
        /// <summary>
        /// The element matters only on the first call, as the starting point of the lookup. After
        /// that it is not used, so a later call may pass a different element, or even null, and
        /// still get the first result.
        /// </summary>
        public DataTemplate GetSetExpressionDialogTemplate(FrameworkElement element) {
            return GetResource(element, ref setExpressionDialogTemplate, ReportDesignerDialogThemeKeys.SetExpressionDialogTemplate);
        }
        public DataTemplate GetSplitTableCellsEditorDialogTemplate(FrameworkElement element) {
            return GetResource(element, ref splitTableCellsEditorDialogTemplate, ReportDesignerDialogThemeKeys.SplitTableCellsEditorDialogTemplate);
        }
        public DataTemplate GetPageSetupDialogTemplate(FrameworkElement element) {
            return GetResource(element, ref pageSetupTemplate, ReportDesignerDialogThemeKeys.PageSetupDialogServiceTemplate);
        }
        public DataTemplate GetChartSeriesCollectionDialogTemplate(FrameworkElement element) {
            return GetResource(element, ref chartSeriesTemplate, ReportDesignerDialogThemeKeys.ChartSeriesCollectionEditorDialogServiceTemplate);
        }
        public DataTemplate GetChartAnnotationsCollectionDialogTemplate(FrameworkElement element) {
            return GetResource(element, ref chartAnnotationsTemplate, ReportDesignerDialogThemeKeys.ChartAnnotationsEditorDialogServiceTemplate);
        }
        public DataTemplate GetDataSourceWizardDialogTemplate(FrameworkElement element) {
            return GetResource(element, ref dataSourceWizardDialogTemplate, ReportDesignerDialogThemeKeys.DataSourceWizardDialogTemplate);
        }
        public DataTemplate GetCalculatedFieldsDialogTemplate(FrameworkElement element) {
            return GetResource(element, ref calculatedFieldsDialogTemplate, ReportDesignerDialogThemeKeys.CalculatedFieldsDialogTemplate);
        }
        public DataTemplate GetManageQueriesDialogTemplate(FrameworkElement element) {
            return GetResource(element, ref manageQueriesDialogTemplate, ReportDesignerDialogThemeKeys.ManageQueriesDialogTemplate);
        }
        public DataTemplate GetManageRelationsDialogTemplate(FrameworkElement element) {
            return GetResource(element, ref manageRelationsDialogTemplate, ReportDesignerDialogThemeKeys.ManageRelationsDialogTemplate);
        }
        public DataTemplate GetMasterDetailDialogTemplate(FrameworkElement element) {
            return GetResource(element, ref masterDetailDialogTemplate, ReportDesignerDialogThemeKeys.MasterDetailEditorDialogTemplate);
        }
        public DataTemplate GetAddNewParameterDialogTemplate(FrameworkElement element) {
            return GetResource(element, ref addNewParameterDialogTemplate, ReportDesignerDialogThemeKeys.AddNewParameterDialogServiceTemplate);
        }
        public DataTemplate GetFavoritePropertiesEditorDialogTemplate(FrameworkElement element) {
            return GetResource(element, ref favoritePropertiesEditorDialogTemplate, ReportDesignerDialogThemeKeys.FavoritePropertiesEditorDialogServiceTemplate);
        }
        public DataTemplate GetConvertBindingsQuestionDialogTemplate(FrameworkElement element) {
            return GetResource(element, ref convertBindingsQuestionDialogTemplate, ReportDesignerDialogThemeKeys.ConvertBindingsQuestionDialogServiceTemplate);
        }
        /// <summary>
        /// The getter's own field is passed by ref, so the value found is written back into that
        /// specific cache slot. When the field is null, FindResource searches from the element up
        /// through its ancestors and then the application resources for the key wrapped in a
        /// ReportDesignerDialogThemeKeysExtension. FindResource throws if the key is not found, and
        /// a resource of another type makes the cast throw. In both cases nothing is cached and the
        /// next call tries again.
        /// </summary>
        T GetResource<T>(FrameworkElement element, ref T field, ReportDesignerDialogThemeKeys key) where T : class {
            return field ?? (field = (T)element.FindResource(new ReportDesignerDialogThemeKeysExtension(){ ResourceKey = key }));
        }
    }
}
