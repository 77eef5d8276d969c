// The designer's UI services (message box, file dialogs, wizard dialog) and the attached Designer value
// through which diagram items, editors and converters find their designer (ReportDesigner.GetDesigner);
// written from 002's callers (XREditorCommands, ReportDesignerCommands, editors, BandsHelper).
using System;
using System.Windows;
using DevExpress.Mvvm;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public partial class ReportDesigner {
        // Inherited, so every element under the designer (the diagram and its items) finds it.
        public static readonly DependencyProperty DesignerProperty = DependencyProperty.RegisterAttached("Designer", typeof(ReportDesigner), typeof(ReportDesigner),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static void SetDesigner(DependencyObject d, ReportDesigner value) { d.SetValue(DesignerProperty, value); }
        // A diagram item that is not in the visual tree asks its diagram.
        public static ReportDesigner GetDesigner(DependencyObject d) {
            if(d == null)
                return null;
            var designer = (ReportDesigner)d.GetValue(DesignerProperty);
            var item = d as DevExpress.Xpf.Diagram.DiagramItem;
            return designer ?? (item == null ? null : GetDesigner(DevExpress.Xpf.Diagram.DiagramItemExtensions.GetDiagram(item)));
        }

        // The data source wizard's options, which the connection and query editors hand on.
        public DevExpress.DataAccess.UI.Wizard.DataSourceWizardSettings DataSourceWizardSettings { get; set; } = new DevExpress.DataAccess.UI.Wizard.DataSourceWizardSettings();
        // The document selector (tabs) the designer shows its documents in; elements under it find it.
        public static readonly DependencyProperty DocumentSelectorProperty = DependencyProperty.RegisterAttached("DocumentSelector", typeof(object), typeof(ReportDesigner),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static object GetDocumentSelector(DependencyObject d) { return d.GetValue(DocumentSelectorProperty); }
        public static void SetDocumentSelector(DependencyObject d, object value) { d.SetValue(DocumentSelectorProperty, value); }
        // Bar actions the host adds to the surface's context menus (each for the menu its container name gives, or for all).
        public System.Collections.ObjectModel.ObservableCollection<DevExpress.Xpf.Bars.IBarManagerControllerAction> ContextMenuCustomizationActions { get; } = new System.Collections.ObjectModel.ObservableCollection<DevExpress.Xpf.Bars.IBarManagerControllerAction>();
        // How the property grid looks (office-inspired or plain, favorites shown).
        public PropertyGridOptions PropertyGridOptions { get; set; } = new PropertyGridOptions();
        // The wizard dialog the new-report command shows; none set, no wizard runs.
        public IDialogService WizardDialogService { get; set; }

        // The document shown under an element: the designer's panes, the surface and its items.
        public static readonly DependencyProperty DocumentProperty = DependencyProperty.RegisterAttached("Document", typeof(ReportDesignerDocument), typeof(ReportDesigner),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static ReportDesignerDocument GetDocument(DependencyObject d) { return (ReportDesignerDocument)d.GetValue(DocumentProperty); }
        public static void SetDocument(DependencyObject d, ReportDesignerDocument value) { d.SetValue(DocumentProperty, value); }
        // The UI that takes a new report before it opens (the report wizard); none set, the report opens as it is.
        public INewReportUIService NewReportUIService { get; set; }
        public Native.IReportDesignerResourceProvider ResourceProvider { get; set; } = new Native.ReportDesignerResourceProvider();
        // Closes the window that holds the designer.
        public void Exit() {
            Window.GetWindow(this)?.Close();
        }
        public void DoWithSplashScreenService(Action<ISplashScreenService> action) {
            action(new WaitCursorSplashScreenService());
        }
        // Long loads show the wait cursor over the application.
        class WaitCursorSplashScreenService : ISplashScreenService {
            public void ShowSplashScreen() { System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait; }
            public void HideSplashScreen() { System.Windows.Input.Mouse.OverrideCursor = null; }
            public void SetSplashScreenState(object state) { }
        }
        // The field list's options, set by ReportDesignerFieldListOptionsBehavior on the designer and read by the field lists under it.
        public static readonly DependencyProperty ShowComplexPropertiesProperty = DependencyProperty.RegisterAttached("ShowComplexProperties", typeof(DevExpress.XtraReports.Native.FieldList.ShowComplexProperties), typeof(ReportDesigner),
            new FrameworkPropertyMetadata(default(DevExpress.XtraReports.Native.FieldList.ShowComplexProperties), FrameworkPropertyMetadataOptions.Inherits));
        public static void SetShowComplexProperties(DependencyObject d, DevExpress.XtraReports.Native.FieldList.ShowComplexProperties value) { d.SetValue(ShowComplexPropertiesProperty, value); }
        public static DevExpress.XtraReports.Native.FieldList.ShowComplexProperties GetShowComplexProperties(DependencyObject d) { return (DevExpress.XtraReports.Native.FieldList.ShowComplexProperties)d.GetValue(ShowComplexPropertiesProperty); }
        public static readonly DependencyProperty PropertiesSortOrderProperty = DependencyProperty.RegisterAttached("PropertiesSortOrder", typeof(DevExpress.Data.ColumnSortOrder), typeof(ReportDesigner),
            new FrameworkPropertyMetadata(DevExpress.Data.ColumnSortOrder.Ascending, FrameworkPropertyMetadataOptions.Inherits));
        public static void SetPropertiesSortOrder(DependencyObject d, DevExpress.Data.ColumnSortOrder value) { d.SetValue(PropertiesSortOrderProperty, value); }
        public static DevExpress.Data.ColumnSortOrder GetPropertiesSortOrder(DependencyObject d) { return (DevExpress.Data.ColumnSortOrder)d.GetValue(PropertiesSortOrderProperty); }
        public void DoWithMessageBoxService(Action<IMessageBoxService> action) {
            action(new DevExpress.Xpf.Core.DXMessageBoxService());
        }
        public void DoWithOpenFileDialogService(Action<IOpenFileDialogService> action) {
            action(new FileDialogService(new Microsoft.Win32.OpenFileDialog()));
        }
        public void DoWithSaveFileDialogService(Action<ISaveFileDialogService> action) {
            action(new FileDialogService(new Microsoft.Win32.SaveFileDialog()));
        }
        void Native.INativeReportDesignerUI.DoWithWizardDialogService(Action<IDialogService> action) {
            if(WizardDialogService != null)
                action(WizardDialogService);
        }

        class FileDialogService : IOpenFileDialogService, ISaveFileDialogService {
            readonly Microsoft.Win32.FileDialog dialog;
            public FileDialogService(Microsoft.Win32.FileDialog dialog) { this.dialog = dialog; }
            public string Filter { get { return dialog.Filter; } set { dialog.Filter = value; } }
            public string Title { get { return dialog.Title; } set { dialog.Title = value; } }
            public string DefaultFileName { get { return dialog.FileName; } set { dialog.FileName = value; } }
            public string FileName { get { return dialog.FileName; } }
            public int FilterIndex { get { return dialog.FilterIndex; } set { dialog.FilterIndex = value; } }
            public System.IO.FileInfo File { get { return string.IsNullOrEmpty(dialog.FileName) ? null : new System.IO.FileInfo(dialog.FileName); } }
            public bool ShowDialog() { return dialog.ShowDialog(Application.Current?.MainWindow) == true; }
        }
    }
}
