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
        // The wizard dialog the new-report command shows; none set, no wizard runs.
        public IDialogService WizardDialogService { get; set; }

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
            public bool ShowDialog() { return dialog.ShowDialog(Application.Current?.MainWindow) == true; }
        }
    }
}
