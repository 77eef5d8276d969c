// The pivot grid designer's Appearances page (the designer builds it next to the Fields, Layout and Printing Settings
// pages), written from PivotGridDesigner's call: it keeps the file dialogs it loads and saves appearances through.
namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner {
    using System;
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Mvvm.POCO;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

    [POCOViewModel]
    public class AppearancesPageViewModel : PageViewModelBase {
        public static AppearancesPageViewModel Create(GroupViewModel group, XRPivotGridDiagramItem pivotGridDiagramItem, Action<Action<IOpenFileDialogService>> doWithOpenFileDialogService, Action<Action<ISaveFileDialogService>> doWithSaveFileDialogService) {
            return ViewModelSource.Create(() => new AppearancesPageViewModel(group, pivotGridDiagramItem, doWithOpenFileDialogService, doWithSaveFileDialogService));
        }
        protected AppearancesPageViewModel(GroupViewModel group, XRPivotGridDiagramItem pivotGridDiagramItem, Action<Action<IOpenFileDialogService>> doWithOpenFileDialogService, Action<Action<ISaveFileDialogService>> doWithSaveFileDialogService) : base(pivotGridDiagramItem, group, "Appearances") {
            DoWithOpenFileDialogService = doWithOpenFileDialogService;
            DoWithSaveFileDialogService = doWithSaveFileDialogService;
        }
        protected Action<Action<IOpenFileDialogService>> DoWithOpenFileDialogService { get; private set; }
        protected Action<Action<ISaveFileDialogService>> DoWithSaveFileDialogService { get; private set; }
    }
}
