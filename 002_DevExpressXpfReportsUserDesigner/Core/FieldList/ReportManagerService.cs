// The report manager that ReportManagerBehaviorBase builds a report menu from and GridReportManagerService
// derives from, but the copy lacks (ReportManagerService, ReportManagerServiceViewModel, ReportInfoViewModel).
// It lists the predefined reports (PredefinedReportsStore, read-only) and the reports saved through it (kept as
// layout and info bytes by PersistentReportSerializer and PersistentReportInfoSerializer for the service's life),
// and opens a report in a preview or designer window (IReportManagerService).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Native;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Reports.UserDesigner.Extensions.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
    public abstract class ReportManagerService : Behavior<DependencyObject>, IReportManagerService {
        readonly Dictionary<string, Tuple<byte[], byte[]>> savedReports = new Dictionary<string, Tuple<byte[], byte[]>>();
        readonly PersistentReportSerializer reportSerializer = new PersistentReportSerializer();
        readonly PersistentReportInfoSerializer infoSerializer = new PersistentReportInfoSerializer();

        protected ReportManagerService() {
            PredefinedReports = new PredefinedReportCollection();
            PredefinedReports.CollectionChanged += (s, e) => RaiseReportsChanged();
            ViewModel = new ReportManagerServiceViewModel(this);
        }
        // Reports the host ships; they open but cannot be renamed or deleted.
        public PredefinedReportCollection PredefinedReports { get; private set; }
        public ReportManagerServiceViewModel ViewModel { get; private set; }
        public event EventHandler ReportsChanged;
        public virtual bool HasPreview { get { return false; } }
        public virtual void AssignDataSource(XtraReport report) { }
        // A report for the host's data: the given one (or a new one) with the data source assigned.
        public virtual XtraReport GenerateReport(XtraReport initialReport) {
            var report = initialReport ?? new XtraReport();
            AssignDataSource(report);
            return report;
        }
        // The predefined reports first, then the saved ones.
        public IEnumerable<ReportInfo> GetReports() {
            var predefined = new PredefinedReportsStore(PredefinedReports);
            return predefined.GetKeys().Select(predefined.GetMetadata)
                .Concat(savedReports.Values.Select(x => infoSerializer.Load(x.Item1)))
                .Where(x => x != null).ToList();
        }
        public XtraReport LoadReport(ReportInfo info) {
            Tuple<byte[], byte[]> saved;
            if(savedReports.TryGetValue(info.Key, out saved))
                return reportSerializer.Load(saved.Item2);
            var report = new PredefinedReportsStore(PredefinedReports).GetItem(info.Key);
            if(report != null)
                AssignDataSource(report);
            return report;
        }
        // Saves the report's layout under its info; a report without one, or a predefined one, is saved as a new report.
        public void UpdateReport(ReportInfo info, XtraReport report) {
            if(report == null)
                return;
            if(info == null || info.IsReadOnly)
                info = new ReportInfo(Guid.NewGuid().ToString(), false) { Name = info != null ? info.Name : (string.IsNullOrEmpty(report.Name) ? report.GetType().Name : report.Name) };
            savedReports[info.Key] = Tuple.Create(infoSerializer.Save(info), reportSerializer.Save(report));
            RaiseReportsChanged();
        }
        public void RenameReport(ReportInfo info, string name) {
            Tuple<byte[], byte[]> saved;
            if(info.IsReadOnly || string.IsNullOrWhiteSpace(name) || !savedReports.TryGetValue(info.Key, out saved))
                return;
            info.Name = name;
            savedReports[info.Key] = Tuple.Create(infoSerializer.Save(info), saved.Item2);
            RaiseReportsChanged();
        }
        public void DeleteReport(ReportInfo info) {
            if(!info.IsReadOnly && savedReports.Remove(info.Key))
                RaiseReportsChanged();
        }
        // Opens the report (or the one the info names, or a new one for the wizard) in a preview window when a
        // preview is asked for, else in a designer window whose report is saved back when the window closes.
        public void ShowReport(XtraReport report, ReportInfo info, bool forcePreview, bool forceEdit, bool showWizard) {
            if(report == null)
                report = info != null ? LoadReport(info) : GenerateReport(null);
            if(report == null)
                return;
            if(forcePreview && !forceEdit && !showWizard) {
                report.CreateDocument(false);
                ShowWindow(new DocumentPreviewControl { DocumentSource = report }, info != null ? info.Name : report.Name);
                return;
            }
            var designer = new ReportDesigner();
            designer.OpenDocument(report);
            var window = ShowWindow(designer, info != null ? info.Name : report.Name);
            window.Closed += (s, e) => UpdateReport(info, report);
        }
        protected virtual Window ShowWindow(object content, string title) {
            var window = new DXWindow { Content = content, Title = title ?? string.Empty, Owner = AssociatedObject as Window };
            window.Show();
            return window;
        }
        void RaiseReportsChanged() {
            var handler = ReportsChanged;
            if(handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    public class ReportManagerServiceViewModel {
        readonly ReportManagerService service;
        public ReportManagerServiceViewModel(ReportManagerService service) {
            this.service = service;
            ShowReportPreviewCommand = new DelegateCommand(() => service.ShowReport(service.GenerateReport(null), null, true, false, false));
            ShowReportWizardCommand = new DelegateCommand(() => service.ShowReportWizard());
        }
        public IEnumerable<ReportInfoViewModel> Reports { get { return service.GetReports().Select(x => new ReportInfoViewModel(service, x)).ToList(); } }
        public bool IsPrintPreviewAvailable { get { return service.HasPreview; } }
        public ICommand ShowReportPreviewCommand { get; private set; }
        public ICommand ShowReportWizardCommand { get; private set; }
    }

    public class ReportInfoViewModel {
        public ReportInfoViewModel(ReportManagerService service, ReportInfo info) {
            Info = info;
            PreviewCommand = new DelegateCommand(() => service.ShowReport(info, true, false));
            ShowCommand = new DelegateCommand(() => service.ShowReport(info, false, true));
            RenameCommand = new DelegateCommand(() => Rename(service));
            DeleteCommand = new DelegateCommand(() => service.DeleteReport(info));
        }
        public ReportInfo Info { get; private set; }
        public ICommand PreviewCommand { get; private set; }
        public ICommand ShowCommand { get; private set; }
        public ICommand RenameCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        // Asks for the new name in a small dialog; the report is renamed only when the dialog is confirmed.
        void Rename(ReportManagerService service) {
            var window = new DXWindow { SizeToContent = SizeToContent.WidthAndHeight, ResizeMode = ResizeMode.NoResize };
            var dialog = new ReportNameDialogViewModel(window.Close) { Name = Info.Name };
            var name = new TextBox { MinWidth = 200 };
            name.SetBinding(TextBox.TextProperty, new Binding("Name") { Source = dialog, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            var ok = new Button { Content = "OK", IsDefault = true };
            ok.Click += (s, e) => dialog.OK();
            var cancel = new Button { Content = "Cancel", IsCancel = true };
            cancel.Click += (s, e) => dialog.Cancel();
            var panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(name);
            panel.Children.Add(ok);
            panel.Children.Add(cancel);
            window.Content = panel;
            window.ShowDialog();
            if(dialog.IsOK)
                service.RenameReport(Info, dialog.Name);
        }
    }
}
