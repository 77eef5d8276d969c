/*
 * Lets the user bind a chart to data. A data-source choice and five templated drop areas (series,
 * argument, value, color, tooltip hint) each hold a data member. CurrentDataSource is the central
 * state. Changing it writes the value to the selected chart through the selection model, rebuilds
 * the Nodes field list and refreshes the drop areas. AnyDataSet tells whether a data source or any
 * area's data member is set. DesignerXRChartDiagramItem must be assigned before the template is
 * applied. ChartDesignerReportModel and ReportModel must be assigned before CurrentDataSource
 * changes, because the change handler uses all three.
 */
using DevExpress.Mvvm.Native;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Reports.UserDesigner.Extensions;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public class ChartDataBindingControl : Control {
        /// <summary>
        /// Prevents a feedback loop. UpdateInnerControlsState assigns CurrentDataSource while
        /// locked, so the change handler, which acts only when not locked, skips that assignment.
        /// The handler itself calls UpdateInnerControlsState inside its own locked action.
        /// </summary>
        readonly Locker locker = new Locker();
        /// <summary>
        /// These five areas are assigned in OnApplyTemplate and are null before it runs, which is
        /// why the other methods reach them through Do and Return.
        /// </summary>
        DataMemberDropTargetControlBase seriesDataMemberDropTargetControl;
        DataMemberDropTargetControlBase argumentDataMemberDropTargetControl;
        DataMemberDropTargetControlBase valueDataMemberDropTargetControl;
        DataMemberDropTargetControlBase colorDataMemberDropTargetControl;
        DataMemberDropTargetControlBase toolTipHintDataMemberDropTargetControl;
        public static readonly DependencyProperty NodesProperty;
        public static readonly DependencyProperty AnyDataSetProperty;
        public static readonly DependencyProperty CurrentDataSourceProperty;
        public static readonly DependencyProperty ChartDesignerReportModelProperty;
        public static readonly DependencyProperty ReportModelProperty;
        public static readonly DependencyProperty DesignerXRChartDiagramItemProperty;
        public static readonly DependencyProperty ChartDesignerDataSourcesProperty;

        /// <summary>
        /// Only CurrentDataSource gets a change callback. AnyDataSet defaults to false and the
        /// other properties default to null.
        /// </summary>
        static ChartDataBindingControl() {
            DependencyPropertyRegistrator<ChartDataBindingControl>.New()
                    .Register(d => d.Nodes, out NodesProperty, null)
                    .Register(d => d.AnyDataSet, out AnyDataSetProperty, false)
                    .Register(d => d.CurrentDataSource, out CurrentDataSourceProperty, null,
                              d => d.OnCurrentDataSourceChanged())
                    .Register(d => d.ChartDesignerReportModel, out ChartDesignerReportModelProperty, (XtraReportDiagramItem)null)
                    .Register(d => d.ReportModel, out ReportModelProperty, (XtraReportDiagramItem)null)
                    .Register(d => d.DesignerXRChartDiagramItem, out DesignerXRChartDiagramItemProperty, (DesignerXRChartDiagramItem)null)
                    .Register(d => d.ChartDesignerDataSources, out ChartDesignerDataSourcesProperty, null)
                    .OverrideDefaultStyleKey();
        }
        public void UpdateInnerControlsState() {
            seriesDataMemberDropTargetControl.Do(x => x.UpdateControlState());
            argumentDataMemberDropTargetControl.Do(x => x.UpdateControlState());
            valueDataMemberDropTargetControl.Do(x => x.UpdateControlState());
            colorDataMemberDropTargetControl.Do(x => x.UpdateControlState());
            toolTipHintDataMemberDropTargetControl.Do(x => x.UpdateControlState());
            // Reads the DataSource of the selected XRChart. When that is null, it falls back to
            // the chart's effective data source, so the choice still shows a value when the chart
            // has none of its own.
            locker.DoLockedAction(() => {
                var dataSource = ChartDesignerReportModel.Diagram.SelectionModel.GetPropertyValueCore<DevExpress.XtraReports.UI.XRChart, object>(x => x.DataSource);
                CurrentDataSource = dataSource ?? GetChartEffectiveDataSource();
            });
            // Runs after CurrentDataSource is settled, because the field list and AnyDataSet both
            // depend on it.
            UpdateDataSourcesFieldList();
            UpdateAnyDataSet();
        }
        public IEnumerable<FieldListNodeBase> Nodes {
            get { return (IEnumerable<FieldListNodeBase>)GetValue(NodesProperty); }
            set { SetValue(NodesProperty, value); }
        }
        public bool AnyDataSet {
            get { return (bool)GetValue(AnyDataSetProperty); }
            set { SetValue(AnyDataSetProperty, value); }
        }
        public object CurrentDataSource {
            get { return GetValue(CurrentDataSourceProperty); }
            set { SetValue(CurrentDataSourceProperty, value); }
        }
        public XtraReportDiagramItem ChartDesignerReportModel {
            get { return (XtraReportDiagramItem)GetValue(ChartDesignerReportModelProperty); }
            set { SetValue(ChartDesignerReportModelProperty, value); }
        }
        public XtraReportDiagramItem ReportModel {
            get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
            set { SetValue(ReportModelProperty, value); }
        }
        public DesignerXRChartDiagramItem DesignerXRChartDiagramItem {
            get { return (DesignerXRChartDiagramItem)GetValue(DesignerXRChartDiagramItemProperty); }
            set { SetValue(DesignerXRChartDiagramItemProperty, value); }
        }
        public IEnumerable<FieldListNodeBase> ChartDesignerDataSources {
            get { return (IEnumerable<FieldListNodeBase>)GetValue(ChartDesignerDataSourcesProperty); }
            set { SetValue(ChartDesignerDataSourcesProperty, value); }
        }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // Each part must exist and be a DataMemberDropTargetControlBase. Otherwise the cast
            // throws, or the += on a null part throws.
            seriesDataMemberDropTargetControl = (DataMemberDropTargetControlBase)GetTemplateChild("PART_SeriesArea");
            // Any area changing state can flip AnyDataSet, so each area recomputes it.
            seriesDataMemberDropTargetControl.ControlStateUpdated += (s, e) => UpdateAnyDataSet();
            argumentDataMemberDropTargetControl = (DataMemberDropTargetControlBase)GetTemplateChild("PART_ArgumentArea");
            argumentDataMemberDropTargetControl.ControlStateUpdated += (s, e) => UpdateAnyDataSet();
            valueDataMemberDropTargetControl = (DataMemberDropTargetControlBase)GetTemplateChild("PART_ValueArea");
            valueDataMemberDropTargetControl.ControlStateUpdated += (s, e) => UpdateAnyDataSet();
            colorDataMemberDropTargetControl = (DataMemberDropTargetControlBase)GetTemplateChild("PART_ColorArea");
            colorDataMemberDropTargetControl.ControlStateUpdated += (s, e) => UpdateAnyDataSet();
            toolTipHintDataMemberDropTargetControl = (DataMemberDropTargetControlBase)GetTemplateChild("PART_ToolTipHintArea");
            toolTipHintDataMemberDropTargetControl.ControlStateUpdated += (s, e) => UpdateAnyDataSet();
            // Not locked here, so this assignment runs the change handler when the value changes.
            // The handler may then write the source back to the chart and refresh every area.
            CurrentDataSource = ((IDataContainerBase2)DesignerXRChartDiagramItem.XRObject).GetEffectiveDataSource();
            UpdateAnyDataSet();
        }
        void OnCurrentDataSourceChanged() {
            locker.DoLockedActionIfNotLocked(() => {
                // Object != compares references, so the chart is written only when a different
                // instance is chosen, not one that merely equals the current source.
                if(GetChartEffectiveDataSource() != CurrentDataSource) {
                    ChartDesignerReportModel.Diagram.SelectionModel.SetPropertyValueCore<DevExpress.XtraReports.UI.XRChart, object>(x => x.DataSource, CurrentDataSource);
                }
                UpdateDataSourcesFieldList();
                UpdateInnerControlsState();
            });
        }
        object GetChartEffectiveDataSource() {
            // Starts from the selection's underlying item, which may be a child of the chart, and
            // climbs to the chart to read its effective data source.
            var item = ChartDesignerReportModel.Diagram.SelectionModel.GetUnderlyingItem();
            var chartDiagramItem = GetChartDiagramItem((DevExpress.Diagram.Core.IDiagramItem)item);
            var chart = chartDiagramItem.XRObject;
            return ((IDataContainerBase2)chart).GetEffectiveDataSource();
        }
        static XRChartDiagramItem GetChartDiagramItem(DevExpress.Diagram.Core.IDiagramItem diagramItem) {
            // The item itself counts. A chart item is returned directly, otherwise the search
            // repeats on its parent.
            return diagramItem as XRChartDiagramItem ?? GetChartDiagramItem((diagramItem.ParentItem()));
        }
        void UpdateDataSourcesFieldList() {
            // A null DataMember is passed as an empty string. When a node is found, Nodes becomes
            // that node followed by the "none" node. Otherwise Nodes holds only the "none" node.
            var node = GroupSortUtils.FindDataMemberNode(ReportModel, CurrentDataSource, DesignerXRChartDiagramItem.XRObject.DataMember ?? string.Empty, true);
            Nodes = node.Return(x=>x.Yield().Concat(FieldListDataSource.GetNoneNode().Yield()), () => FieldListDataSource.GetNoneNode().Yield());
        }
        void UpdateAnyDataSet() {
            // Areas not yet created count as false. For example, with no data source and only the
            // value area having a data member, the result is true.
            AnyDataSet = CurrentDataSource != null ||
                         seriesDataMemberDropTargetControl.Return(x => x.IsDataMemberSet, () => false) ||
                         argumentDataMemberDropTargetControl.Return(x => x.IsDataMemberSet, () => false) ||
                         valueDataMemberDropTargetControl.Return(x => x.IsDataMemberSet, () => false) ||
                         colorDataMemberDropTargetControl.Return(x => x.IsDataMemberSet, () => false) ||
                         toolTipHintDataMemberDropTargetControl.Return(x => x.IsDataMemberSet, () => false);
        }
    }
}
