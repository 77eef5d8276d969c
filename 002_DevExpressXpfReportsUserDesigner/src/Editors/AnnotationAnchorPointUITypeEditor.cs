/*
 * Lets the user choose where an annotation is anchored: to the chart, to a pane or to a series
 * point. CreateItems builds the three choices and ConfigureSelectedItem marks the one matching the
 * annotation's current anchor point. CanSave refuses a choice that was created disabled. Choosing
 * a series point adds a step: CanSaveResult opens a dialog, built from
 * SeriesPointEditorDialogServiceTemplate, and the value can be saved only if the user confirms
 * with OK.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class AnnotationAnchorPointUITypeEditor : AnnotationItemKindUITypeEditor {
        static AnnotationAnchorPointUITypeEditor() {
            // Registers the dialog template property and fills the accessor used by
            // DoWithSeriesPointEditorDialogService. Overriding the default style key makes the
            // control look up a style keyed by its own type.
            DependencyPropertyRegistrator<AnnotationAnchorPointUITypeEditor>.New()
                .RegisterServiceTemplateProperty(d => d.SeriesPointEditorDialogServiceTemplate, out SeriesPointEditorDialogServiceTemplateProperty, out seriesPointEditorDialogServiceAccessor, null)
                .OverrideDefaultStyleKey();
        }
        public static readonly DependencyProperty SeriesPointEditorDialogServiceTemplateProperty;
        static readonly Action<AnnotationAnchorPointUITypeEditor, Action<IDialogService>> seriesPointEditorDialogServiceAccessor;
        /// <summary>
        /// Passes the action to the accessor from registration, which supplies the dialog service
        /// built from SeriesPointEditorDialogServiceTemplate.
        /// </summary>
        protected void DoWithSeriesPointEditorDialogService(Action<IDialogService> action) {
            seriesPointEditorDialogServiceAccessor(this, action);
        }
        public DataTemplate SeriesPointEditorDialogServiceTemplate {
            get { return (DataTemplate)GetValue(SeriesPointEditorDialogServiceTemplateProperty); }
            set { SetValue(SeriesPointEditorDialogServiceTemplateProperty, value); }
        }
        /// <summary>
        /// Items come in a fixed order: chart, pane, series point. The chart item is always enabled
        /// and has no tooltip. The other two are enabled only when AnnotationHelper reports
        /// support, and carry localized tooltips. The series point item starts as an empty
        /// SeriesPointAnchorPoint; its point is filled in by CanSaveResult.
        /// </summary>
        protected override IEnumerable<ChartElementItem> CreateItems() {
            Chart chart = CommonUtils.FindOwnerChart(Annotation);
            var items = new List<ChartElementItem> {
                (ChartElementItem)CreateItem(AnnotationHelper.CreateChartAnchorPoint(Annotation, chart), true, string.Empty),
                (ChartElementItem)CreateItem(AnnotationHelper.CreatePaneAnchorPoint(Annotation, chart), AnnotationHelper.IsPaneAnchorPointSupported(Annotation), ChartLocalizer.GetString(ChartStringId.ChartUIAnchorPointPane)),
                (ChartElementItem)CreateItem(new SeriesPointAnchorPoint(), AnnotationHelper.IsSeriesPointAnchorPointSupported(Annotation), ChartLocalizer.GetString(ChartStringId.ChartUIAnchorPointSeriesPoint))
            };
            return items;
        }
        protected override void ConfigureSelectedItem() {
            string currentAnchorPointStringId = StringResourcesUtils.GetStringId(Annotation.AnchorPoint);
            // Items are new objects from CreateItems, so the match is made on string ids, not
            // references. First throws InvalidOperationException if no item has the current anchor
            // point's id.
            SelectedItem = Items.First(x => StringResourcesUtils.GetStringId((AnnotationAnchorPoint)x.Item) == currentAnchorPointStringId);
        }
        internal override bool CanSave() {
            // The cast holds because every item is built by CreateItem as an AnchorPointItem.
            return base.CanSave() && ((AnchorPointItem)SelectedItem).Enabled;
        }
        AnchorPointItem CreateItem(AnnotationAnchorPoint item, bool enabled, string toolTip) {
            return new AnchorPointItem(item, enabled, toolTip);
        }
        /// <summary>
        /// View model for the series point dialog; SeriesPoint is read back after the user presses
        /// OK.
        /// </summary>
        class SeriesPointEditorData : ImmutableObject {
            readonly XRChart chart;
            public SeriesPointEditorData(XRChart chart) {
                this.chart = chart;
            }
            public SeriesPoint SeriesPoint { get; set; }
            public XRChart Chart {
                get { return chart; }
            }
        }
        /// <summary>
        /// Anchor points other than a series point skip the dialog and go straight to the base
        /// check. For a series point the result starts as false and becomes true only on OK.
        /// </summary>
        internal override bool CanSaveResult(ChartElement newValue) {
            bool canSaveResult = true;
            if(newValue is SeriesPointAnchorPoint) {
                canSaveResult = false;
                DoWithSeriesPointEditorDialogService(dialog => {
                    var chartContainer = (XRChart)CommonUtils.FindChartContainer(Annotation);
                    var vm = new SeriesPointEditorData(chartContainer);
                    if(dialog.ShowDialog(MessageButton.OKCancel, ReportDesignerStringId.Chart_SeriesPointEditor_Title.GetString(), vm) == MessageResult.OK) {
                        canSaveResult = true;
                        // The chosen point is written into the newValue instance itself, so the
                        // caller keeps the selection.
                        var cp = (SeriesPointAnchorPoint)newValue;
                        cp.SeriesPoint = vm.SeriesPoint;
                    }
                });
            }
            // Even after OK, the base class can still refuse the value.
            return canSaveResult && base.CanSaveResult(newValue);
        }
    }
}
