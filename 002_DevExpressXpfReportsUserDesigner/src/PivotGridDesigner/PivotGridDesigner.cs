/*
 * Edits a report's pivot grid on a separate copy and writes the result back when the host window
 * closes. Setting ReportModel takes the selected item's XRPivotGrid into PivotGrid. That change
 * builds a private XtraReport holding a copy of the grid, with its own diagram model, plus four
 * page view models in two groups that all edit the copy. Pages reach dialog and message-box
 * services only through the DoWith callbacks. Closing runs Save, which in one undo transaction
 * copies the edited settings onto the original grid and swaps its field items for the edited
 * fields.
 */
using DevExpress.Diagram.Core;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UI.PivotGrid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Printing.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner {
    /// <summary>
    /// Minimal owner for the standalone model factory built in CreateEditingPivotGridDiagramItem.
    /// It supplies a single StandardModelsRegistry, created on first read and reused after that,
    /// and ignores subreport, wizard and property requests.
    /// </summary>
    sealed class ReportModelOwner : IReportModelOwner {
        IEnumerable<IModelRegistry> modelRegistries;

        IEnumerable<IModelRegistry> IReportModelOwner.ModelRegistries => modelRegistries ?? (modelRegistries = new StandardModelsRegistry().Yield());

        void IReportModelOwner.OpenSubreport(XRSubreportDiagramItem subreportDiagramItem) {}

        void IReportModelOwner.RunWizard() {}

        void IReportModelOwner.ShowProperties() {}
    }
    public class PivotGridDesigner : Control {
        public static readonly DependencyProperty ReportModelProperty;
        public static readonly DependencyProperty SelectedGroupProperty;
        public static readonly DependencyProperty SelectedPageViewModelProperty;
        static readonly DependencyPropertyKey SelectedPageViewModelPropertyKey;
        public static readonly DependencyProperty PivotGridProperty;
        static readonly DependencyPropertyKey PivotGridPropertyKey;
        public static readonly DependencyProperty OpenFileDialogServiceTemplateProperty;
        static readonly Action<PivotGridDesigner, Action<IOpenFileDialogService>> openFileDialogServiceAccessor;
        public static readonly DependencyProperty SaveFileDialogServiceTemplateProperty;
        static readonly Action<PivotGridDesigner, Action<ISaveFileDialogService>> saveFileDialogServiceAccessor;
        public static readonly DependencyProperty MessageBoxServiceTemplateProperty;
        static readonly Action<PivotGridDesigner, Action<IMessageBoxService>> messageBoxServiceAccessor;

        /// <summary>
        /// Diagram item of the grid copy inside the private report. Every page edits it, and Save
        /// reads its fields and settings back into the real grid.
        /// </summary>
        XRPivotGridDiagramItem editingPivotGridDiagramItem;
        readonly ICommand closingCommand;
        /// <summary>
        /// Pages shown by the designer. They are filled in OnPivotGridChanged, watched for
        /// selection, and unsubscribed on closing.
        /// </summary>
        readonly ObservableCollection<PageViewModelBase> views;
        /// <summary>
        /// Holds the lazy sequence rather than a list, so each enumeration runs CreateGroups again
        /// and yields new GroupViewModel instances.
        /// </summary>
        readonly IEnumerable<GroupViewModel> groups;


        /// <summary>
        /// Registers the dependency properties with their change callbacks: a ReportModel change
        /// sets PivotGrid, and a PivotGrid change builds the pages. Each service template
        /// registration also produces an accessor delegate, kept in a static field for the matching
        /// DoWith method.
        /// </summary>
        static PivotGridDesigner() {
            var dependencyPropertyRegistrator = DependencyPropertyRegistrator<PivotGridDesigner>.New();
            dependencyPropertyRegistrator.Register<XtraReportDiagramItem>(d => d.ReportModel, out ReportModelProperty, null, d => {
                d.OnReportModelChanged();
            });
            dependencyPropertyRegistrator.Register<GroupViewModel>(d => d.SelectedGroup, out SelectedGroupProperty, null, d => {
                d.OnSelectedGroupChanged();
            });
            dependencyPropertyRegistrator.RegisterReadOnly(d => d.SelectedPageViewModel, out SelectedPageViewModelPropertyKey, out SelectedPageViewModelProperty);
            dependencyPropertyRegistrator.RegisterReadOnly(d => d.PivotGrid, out PivotGridPropertyKey, out PivotGridProperty, null, d => {
                d.OnPivotGridChanged();
            });
            ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty(dependencyPropertyRegistrator, d => d.OpenFileDialogServiceTemplate, out OpenFileDialogServiceTemplateProperty, out openFileDialogServiceAccessor);
            ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty(dependencyPropertyRegistrator, d => d.SaveFileDialogServiceTemplate, out SaveFileDialogServiceTemplateProperty, out saveFileDialogServiceAccessor);
            ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty(dependencyPropertyRegistrator, d => d.MessageBoxServiceTemplate, out MessageBoxServiceTemplateProperty, out messageBoxServiceAccessor);
            dependencyPropertyRegistrator.OverrideDefaultStyleKey();
        }
        public PivotGridDesigner() {
            views = new ObservableCollection<PageViewModelBase>();
            closingCommand = DelegateCommandFactory.Create(OnClosing);
            groups = CreateGroups();
        }

        public ICommand ClosingCommand => closingCommand;
        public ObservableCollection<PageViewModelBase> Views => views;
        public XtraReportDiagramItem ReportModel {
            get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
            set { SetValue(ReportModelProperty, value); }
        }
        /// <summary>
        /// Only the model's current selection is read. The cast throws if that selection is a
        /// non-null object that is not an XRPivotGrid.
        /// </summary>
        void OnReportModelChanged() {
            if(ReportModel == null) {
                return;
            }
            PivotGrid = (XRPivotGrid)ReportModel.SelectedModel.XRObject;
        }
        public GroupViewModel SelectedGroup {
            get { return (GroupViewModel)GetValue(SelectedGroupProperty); }
            set { SetValue(SelectedGroupProperty, value); }
        }
        /// <summary>
        /// Marks the first page whose Group is this same instance as selected. That page's
        /// IsSelectedChanged then updates SelectedPageViewModel.
        /// </summary>
        void OnSelectedGroupChanged() {
            if(SelectedGroup == null) {
                return;
            }
            var pageViewModel = views.FirstOrDefault(x => x.Group == SelectedGroup);
            pageViewModel.IsSelected = true;
        }
        public PageViewModelBase SelectedPageViewModel {
            get { return (PageViewModelBase)GetValue(SelectedPageViewModelProperty); }
            private set { SetValue(SelectedPageViewModelPropertyKey, value); }
        }
        public XRPivotGrid PivotGrid {
            get { return (XRPivotGrid)GetValue(PivotGridProperty); }
            private set { SetValue(PivotGridPropertyKey, value); }
        }
        /// <summary>
        /// The editing copy is built first because every page is created against it. Fields and
        /// Layout go under the Main group, Appearances and Printing Settings under Printing.
        /// Subscribing to IsSelectedChanged lets a page's selection flow into
        /// SelectedPageViewModel.
        /// </summary>
        void OnPivotGridChanged() {
            if(PivotGrid == null) {
                return;
            }
            editingPivotGridDiagramItem = CreateEditingPivotGridDiagramItem();
            var main = groups.First(x => x.Header == "Main");
            var printing = groups.First(x => x.Header == "Printing");
            views.Add(FieldsPageViewModel.Create(main, editingPivotGridDiagramItem, DoWithMessageBoxService));
            views.Add(LayoutPageViewModel.Create(main, editingPivotGridDiagramItem, DoWithOpenFileDialogService, DoWithSaveFileDialogService, DoWithMessageBoxService));
            views.Add(AppearancesPageViewModel.Create(printing, editingPivotGridDiagramItem, DoWithOpenFileDialogService, DoWithSaveFileDialogService));
            views.Add(PrintingSettingsPageViewModel.Create(printing, editingPivotGridDiagramItem));
            foreach(var view in views) {
                view.IsSelectedChanged += SelectedPageViewModelChanged;
            }
        }
        /// <summary>
        /// Passes the action to the accessor registered for OpenFileDialogServiceTemplate. Pages
        /// get this method as a callback instead of the service itself.
        /// </summary>
        public void DoWithOpenFileDialogService(Action<IOpenFileDialogService> action) {
            openFileDialogServiceAccessor(this, action);
        }
        public DataTemplate OpenFileDialogServiceTemplate {
            get { return (DataTemplate)GetValue(OpenFileDialogServiceTemplateProperty); }
            set { SetValue(OpenFileDialogServiceTemplateProperty, value); }
        }
        /// <summary>
        /// Same pattern as above, using the accessor for SaveFileDialogServiceTemplate.
        /// </summary>
        public void DoWithSaveFileDialogService(Action<ISaveFileDialogService> action) {
            saveFileDialogServiceAccessor(this, action);
        }
        public DataTemplate SaveFileDialogServiceTemplate {
            get { return (DataTemplate)GetValue(SaveFileDialogServiceTemplateProperty); }
            set { SetValue(SaveFileDialogServiceTemplateProperty, value); }
        }
        /// <summary>
        /// Same pattern as above, using the accessor for MessageBoxServiceTemplate.
        /// </summary>
        public void DoWithMessageBoxService(Action<IMessageBoxService> action) {
            messageBoxServiceAccessor(this, action);
        }
        public DataTemplate MessageBoxServiceTemplate {
            get { return (DataTemplate)GetValue(MessageBoxServiceTemplateProperty); }
            set { SetValue(MessageBoxServiceTemplateProperty, value); }
        }
        /// <summary>
        /// Attaches a window service whose closing command runs OnClosing; that is how edits reach
        /// the real report.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            Interaction.GetBehaviors(this).Add(new CurrentWindowService() { ClosingCommand = ClosingCommand });
        }
        /// <summary>
        /// Header text also serves as the lookup key in OnPivotGridChanged. If a header is renamed,
        /// the First calls there throw.
        /// </summary>
        protected IEnumerable<GroupViewModel> CreateGroups() {
            yield return new GroupViewModel("Main", new SvgImageSourceExtension { Uri = new Uri("pack://application:,,,/DevExpress.Xpf.ReportDesigner.v18.2;component/Images/PivotGridDesigner16x16/Main.svg"), Size = new Size(24, 24) }.ProvideValue(null) as ImageSource);
            yield return new GroupViewModel("Printing", new SvgImageSourceExtension { Uri = new Uri("pack://application:,,,/DevExpress.Xpf.ReportDesigner.v18.2;component/Images/PivotGridDesigner16x16/Printing.svg"), Size = new Size(24, 24) }.ProvideValue(null) as ImageSource);
        }
        /// <summary>
        /// Handlers are detached before saving, so later selection changes on the pages no longer
        /// reach this control.
        /// </summary>
        void OnClosing() {
            foreach(var view in views) {
                view.IsSelectedChanged -= SelectedPageViewModelChanged;
            }
            Save();
        }
        /// <summary>
        /// Only a page becoming selected updates SelectedPageViewModel; a page being deselected is
        /// ignored.
        /// </summary>
        void SelectedPageViewModelChanged(object sender, EventArgs e) {
            PageViewModelBase pageViewModelBase = (PageViewModelBase)sender;
            if(pageViewModelBase.IsSelected) {
                SelectedPageViewModel = pageViewModelBase;
            }
        }
        void Save() {
            // Makes the original grid's item the report diagram's selection before changing it.
            var diagramControl = ReportModel.Diagram;
            var pivotGridDiagramItem = (XRPivotGridDiagramItem)ReportModel.Factory.GetModel(PivotGrid);
            diagramControl.SelectItem(pivotGridDiagramItem, ModifySelectionMode.ReplaceSelection);
            // All steps below run as one transaction on the report diagram's undo manager.
            diagramControl.UndoManager.Execute(transaction => {
                // Removes the original grid's child items from the report diagram before the
                // edited fields are added.
                DevExpress.Diagram.Core.Native.AddRemoveDiagramItemActions.RemoveItems(transaction, pivotGridDiagramItem.GetDiagram(), pivotGridDiagramItem.Items);
                var savedFields = new List<XRPivotGridField>();
                // The fields are taken out and the collection cleared before copying. This moves
                // the edited field objects themselves, not copies, under the original grid below.
                savedFields.AddRange(editingPivotGridDiagramItem.XRObject.Fields.Cast<XRPivotGridField>());
                // Captured before the clear and copy and applied last, so the original grid ends
                // with the Enabled value left on the copy.
                var isPrefileterEnabled = editingPivotGridDiagramItem.XRObject.Prefilter.Enabled;
                editingPivotGridDiagramItem.XRObject.Fields.Clear();
                PivotGridHelper.Copy(editingPivotGridDiagramItem.XRObject, PivotGrid);
                // The copy is disposed once its settings are transferred; its fields were already
                // kept in savedFields.
                editingPivotGridDiagramItem.XRObject.Dispose();
                foreach(var field in savedFields) {
                    // Detaches the field from the private report's designer before the real
                    // diagram's item factory wraps it under the original grid item.
                    field.Site = null;
                    DevExpress.Diagram.Core.Native.AddRemoveDiagramItemActions.AddItem(transaction, ReportModel.Diagram.ItemFactory.Invoke(field), pivotGridDiagramItem);
                }
                PivotGrid.Prefilter.Enabled = isPrefileterEnabled;
            }, true);
            // Notifies listeners of the report's selection model after the contents of the
            // selected item changed.
            diagramControl.SelectionModel.RaisePropertyChanged();
        }
        /// <summary>
        /// Wraps a copy of the grid in a separate report model, so edits stay off the real report
        /// until Save. Placeholder components claim the real report's remaining names. The grid
        /// item is then found by type in the TopMargin band, where CreateFakeReport put it, and
        /// made the selection of that private diagram.
        /// </summary>
        XRPivotGridDiagramItem CreateEditingPivotGridDiagramItem() {
            var xtraReport = CreateFakeReport();
            var factory = new XtraReportModelFactory(new ReportModelOwner());
            var xtraReportDiagramItem = factory.GetModel(xtraReport);
            FillFakedComponents(xtraReportDiagramItem, GetUnusedReportNames(xtraReportDiagramItem.DesignerHost));
            var detailBandDiagramItem = (BandDiagramItem)xtraReportDiagramItem.Factory.GetModel(xtraReport.Bands[BandKind.TopMargin]);
            var pivotGridDiagramItem = (XRPivotGridDiagramItem)detailBandDiagramItem.BandControlsContainer.Components.First(x => x is XRPivotGridDiagramItem);
            xtraReportDiagramItem.Diagram.SelectItem(pivotGridDiagramItem, ModifySelectionMode.ReplaceSelection);
            return pivotGridDiagramItem;
        }
        /// <summary>
        /// The report shares the real report's DataSource and DataMember, so the copy sees the same
        /// data as the original. The top margin band only serves as a container.
        /// </summary>
        XtraReport CreateFakeReport() {
            var pivotGrid = new XRPivotGrid();
            PivotGridHelper.Copy(PivotGrid, pivotGrid);
            var xtraReport = new XtraReport();
            xtraReport.DataSource = ReportModel.XRObject.DataSource;
            xtraReport.DataMember = ReportModel.XRObject.DataMember;
            var topMargin = new TopMarginBand();
            xtraReport.Bands.Add(topMargin);
            topMargin.Controls.Add(pivotGrid);
            return xtraReport;
        }
        /// <summary>
        /// Collects the real report's component names and gives them to the private report's
        /// components. Any component whose name is missing takes the first free name, and every
        /// name seen is struck off. Example: real names {A, B, C}, private components X then B. X
        /// becomes A, leaving {B, C}; B matches, leaving {C}; C is returned.
        /// </summary>
        IEnumerable<string> GetUnusedReportNames(IReportDesignerHost designerHost) {
            var unusedNames = ReportModel.DesignerHost.Container.Components.Cast<IComponent>().Select(x => x.Site.Name).ToList();
            foreach(IComponent component in designerHost.Container.Components) {
                if(!unusedNames.Contains(component.Site.Name) && unusedNames.Count > 0) {
                    component.Site.Name = unusedNames.First();
                }
                unusedNames.Remove(component.Site.Name);
            }
            return unusedNames;
        }
        /// <summary>
        /// Each leftover name becomes a placeholder component added to the private report model. As
        /// a result, all names used in the real report are also taken there.
        /// </summary>
        void FillFakedComponents(XtraReportDiagramItem root, IEnumerable<string> names) {
            foreach(var name in names) {
                var fakeComponent = new FakeComponent() { Name = name };
                var xrComponent = (XRComponentDiagramItemBase)root.Diagram.ItemFactory.Invoke(fakeComponent);
                root.Components.Add(xrComponent);
            }
        }
        /// <summary>
        /// Component that only carries a name; its instances exist to occupy names in the private
        /// report.
        /// </summary>
        class FakeComponent : Component {
            public string Name { get; set; }
        }
    }
}
