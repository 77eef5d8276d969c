/*
 * Adds report designer commands that change gauge, sparkline, chart and pivot grid items in the
 * active document's diagram, most of them paired with a protected Can... method that decides
 * whether the command is enabled. Gauge and sparkline changes run every selected item's update
 * inside a single UndoManager.Execute transaction. Chart appearance, chart palette and pivot grid
 * print options are written through the diagram's SelectionModel, so those methods first select
 * the target item, set the property, and then select the original items again. The eight pivot
 * grid toggles share TogglePivotGridPrintOption, which resolves a dotted property path, and all of
 * them use CanTogglePivotGridOption as their check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.Serialization;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Sparkline;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
using DevExpress.XtraGauges.Core.Customization;
using DevExpress.XtraReports.Localization.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public partial class ReportDesignerCommands : BindableBase, ICommandScopeAnalyzer {
        /// <summary>
        /// The requested style also picks the gauge type: Vertical or Horizontal gives Linear, and
        /// any other style gives Circular. For example, Horizontal sets ViewType to Linear and
        /// ViewStyle to Horizontal on every selected gauge.
        /// </summary>
        private void SetGaugeViewStyle(DashboardGaugeStyle style) {
            AssertAttached();
            var newType = (style == DashboardGaugeStyle.Vertical) || (style == DashboardGaugeStyle.Horizontal) ? DashboardGaugeType.Linear : DashboardGaugeType.Circular;
            Designer.ActiveDocument.Diagram.UndoManager.Execute((transaction) => {
                // The selection is copied with ToArray, and OfType skips any selected item that is
                // not a gauge.
                var gaugeControls = Designer.ActiveDocument.Diagram.SelectedItems.OfType<XRGaugeDiagramItem>().ToArray();
                foreach(var gaugeControl in gaugeControls) {
                    var properties = gaugeControl.Controller.GetEditablePropertiesCore().ToArray();
                    var viewTypeProperty = properties.FirstOrDefault(x => x.Name == ExpressionHelper.GetPropertyName((XRGauge g) => g.ViewType));
                    var viewStyleProperty = properties.FirstOrDefault(x => x.Name == ExpressionHelper.GetPropertyName((XRGauge g) => g.ViewStyle));
                    // This return leaves the whole lambda, not just this gauge. Later gauges in
                    // the array are not processed, while earlier ones keep the values already
                    // written in this transaction.
                    if(viewTypeProperty == null || viewStyleProperty == null)
                        return;
                    // Both writes go through the same transaction as every other gauge, so a
                    // single undo reverts the type and the style of all changed gauges together.
                    PropertyActions.SetProperty(transaction, newType, gaugeControl, viewTypeProperty, x => x.GetFinder(), null);
                    PropertyActions.SetProperty(transaction, style, gaugeControl, viewStyleProperty, x => x.GetFinder(), null);
                }
            }, true);
        }
        /// <summary>
        /// All returns true for an empty selection, so with nothing selected this returns whatever
        /// CanExecuteCore returned. A mixed selection that holds any non-gauge item disables the
        /// command.
        /// </summary>
        protected virtual bool CanSetGaugeViewStyle(DashboardGaugeStyle style) {
            if(!CanExecuteCore())
                return false;
            return Designer.ActiveDocument.Diagram.SelectedItems.All(x => x is XRGaugeDiagramItem);
        }
        private void SetSparklineViewType(SparklineViewType viewType) {
            AssertAttached();
            Designer.ActiveDocument.Diagram.UndoManager.Execute((transaction) => {
                var sparklineControls = Designer.ActiveDocument.Diagram.SelectedItems.OfType<XRSparklineDiagramItem>().ToArray();
                foreach(var sparklineControl in sparklineControls) {
                    // A new view is created for each control, so no two sparklines are given the
                    // same view instance.
                    var view = SparklineViewBase.CreateView(viewType);
                    DiagramPropertyActions.SetItemProperty(transaction, sparklineControl, view, XRDiagramItemProperties.SparklineViewProperty);
                }
            }, true);
        }
        /// <summary>
        /// Selection is not checked here. SetSparklineViewType filters with OfType, so
        /// non-sparkline items are ignored when the command runs.
        /// </summary>
        protected virtual bool CanSetSparklineViewType(SparklineViewType view) {
            return CanExecuteCore();
        }
        /// <summary>
        /// Single throws unless exactly one item is selected. GetChartDiagramItem maps that item,
        /// which may be a chart element, to its chart. The chart is selected while the series
        /// dialog is open, and the saved selection is selected again afterwards.
        /// </summary>
        protected void EditChartSeries() {
            AssertAttached();
            var selectedItems = Designer.ActiveDocument.Diagram.SelectedItems;
            var chartDiagramItem = selectedItems.Single().GetChartDiagramItem();
            var chartSeriesCollectionDialogTemplate = DesignerUI.ResourceProvider.GetChartSeriesCollectionDialogTemplate(Designer);
            // These null checks run after Single, so they do not cover an empty or multiple
            // selection.
            if(chartDiagramItem == null || chartSeriesCollectionDialogTemplate == null)
                return;
            Designer.ActiveDocument.Diagram.SelectItem(chartDiagramItem);
            // The dialog works on a ReportModelViewModel that wraps the active report model.
            DialogServiceHelper.DoWithDialogService(Designer.ActiveDocument.ReportModel, chartSeriesCollectionDialogTemplate, new ReportModelViewModel(Designer.ActiveDocument.ReportModel), true);
            Designer.ActiveDocument.Diagram.SelectItems(selectedItems);
        }
        /// <summary>
        /// Unlike CanSetChartAppearance, this check does not test the selection count, so
        /// EditChartSeries can still meet a selection that Single rejects.
        /// </summary>
        protected virtual bool CanEditChartSeries() {
            return CanExecuteCore() && Designer.ActiveDocument.Diagram.CanEditElements();
        }
        protected void AddChartSeries(ViewType viewType) {
            AssertAttached();
            // The ActiveDocument test runs after AssertAttached, so a designer that is attached
            // but has no open document makes this a no-op.
            if(Designer.ActiveDocument == null) return;
            Designer.ActiveDocument.Diagram.CreateSeries(viewType);
        }
        protected virtual bool CanAddChartSeries(ViewType viewType) {
            return CanExecuteCore() && Designer.ActiveDocument.Diagram.CanCreateSeries();
        }
        protected void RemoveChartSeries() {
            AssertAttached();
            if(Designer.ActiveDocument == null) return;
            // The 'as' cast makes a single selected item that is not a series a silent no-op. An
            // empty or multiple selection still throws in Single.
            var chartSeriesDiagramItem = Designer.ActiveDocument.Diagram.SelectedItems.Single() as ChartSeriesDiagramItem;
            if(chartSeriesDiagramItem == null)
                return;
            Designer.ActiveDocument.Diagram.RemoveSeries(chartSeriesDiagramItem);
        }
        protected virtual bool CanRemoveChartSeries() {
            return CanExecuteCore() && Designer.ActiveDocument.Diagram.CanRemoveChartElement<ChartSeriesDiagramItem>();
        }
        /// <summary>
        /// The single selected item must be an annotated component or an XY chart diagram.
        /// Otherwise the method returns before the dialog is shown.
        /// </summary>
        protected void EditChartAnnotations() {
            AssertAttached();
            var selectedItems = Designer.ActiveDocument.Diagram.SelectedItems;
            var chartAnnotationsCollectionDialogTemplate = DesignerUI.ResourceProvider.GetChartAnnotationsCollectionDialogTemplate(Designer);
            if(chartAnnotationsCollectionDialogTemplate == null ||
                !(selectedItems.Single() is IAnnotatedComponent || selectedItems.Single() is ChartXYDiagramDiagramItem))
                return;
            DiagramItem selectedDiagramComponent;
            CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem> annotationCollection;
            // EnsureAnnotatedComponent resolves the selected item into the component that owns the
            // annotations and the collection model of those annotations. Both are handed to the
            // dialog's view model.
            Designer.ActiveDocument.Diagram.EnsureAnnotatedComponent(selectedItems.Single(),
                out selectedDiagramComponent, out annotationCollection);
            DialogServiceHelper.DoWithDialogService(Designer.ActiveDocument.ReportModel, chartAnnotationsCollectionDialogTemplate,
                new Editors.PropertyContentViewModel(new Editors.PropertyEditorData {
                    ReportModel = Designer.ActiveDocument.ReportModel,
                    SelectedComponent = selectedDiagramComponent,
                    Value = annotationCollection
                }), true);
            // The dialog may have changed the diagram selection, so the items captured before it
            // opened are selected again.
            Designer.ActiveDocument.Diagram.SelectItems(selectedItems);
        }
        /// <summary>
        /// Single is evaluated twice, so this check needs exactly one selected item, matching the
        /// type test in EditChartAnnotations.
        /// </summary>
        protected virtual bool CanEditChartAnnotations() {
            return CanExecuteCore() && Designer.ActiveDocument.Diagram.CanEditElements() &&
                (Designer.ActiveDocument.Diagram.SelectedItems.Single() is IAnnotatedComponent ||
                Designer.ActiveDocument.Diagram.SelectedItems.Single() is ChartXYDiagramDiagramItem);
        }
        protected void AddChartTextAnnotation() {
            AssertAttached();
            if(Designer.ActiveDocument == null) return;
            Designer.ActiveDocument.Diagram.CreateChartTextAnnotation();
        }
        protected virtual bool CanAddChartTextAnnotation() {
            return CanExecuteCore() && Designer.ActiveDocument.Diagram.CanCreateChartAnnotation();
        }
        protected void AddChartImageAnnotation() {
            AssertAttached();
            if(Designer.ActiveDocument == null) return;
            Designer.ActiveDocument.Diagram.CreateChartImageAnnotation();
        }
        protected virtual bool CanAddChartImageAnnotation() {
            return CanExecuteCore() && Designer.ActiveDocument.Diagram.CanCreateChartAnnotation();
        }
        protected void RemoveChartAnnotation() {
            AssertAttached();
            if(Designer.ActiveDocument == null) return;
            var chartAnnotationDiagramItem = Designer.ActiveDocument.Diagram.SelectedItems.Single() as AnnotationDiagramItem;
            if(chartAnnotationDiagramItem == null)
                return;
            Designer.ActiveDocument.Diagram.RemoveChartAnnotation(chartAnnotationDiagramItem);
        }
        protected virtual bool CanRemoveChartAnnotation() {
            return CanExecuteCore() && Designer.ActiveDocument.Diagram.CanRemoveChartElement<AnnotationDiagramItem>();
        }
        /// <summary>
        /// Item1 is written to AppearanceName and Item2 to PaletteBaseColorNumber. Both are set
        /// through the SelectionModel while the owning chart is selected, and then the original
        /// item is selected again.
        /// </summary>
        protected void SetChartAppearance(Tuple<string, int> appearanceName) {
            AssertAttached();
            if(Designer.ActiveDocument == null) return;
            var selectedDiagramComponent = Designer.ActiveDocument.Diagram.SelectedItems.Single();
            var selectedChart = selectedDiagramComponent.GetChartDiagramItem();
            Designer.ActiveDocument.Diagram.SelectItem(selectedChart);
            // SetPropertyValueCore acts on the current selection, which is why the chart was
            // selected on the line before instead of the chart element the user picked.
            Designer.ActiveDocument.Diagram.SelectionModel.SetPropertyValueCore((XRChart x) => x.AppearanceName, appearanceName.Item1);
            Designer.ActiveDocument.Diagram.SelectionModel.SetPropertyValueCore((XRChart x) => x.PaletteBaseColorNumber, appearanceName.Item2);
            Designer.ActiveDocument.Diagram.SelectItem(selectedDiagramComponent);
        }
        /// <summary>
        /// The Count check comes before Single, so Single cannot throw here. The selection must be
        /// the chart itself or one of its elements, the two cases that SetChartAppearance can map
        /// to a chart.
        /// </summary>
        protected virtual bool CanSetChartAppearance(Tuple<string, int> appearanceName) {
            if(!CanExecuteCore() || Designer.ActiveDocument.Diagram.SelectedItems.Count != 1)
                return false;
            var selectedItem = Designer.ActiveDocument.Diagram.SelectedItems.Single();
            return selectedItem is XRChartDiagramItem || selectedItem is XRChartElementDiagramItem;
        }
        /// <summary>
        /// Works like SetChartAppearance but writes only PaletteName on the owning chart.
        /// </summary>
        protected void SetChartPalette(string paletteName) {
            AssertAttached();
            if(Designer.ActiveDocument == null) return;
            var selectedDiagramComponent = Designer.ActiveDocument.Diagram.SelectedItems.Single();
            var selectedChart = selectedDiagramComponent.GetChartDiagramItem();
            Designer.ActiveDocument.Diagram.SelectItem(selectedChart);
            Designer.ActiveDocument.Diagram.SelectionModel.SetPropertyValueCore((XRChart x) => x.PaletteName, paletteName);
            Designer.ActiveDocument.Diagram.SelectItem(selectedDiagramComponent);
        }
        /// <summary>
        /// Uses the same one-item, chart-or-chart-element rule as CanSetChartAppearance.
        /// </summary>
        protected virtual bool CanSetChartPalette(string paletteName) {
            if(!CanExecuteCore() || Designer.ActiveDocument.Diagram.SelectedItems.Count != 1)
                return false;
            var selectedItem = Designer.ActiveDocument.Diagram.SelectedItems.Single();
            return selectedItem is XRChartDiagramItem || selectedItem is XRChartElementDiagramItem;
        }
        private void TogglePivotGridPrintHorizontalLines() {
            TogglePivotGridPrintOption(
                "OptionsPrint.PrintHorzLines",
                x => {
                    // The stored value is read as a nullable DefaultBoolean, so null is handled by
                    // the fallback on the next line.
                    var currentValue = (DefaultBoolean?)x.PropertyValue;
                    // Null counts as False, and ToBoolean(true) supplies the value used for
                    // Default. So True or Default becomes False, and False or null becomes True.
                    var newValue = !(currentValue ?? DefaultBoolean.False).ToBoolean(true);
                    x.PropertyValue = newValue ? DefaultBoolean.True : DefaultBoolean.False;
                });
        }
        private void TogglePivotGridPrintVerticalLines() {
            TogglePivotGridPrintOption(
                "OptionsPrint.PrintVertLines",
                x => {
                    var currentValue = (DefaultBoolean?)x.PropertyValue;
                    var newValue = !(currentValue ?? DefaultBoolean.False).ToBoolean(true);
                    x.PropertyValue = newValue ? DefaultBoolean.True : DefaultBoolean.False;
                });
        }
        private void TogglePivotGridPrintFilterHeaders() {
            TogglePivotGridPrintOption(
                "OptionsPrint.PrintFilterHeaders",
                x => {
                    var currentValue = (DefaultBoolean?)x.PropertyValue;
                    var newValue = !(currentValue ?? DefaultBoolean.False).ToBoolean(true);
                    x.PropertyValue = newValue ? DefaultBoolean.True : DefaultBoolean.False;
                });
        }
        private void TogglePivotGridPrintDataHeaders() {
            TogglePivotGridPrintOption(
                "OptionsPrint.PrintDataHeaders",
                x => {
                    var currentValue = (DefaultBoolean?)x.PropertyValue;
                    var newValue = !(currentValue ?? DefaultBoolean.False).ToBoolean(true);
                    x.PropertyValue = newValue ? DefaultBoolean.True : DefaultBoolean.False;
                });
        }
        private void TogglePivotGridPrintColumnHeaders() {
            TogglePivotGridPrintOption(
                "OptionsPrint.PrintColumnHeaders",
                x => {
                    var currentValue = (DefaultBoolean?)x.PropertyValue;
                    var newValue = !(currentValue ?? DefaultBoolean.False).ToBoolean(true);
                    x.PropertyValue = newValue ? DefaultBoolean.True : DefaultBoolean.False;
                });
        }
        private void TogglePivotGridPrintRowHeaders() {
            TogglePivotGridPrintOption(
                "OptionsPrint.PrintRowHeaders",
                x => {
                    var currentValue = (DefaultBoolean?)x.PropertyValue;
                    var newValue = !(currentValue ?? DefaultBoolean.False).ToBoolean(true);
                    x.PropertyValue = newValue ? DefaultBoolean.True : DefaultBoolean.False;
                });
        }
        private void TogglePivotGridPrintRepeatColumns() {
            TogglePivotGridPrintOption(
                "OptionsPrint.PrintColumnAreaOnEveryPage",
                x => {
                    // This option is a plain bool, not a DefaultBoolean, so null counts as false
                    // and the toggle first turns it on.
                    var currentValue = (bool?)x.PropertyValue;
                    var newValue = !(currentValue ?? false);
                    x.PropertyValue = newValue;
                });
        }
        private void TogglePivotGridPrintRepeatRows() {
            TogglePivotGridPrintOption(
                "OptionsPrint.PrintRowAreaOnEveryPage",
                x => {
                    var currentValue = (bool?)x.PropertyValue;
                    var newValue = !(currentValue ?? false);
                    x.PropertyValue = newValue;
                });
        }
        /// <summary>
        /// The path is a dotted property path resolved against the SelectionModel after the pivot
        /// grids are selected, so the toggle reads and writes one value for that whole selection.
        /// The saved selection is selected again at the end.
        /// </summary>
        private void TogglePivotGridPrintOption(string path, Action<PropertyData> toggleAction) {
            AssertAttached();
            if(Designer.ActiveDocument == null) return;
            var oldSelectedItems = Designer.ActiveDocument.Diagram.SelectedItems;
            var activePivotGrids = TakePivotGridItems(oldSelectedItems);
            // A null entry means some selected item could not be mapped to a pivot grid. In that
            // case nothing is selected or changed. An empty selection passes this test.
            if(activePivotGrids.Any(x => x == null)) return;

            Designer.ActiveDocument.Diagram.SelectItems(activePivotGrids);
            // GetPropertyData can return null when the path does not resolve on the current
            // selection, and then the toggle is skipped.
            var propertyData = PropertyData.GetPropertyData(Designer.ActiveDocument.Diagram.SelectionModel, path);
            if(propertyData == null) return;
            toggleAction(propertyData);
            Designer.ActiveDocument.Diagram.SelectItems(oldSelectedItems);
        }
        /// <summary>
        /// Repeats the mapping check of TogglePivotGridPrintOption without changing the selection,
        /// so the toggles are enabled only when every selected item maps to a pivot grid.
        /// </summary>
        private bool CanTogglePivotGridOption() {
            AssertAttached();
            if(Designer.ActiveDocument == null) return false;
            var oldSelectedItems = Designer.ActiveDocument.Diagram.SelectedItems;
            var activePivotGrids = TakePivotGridItems(oldSelectedItems);
            if(activePivotGrids.Any(x => x == null)) return false;
            return true;
        }
        /// <summary>
        /// The mapping is done once into an array, so callers can run Any and then SelectItems on
        /// the same results. An entry is null where an item has no pivot grid, which both callers
        /// test for.
        /// </summary>
        static IEnumerable<XRPivotGridDiagramItem> TakePivotGridItems(IEnumerable<DiagramItem> items) {
            return items.Select(XRPivotGridDiagramItem.GetPivotGridItem).ToArray();
        }
    }
}
