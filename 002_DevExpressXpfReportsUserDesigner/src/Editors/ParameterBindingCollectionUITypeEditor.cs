/*
 * Provides a report-designer editor for a subreport's parameter bindings, which can sync those
 * bindings with the parameters of the report the subreport points to. Whenever the edited value or
 * the report model changes, the referenced report is loaded from the designer's report storage.
 * The loaded report is disposed on reload or when the editor unloads. Sync removes bindings that
 * ParameterBindingHelper reports as odd and adds the missing ones it reports, using the base
 * collection editor's RemoveItem and AddItem.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using System.Windows;
using System.Windows.Input;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class ParameterBindingCollectionUITypeEditor : ReportDesignerSingleSelectionCollectionEditor {
        static ParameterBindingCollectionUITypeEditor() {
            DependencyPropertyRegistrator<ParameterBindingCollectionUITypeEditor>.New()
                .OverrideDefaultStyleKey();
        }
        public ParameterBindingCollectionUITypeEditor() {
            syncCommand = DelegateCommandFactory.Create(Sync, CanSync);
            // The loaded source report is disposed when the editor leaves the visual tree, and the
            // field is cleared so that later checks see no report.
            Unloaded += (s, e) => {
                if(reportSource != null) {
                    reportSource.Dispose();
                    reportSource = null;
                }
            };
        }
        public ICommand SyncCommand { get { return syncCommand; } }
        public override object CreateItem() { return new ParameterBinding(); }
        protected override void OnEditValueChanged() {
            base.OnEditValueChanged();
            if(EditValue == null)
                return;
            InitializeSubreportData();
        }
        private readonly ICommand syncCommand;
        protected override void OnReportModelChanged(DependencyPropertyChangedEventArgs e) {
            base.OnReportModelChanged(e);
            if(ReportModel == null)
                return;
            // The designer is resolved here because InitializeSubreportData needs its report
            // storage and serializer.
            reportDesigner = ReportDesigner.GetDesigner(ReportModel);
            InitializeSubreportData();
        }
        ReportDesigner reportDesigner;
        XRSubreport subreport;
        XtraReport reportSource;
        void InitializeSubreportData() {
            // Loading needs the report model, the designer and an edited value together; either
            // change handler may run first, so both call this method.
            if(ReportModel != null && reportDesigner != null && EditValue != null) {
                subreport = GetSubreport();
                if(reportSource != null) {
                    reportSource.Dispose();
                    reportSource = null;
                }
                // A subreport without a source URL leaves reportSource null, which disables Sync.
                if(!string.IsNullOrEmpty(subreport.ReportSourceUrl))
                    reportSource = reportDesigner.ReportStorage.LoadOrFail(subreport.ReportSourceUrl, reportDesigner.ReportSerializer);
            }
        }
        private bool CanSync() {
            if(reportSource == null) return false;
            var bindings = new ParameterBindingHelper(reportSource.Parameters, subreport.ParameterBindings);
            var oddBindings = bindings.GetOddBindings();
            var missedBindings = bindings.GetMissedBindings();
            // Sync is enabled only when at least one binding is odd or missing relative to the
            // source report's parameters.
            return oddBindings.Length > 0 || missedBindings.Length > 0;
        }
        private void Sync() {
            if(reportSource == null) return;
            var bindings = new ParameterBindingHelper(reportSource.Parameters, subreport.ParameterBindings);
            var oddBindings = bindings.GetOddBindings();
            var missedBindings = bindings.GetMissedBindings();
            var editorItems = controller.GetCollectionEditorItems();
            foreach(var oddBinding in oddBindings) {
                foreach(var item in editorItems) {
                    if(oddBinding == SelectionModelHelper<IDiagramItem, ParameterBinding>.GetUnderlyingItem(item)) {
                        // Each odd binding's editor item is selected first, because RemoveItem
                        // takes no argument and acts on the selection.
                        SelectedItem = item;
                        RemoveItem();
                        break;
                    }
                }
            }
            foreach(var missedBinding in missedBindings) {
                AddItem(missedBinding);
            }
        }
        XRSubreport GetSubreport() {
            var subreportProvider = (PropertiesProvider<IDiagramItem, ParameterBindingCollection>)EditValue.PropertiesProvider;
            var subreportDiagramItem = (XRSubreportDiagramItem)subreportProvider.MainComponent;
            return subreportDiagramItem.XRObject;
        }
    }
}
