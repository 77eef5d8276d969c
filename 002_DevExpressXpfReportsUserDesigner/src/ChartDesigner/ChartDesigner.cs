/*
 * Edits a copy of a report's chart on a separate designer surface and writes the edited copy back
 * into the report. OnApplyTemplate builds a separate report from the host report's data sources,
 * calculated fields and a clone of the chart, then loads it into the template's diagram control.
 * It also locks the cloned chart so it cannot be moved or deleted, and publishes it as
 * DesignerXRChartDiagramItem. Tab changes, selection changes and undo/redo keep the property grid
 * and the data-binding control in step with the selected element. Save clones the edited chart,
 * then removes the original item and adds the clone in one transaction, keeping the original's
 * location, size and DPI.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Charts.Native;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Extensions;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.Services;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner {
    /// <summary>
    /// OnApplyTemplate casts this part directly and uses it without a null check, so every template
    /// for this control has to supply it.
    /// </summary>
    [TemplatePart(Name = PART_ChartDesignerDiagramControl, Type = typeof(ChartDesignerDiagramControl))]
    public class ChartDesigner : Control {
        #region constants
        const string PART_ChartDesignerDiagramControl = "PART_ChartDesignerDiagramControl";

        /// <summary>
        /// Set by the static constructor through RegisterServiceTemplateProperty together with the
        /// accessor below; the accessor runs an action against a dialog service built from this
        /// template.
        /// </summary>
        public static readonly DependencyProperty ChangeChartTypeControlDialogServiceTemplateProperty;
        static readonly Action<ChartDesigner, Action<IDialogService>> changeChartTypeControlDialogServiceAccessor;

        public static readonly DependencyProperty MessageBoxServiceTemplateProperty;
        static readonly Action<ChartDesigner, Action<IMessageBoxService>> messageBoxServiceAccessor;
        #endregion constants
        #region fields
        /// <summary>
        /// Created once in the constructor; their can-execute delegates read
        /// chartDesignerDiagramControl, which is only assigned in OnApplyTemplate.
        /// </summary>
        readonly ICommand undoCommand;
        readonly ICommand redoCommand;
        readonly ICommand saveCommand;
        readonly ICommand changeChartTypeCommand;

        /// <summary>
        /// Optional template part; when present, its size drives the page, band and chart sizes in
        /// OnDesignerChartDiagramSizeChanged.
        /// </summary>
        LayoutItem designerLayoutItem;
        ChartDesignerDiagramControl chartDesignerDiagramControl;
        ChartStructureControl chartStructureControl;
        ChartDataBindingControl chartDataBindingControl;
        #endregion fields

        #region properties
        public ICommand UndoCommand { get { return undoCommand; } }
        public ICommand RedoCommand { get { return redoCommand; } }
        public ICommand SaveCommand { get { return saveCommand; } }
        public ICommand ChangeChartTypeCommand { get { return changeChartTypeCommand; } }

        /// <summary>
        /// Host report whose data source, components and calculated fields are copied into the
        /// designer report, and into which Save writes the edited chart.
        /// </summary>
        public XtraReportDiagramItem ReportModel {
            get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
            set { SetValue(ReportModelProperty, value); }
        }
        /// <summary>
        /// Chart item in the host report that is cloned for editing; Save replaces this item and
        /// reads its location, size and DPI.
        /// </summary>
        public XRChartDiagramItem XRChartDiagramItem {
            get { return (XRChartDiagramItem)GetValue(XRChartDiagramItemProperty); }
            set { SetValue(XRChartDiagramItemProperty, value); }
        }
        /// <summary>
        /// Root of the designer's own diagram, assigned with SetCurrentValue in OnApplyTemplate;
        /// the selection checks and size handler search its detail band.
        /// </summary>
        public XtraReportDiagramItem ChartDesignerReportModel {
            get { return (XtraReportDiagramItem)GetValue(ChartDesignerReportModelProperty); }
            set { SetValue(ChartDesignerReportModelProperty, value); }
        }
        /// <summary>
        /// Defaults to Options; each change runs OnSelectedTabChanged.
        /// </summary>
        public ChartDesignerTab SelectedTab {
            get { return (ChartDesignerTab)GetValue(SelectedTabProperty); }
            set { SetValue(SelectedTabProperty, value); }
        }
        /// <summary>
        /// Field list shown for the chart: the node of the chart's data member followed by the
        /// "none" node, built in SetDataSourcesFieldList.
        /// </summary>
        public IEnumerable<FieldListNodeBase> Nodes {
            get { return (IEnumerable<FieldListNodeBase>)GetValue(NodesProperty); }
            private set { SetValue(NodesPropertyKey, value); }
        }
        /// <summary>
        /// The editable chart inside the designer report, found and locked in OnApplyTemplate; Save
        /// and ChangeChartType work on this item, not on XRChartDiagramItem.
        /// </summary>
        public DesignerXRChartDiagramItem DesignerXRChartDiagramItem {
            get { return (DesignerXRChartDiagramItem)GetValue(DesignerXRChartDiagramItemProperty); }
            private set { SetValue(DesignerXRChartDiagramItemPropertyKey, value); }
        }
        public IEnumerable<FieldListNodeBase> ChartDesignerDataSources {
            get { return (IEnumerable<FieldListNodeBase>)GetValue(ChartDesignerDataSourcesProperty); }
            private set { SetValue(ChartDesignerDataSourcesPropertyKey, value); }
        }
        /// <summary>
        /// EditorProperty is registered as attached and inherited, so elements inside this
        /// control's visual tree can read the owning designer.
        /// </summary>
        public static ChartDesigner GetEditor(DependencyObject d) {
            return (ChartDesigner)d.GetValue(EditorProperty);
        }
        public static void SetEditor(DependencyObject d, ChartDesigner value) {
            d.SetValue(EditorProperty, value);
        }
        #endregion properties
        public void DoWithMessageBoxService(Action<IMessageBoxService> action) {
            messageBoxServiceAccessor(this, action);
        }
        public DataTemplate MessageBoxServiceTemplate {
            get { return (DataTemplate)GetValue(MessageBoxServiceTemplateProperty); }
            set { SetValue(MessageBoxServiceTemplateProperty, value); }
        }
        protected void DoWithChangeChartTypeControlDialogService(Action<IDialogService> action) {
            changeChartTypeControlDialogServiceAccessor(this, action);
        }
        public DataTemplate ChangeChartTypeControlDialogServiceTemplate {
            get { return (DataTemplate)GetValue(ChangeChartTypeControlDialogServiceTemplateProperty); }
            set { SetValue(ChangeChartTypeControlDialogServiceTemplateProperty, value); }
        }
        #region dependencyProperties
        public static readonly DependencyProperty ReportModelProperty;
        public static readonly DependencyProperty XRChartDiagramItemProperty;
        public static readonly DependencyProperty ChartDesignerReportModelProperty;
        public static readonly DependencyProperty SelectedTabProperty;
        public static readonly DependencyProperty NodesProperty;
        static readonly DependencyPropertyKey NodesPropertyKey;
        public static readonly DependencyProperty DesignerXRChartDiagramItemProperty;
        static readonly DependencyPropertyKey DesignerXRChartDiagramItemPropertyKey;
        public static readonly DependencyProperty ChartDesignerDataSourcesProperty;
        static readonly DependencyPropertyKey ChartDesignerDataSourcesPropertyKey;
        public static readonly DependencyProperty EditorProperty;

        /// <summary>
        /// Registers the properties in one chain, then the two service template properties; the out
        /// fields are only valid after this runs.
        /// </summary>
        static ChartDesigner() {
            var dependencyPropertyRegistrator = DependencyPropertyRegistrator<ChartDesigner>.New()
                .Register(d => d.ReportModel, out ReportModelProperty, default(XtraReportDiagramItem))
                .Register(d => d.XRChartDiagramItem, out XRChartDiagramItemProperty, default(XRChartDiagramItem))
                .Register(d => d.ChartDesignerReportModel, out ChartDesignerReportModelProperty, default(XtraReportDiagramItem))
                .Register(d => d.SelectedTab, out SelectedTabProperty,
                    ChartDesignerTab.Options,
                    d => d.OnSelectedTabChanged())
                .RegisterReadOnly(d => d.Nodes, out NodesPropertyKey, out NodesProperty, default(IEnumerable<FieldListNodeBase>))
                .RegisterReadOnly(d => d.DesignerXRChartDiagramItem, out DesignerXRChartDiagramItemPropertyKey, out DesignerXRChartDiagramItemProperty, default(DesignerXRChartDiagramItem))
                .RegisterReadOnly(d => d.ChartDesignerDataSources, out ChartDesignerDataSourcesPropertyKey, out ChartDesignerDataSourcesProperty, default(IEnumerable<FieldListNodeBase>))
                .RegisterAttached((DependencyObject d) => GetEditor(d), out EditorProperty,
                (ChartDesigner)null, FrameworkPropertyMetadataOptions.Inherits);

            dependencyPropertyRegistrator.OverrideDefaultStyleKey();

            // Each registration creates its own registrator and returns both the template property
            // and the accessor that DoWith… methods call.
            RegisterChangeChartTypeServiceTemplateProperty(out ChangeChartTypeControlDialogServiceTemplateProperty, out changeChartTypeControlDialogServiceAccessor);
            RegisterMessageBoxServiceTemplateProperty(out MessageBoxServiceTemplateProperty, out messageBoxServiceAccessor);
        }
        #endregion dependencyProperties

        public ChartDesigner() {
            // Save is enabled only while the designer's undo stack has entries, so an unchanged
            // chart cannot be saved; before the template is applied the control is null and the
            // Return fallback yields false.
            saveCommand = DelegateCommandFactory.Create(Save, () => chartDesignerDiagramControl.Return(x => x.CanUndo, () => false));
            undoCommand = DelegateCommandFactory.Create(Undo, () => chartDesignerDiagramControl.Return(x => x.CanUndo, () => false));
            redoCommand = DelegateCommandFactory.Create(Redo, () => chartDesignerDiagramControl.Return(x => x.CanRedo, () => false));
            // Enabled only when the edited chart has at least one series; false while
            // DesignerXRChartDiagramItem is still null.
            changeChartTypeCommand = DelegateCommandFactory.Create(ChangeChartType, () => DesignerXRChartDiagramItem.Return(x => x.XRObject.Series.Any(), () => false));

            // Sets the inherited attached property on the control itself so its descendants
            // resolve this designer through GetEditor.
            SetEditor(this, this);
            DragOver += OnDragOver;
            // Dropping a binding source onto the designer outside any target gives it empty
            // binding data (null source, empty member).
            Drop += (s, e) => {
                var source = e.Data.GetData("DragSource") as IBindingDataDroppable;
                if(source != null) {
                    source.DoDropAction(GetEmptyBindingData());
                }
            };
        }

        /// <summary>
        /// The dialog gets a command as its view model; when the dialog invokes it with the chosen
        /// ViewType, ChangeChartTypeCore applies the change.
        /// </summary>
        void ChangeChartType() {
            DoWithChangeChartTypeControlDialogService(dialog =>
                dialog.ShowDialog(dialogCommands: null, title: null, viewModel:
                    DelegateCommandFactory.Create<ViewType>(ChangeChartTypeCore)));
        }

        /// <summary>
        /// Selects the chart first, then changes the series template of each series that is not
        /// auto-created inside one undo transaction, so a single Undo reverts the whole change.
        /// </summary>
        void ChangeChartTypeCore(ViewType viewType) {
            DesignerXRChartDiagramItem.GetDiagram().SelectItem(DesignerXRChartDiagramItem);
            DesignerXRChartDiagramItem.GetDiagram().UndoManager.Execute(transaction => 
                ChangeSeriesViewHelper.ChangeSeriesTemplateForAllSeries(transaction,
                    DesignerXRChartDiagramItem, DesignerXRChartDiagramItem.Elements.OfType<ChartDesignerSeriesDiagramItem>()
                        .Where(x => !x.XRObject.IsAutoCreated).ToList(), viewType),true);
        }

        /// <summary>
        /// Builds a report with zero margins, no grid and the host report's DataSource, so the
        /// cloned chart resolves the same data. It also holds the host's data-source components,
        /// its calculated fields and one detail band that contains a clone of the chart.
        /// </summary>
        XtraReport CreateFakeReport() {
            var report = new XtraReport {
                Margins = new Margins(0, 0, 0, 0),
                DrawGrid = false,
                DataSource = ReportModel.XRObject.DataSource
            };
            // The Contains check adds each data-source component once, even if GetDataSources
            // returns a component already present in ComponentStorage.
            foreach(var i in ReportModel.XRObject.GetDataSources(false).OfType<IComponent>()) {
                if(!report.ComponentStorage.Contains(i)) {
                    report.ComponentStorage.Add(i);
                }
            }
            Band detail = XtraReportBase.CreateBand(BandKind.Detail);
            report.Bands.Add(detail);
            foreach(var i in ReportModel.XRObject.CalculatedFields) {
                report.CalculatedFields.Add(i);
            }
            detail.Controls.Add(XRChartElementHelper.CloneXRChart(XRChartDiagramItem.XRObject));
            return report;
        }
        /// <summary>
        /// Options and Properties each set a key that filters the property grid and then refresh
        /// it; Data only refreshes the binding control. Any other tab value does nothing.
        /// </summary>
        void OnSelectedTabChanged() {
            if(SelectedTab == ChartDesignerTab.Options) {
                chartDesignerDiagramControl.PropertyGridKey = PropertyGridKey.HideInChartDesignerOptionsTab;
                UpdateChartDesignerPropertyGrid();
            } else if(SelectedTab == ChartDesignerTab.Properties) {
                chartDesignerDiagramControl.PropertyGridKey = PropertyGridKey.HideInChartDesignerPropertiesTab;
                UpdateChartDesignerPropertyGrid();
            } else if(SelectedTab == ChartDesignerTab.Data) {
                UpdateChartDataBindingControlState();
            }
        }
        /// <summary>
        /// Immediate stays true only while the properties are rebuilt; the finally block resets it
        /// even if the update throws. An empty property name in RaisePropertyChanged tells
        /// listeners that every property changed.
        /// </summary>
        void UpdateChartDesignerPropertyGrid() {
            chartDesignerDiagramControl.Immediate = true;
            try {
                var propertiesProvider = ((IMultiModel)chartDesignerDiagramControl.SelectionModel).PropertiesProvider;
                propertiesProvider.UpdateProperties();
                chartDesignerDiagramControl.SelectionModel.RaisePropertyChanged(string.Empty);
            } finally {
                chartDesignerDiagramControl.Immediate = false;
            }
        }
        /// <summary>
        /// Undo and Redo can change series or data members, so the binding control is refreshed
        /// after each one.
        /// </summary>
        void Undo() {
            chartDesignerDiagramControl.Commands.Undo.Execute(null);
            UpdateChartDataBindingControlState();
        }
        void Redo() {
            chartDesignerDiagramControl.Commands.Redo.Execute(null);
            UpdateChartDataBindingControlState();
        }
        /// <summary>
        /// Location, size and DPI are read from the original before it is removed, so the clone
        /// takes its exact place. The DPI is copied before location and size so that those values
        /// are read in the original's units.
        /// </summary>
        void Save() {
            var originalChartDiagramItem = XRChartDiagramItem;
            var location = XRDiagramItemProperties.ControlLocationFProperty.GetValue(originalChartDiagramItem);
            var size = XRDiagramItemProperties.ControlSizeFProperty.GetValue(originalChartDiagramItem);
            var chartDiagramItem = (XRChartDiagramItem)ReportModel.Factory.GetModel(XRChartElementHelper.CloneXRChart(DesignerXRChartDiagramItem.XRObject));
            XRDiagramItemBase.SetDpi(chartDiagramItem, XRDiagramItemBase.GetDpi(originalChartDiagramItem));
            XRDiagramItemProperties.ControlLocationFProperty.SetValue(chartDiagramItem, location);
            XRDiagramItemProperties.ControlSizeFProperty.SetValue(chartDiagramItem, size);
            // The parent is captured inside the transaction before RemoveItem detaches the
            // original, and the new item is added under it. Selection is restored to the new item
            // afterwards.
            SelectionActions.Execute(ReportModel.Diagram, transaction => {
                var parentItem = originalChartDiagramItem.ParentItem();
                AddRemoveDiagramItemActions.RemoveItem(transaction, originalChartDiagramItem);
                AddRemoveDiagramItemActions.AddItem(transaction, chartDiagramItem, parentItem);
            }, TransactionContext.Other, null, true, RestoreSelectionInfo.RestoreSpecificItems(chartDiagramItem.YieldToArray()));
        }
        /// <summary>
        /// Converts the layout item's pixel size to report units at the chart's DPI. Page width and
        /// height take the truncated value, the detail band the exact height, and the chart a size
        /// 3 units smaller at the origin. For example, a converted width of 500.7 gives page width
        /// 500 and chart width 497.7.
        /// </summary>
        void OnDesignerChartDiagramSizeChanged(object sender, SizeChangedEventArgs e) {
            if(designerLayoutItem == null) {
                return;
            }
            var item = GetChartDiagramItem();
            var width = designerLayoutItem.ActualWidth.ToFloat(XRDiagramItemBase.GetDpi(item));
            var height = designerLayoutItem.ActualHeight.ToFloat(XRDiagramItemBase.GetDpi(item));
            XRDiagramItemProperties.PageWidthProperty.SetValue(chartDesignerDiagramControl.RootItem, (int)width);
            XRDiagramItemProperties.PageHeightProperty.SetValue(chartDesignerDiagramControl.RootItem, (int)height);
            // First throws if the designer report has no detail band; CreateFakeReport always adds
            // one.
            BandDiagramItem detailBand = ChartDesignerReportModel.Items.OfType<BandDiagramItem>().First(x => x.BandKind == BandKind.Detail);
            XRDiagramItemProperties.BandHeightFProperty.SetValue(detailBand, height);
            var newItemSize = new SizeF(width - 3, height - 3);
            XRDiagramItemProperties.ControlSizeFProperty.SetValue(item, newItemSize);
            var newItemLocation = new PointFloat(0, 0);
            XRDiagramItemProperties.ControlLocationFProperty.SetValue(item, newItemLocation);
        }
        /// <summary>
        /// Returns the first chart item in the designer report's detail band; First throws if none
        /// exists.
        /// </summary>
        DevExpress.Xpf.Reports.UserDesigner.XRDiagram.XRChartDiagramItem GetChartDiagramItem() {
            BandDiagramItem detailBand = ChartDesignerReportModel.Items.OfType<BandDiagramItem>().First(x => x.BandKind == BandKind.Detail);
            var item = (XRChartDiagramItem)detailBand.BandControlsContainer.NestedItems.First(x => x is XRChartDiagramItem);
            return item;
        }
        /// <summary>
        /// The Data tab only makes sense for a chart or series selection, so any other selection
        /// switches back to Options.
        /// </summary>
        void OnSelectionChanged(object sender, DiagramSelectionChangedEventArgs e) {
            UpdateChartDataBindingControlState();
            if(SelectedTab == ChartDesignerTab.Data && !DataSourceContainerIsSelected()) {
                SelectedTab = ChartDesignerTab.Options;
            }
        }
        void UpdateChartDataBindingControlState() {
            if(DataSourceContainerIsSelected()) {
                chartDataBindingControl.Do(x => x.UpdateInnerControlsState());
            }
        }
        /// <summary>
        /// True when the selected model is the designer chart, or a series item whose object is not
        /// the chart's series template.
        /// </summary>
        bool DataSourceContainerIsSelected() {
            var model = ChartDesignerReportModel.SelectedModel;
            return model is DesignerXRChartDiagramItem || (model is ChartDesignerSeriesBaseDiagramItem && !(model.XRObject == DesignerXRChartDiagramItem.XRObject.SeriesTemplate));
        }

        /// <summary>
        /// Looks up the node for the chart's effective data source, treating a null DataMember as
        /// an empty string. If a node is found, Nodes lists it before the "none" node; otherwise
        /// Nodes holds only the "none" node.
        /// </summary>
        void SetDataSourcesFieldList() {
            var node = ReportModel.FindDataMemberNode(DesignerXRChartDiagramItem.XRObject.GetEffectiveDataSource(),
                DesignerXRChartDiagramItem.XRObject.DataMember ?? string.Empty, true);
            Nodes = node.Return(x => x.Yield().Concat(FieldListDataSource.GetNoneNode().Yield()),
                () => FieldListDataSource.GetNoneNode().Yield());
        }

        /// <summary>
        /// Only drag sources that implement IBindingDataDroppable are accepted, and they show the
        /// Scroll effect. Marking the event handled keeps the default drag handling from overriding
        /// the effect.
        /// </summary>
        void OnDragOver(object sender, DragEventArgs e) {
            e.Effects = (e.Data.GetData("DragSource") is IBindingDataDroppable)
                ? DragDropEffects.Scroll
                : DragDropEffects.None;
            e.Handled = true;
        }
        /// <summary>
        /// A null data source with an empty member, used by Drop to clear a binding.
        /// </summary>
        static BindingData GetEmptyBindingData() {
            return new BindingData(null, string.Empty);
        }
        /// <summary>
        /// Uses its own registrator instance, so it does not depend on the chain built in the
        /// static constructor.
        /// </summary>
        static void RegisterChangeChartTypeServiceTemplateProperty(out DependencyProperty dialogServiceTemplateProperty,
            out Action<ChartDesigner, Action<IDialogService>> dialogServiceAccessor) {
            ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty(DependencyPropertyRegistrator<ChartDesigner>.New(),
                                                                               d => d.ChangeChartTypeControlDialogServiceTemplate,
                                                                               out dialogServiceTemplateProperty,
                                                                               out dialogServiceAccessor);
        }
        static void RegisterMessageBoxServiceTemplateProperty(out DependencyProperty messageBoxServiceTemplateProperty,
            out Action<ChartDesigner, Action<IMessageBoxService>> messageBoxServiceAccessor) {
            ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty(DependencyPropertyRegistrator<ChartDesigner>.New(),
                                                                               d => d.MessageBoxServiceTemplate,
                                                                               out messageBoxServiceTemplateProperty,
                                                                               out messageBoxServiceAccessor);
        }

        /// <summary>
        /// ReportModel and XRChartDiagramItem must already be set here, because CreateFakeReport
        /// reads both before the designer report is loaded.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            chartDesignerDiagramControl = (ChartDesignerDiagramControl)GetTemplateChild(PART_ChartDesignerDiagramControl);
            designerLayoutItem = GetTemplateChild("PART_DesignerLayout") as LayoutItem;
            if(designerLayoutItem != null) {
                designerLayoutItem.SizeChanged += OnDesignerChartDiagramSizeChanged;
            }
            chartStructureControl = GetTemplateChild("PART_ChartStructure") as ChartStructureControl;
            chartDataBindingControl = GetTemplateChild("PART_ChartDataBindingControl") as ChartDataBindingControl;
            // The designer diagram is initialised from the separate report, and its paper kind is
            // set to Custom.
            var report = CreateFakeReport();
            chartDesignerDiagramControl.RootItem.Initialize(report, new ChartDesignerReportModelOwner());
            XRDiagramItemProperties.PaperKindProperty.SetValue(chartDesignerDiagramControl.RootItem, PaperKind.Custom);
            // Leaving the diagram clears hot tracking in both the structure tree and the chart,
            // then invalidates the render layer to redraw without the highlight.
            chartDesignerDiagramControl.MouseLeave += (s, e) => {
                chartStructureControl.With(x => {
                    x.HotTrackNode = null;
                    return (ChartElementNodeBase)null;
                });
                DesignerXRChartDiagramItem.XRObject.Chart.HotHitElement(null);
                ((XRDiagramControl)s).InvalidateRenderLayer();
            };
            // SetCurrentValue sets the value without replacing a binding on the property.
            SetCurrentValue(ChartDesignerReportModelProperty, chartDesignerDiagramControl.RootItem);
            // The detail band is fixed, so the chart always fills the sized surface.
            BandDiagramItem detail = ChartDesignerReportModel.Items.OfType<BandDiagramItem>().First(x => x.BandKind == BandKind.Detail);
            detail.CanResize = false;
            detail.CanSelect = false;
            // The cloned chart is borderless and cannot be resized, moved, deleted or copied; only
            // its inner elements are edited.
            var item = (DesignerXRChartDiagramItem)detail.BandControlsContainer.NestedItems.First(x => x is DesignerXRChartDiagramItem);
            XRDiagramItemBase.SetShowBorders(item, false);
            item.CanResize = false;
            item.CanMove = false;
            item.CanDelete = false;
            item.CanCopy = false;
            // When the chart's logical items change, the matching node in the structure tree
            // rebuilds its children; nothing happens if no node is found.
            item.UpdateLogicItemsCallback = chartItem =>
            chartStructureControl.Items.FindNodeByComponent(chartItem.XRObject).Do(x => x.UpdateChildren());
            // The chart is selected before OnSelectionChanged is subscribed, so this first
            // selection does not run the tab check.
            ChartDesignerReportModel.Diagram.SelectItem(item);
            DesignerXRChartDiagramItem = item;
            chartDesignerDiagramControl.SelectionChanged += OnSelectionChanged;
            // The data-source list and the field list need DesignerXRChartDiagramItem, so they are
            // built only after it is set.
            ChartDesignerDataSources = FieldListDataSource.GetDataSourceNodes(ReportModel.XRObject, chartDesignerDiagramControl, () => ReportModel.XRObject.GetDataSources(true));
            SetDataSourcesFieldList();
            // Applies the current tab's property grid key and refresh now that the diagram control
            // exists.
            OnSelectedTabChanged();
            // Attaches the designer report model to this control, so elements inside the designer
            // use it rather than the host report.
            XtraReportDiagramItem.SetReportModel(this, ChartDesignerReportModel);
        }
    }
}
