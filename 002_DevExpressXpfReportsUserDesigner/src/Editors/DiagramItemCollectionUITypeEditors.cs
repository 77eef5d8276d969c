/*
 * Collection editors for the report designer's property grid: two add indicators and legends to a
 * chart diagram item, and one edits pivot grid field sort conditions. Each registers its default
 * style key in a static constructor. The indicator and sort-condition editors also register a
 * DataTemplate property, and the registration returns an accessor that runs an action against the
 * dialog or message box service built from that template. Adding an indicator first asks the user
 * for an indicator type through that dialog. The sort-condition editor rejects duplicate fields
 * before the base validation runs.
 */
using System;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Reports.UserDesigner.Commands;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
using DevExpress.XtraPivotGrid;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class IndicatorCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<IndicatorDiagramItem> {
        public static readonly DependencyProperty IndicatorTypeEditorTemplateProperty;

        /// <summary>
        /// Set by the registration in the static constructor; it runs the given action with the
        /// dialog service from IndicatorTypeEditorTemplate on the given editor.
        /// </summary>
        static readonly Action<IndicatorCollectionUITypeEditor, Action<IDialogService>> indicatorTypeEditorAccessor;

        static IndicatorCollectionUITypeEditor() {
            ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty(
                DependencyPropertyRegistrator<IndicatorCollectionUITypeEditor>.New(),
                d => d.IndicatorTypeEditorTemplate, out IndicatorTypeEditorTemplateProperty, out indicatorTypeEditorAccessor).
                OverrideDefaultStyleKey();
        }

        protected void DoWithIndicatorTypeEditor(Action<IDialogService> action) {
            indicatorTypeEditorAccessor(this, action);
        }

        public DataTemplate IndicatorTypeEditorTemplate {
            get { return (DataTemplate)GetValue(IndicatorTypeEditorTemplateProperty); }
            set { SetValue(IndicatorTypeEditorTemplateProperty, value); }
        }
        /// <summary>
        /// Indicators are created in AddItem from the type chosen in the dialog, not here.
        /// </summary>
        public override object CreateItem() {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The item argument is ignored. The dialog's view model is a command that stores the
        /// chosen indicator in the local variable. The method goes on only when the dialog returns
        /// OK and a choice was made, so Cancel, or OK with nothing picked, adds nothing.
        /// </summary>
        protected override void AddItem(object item) {
            MessageResult result = MessageResult.None;
            Indicator indicator = null;
            Action<Indicator> applyFunc = x => indicator = x;
            DoWithIndicatorTypeEditor(dialog => {
                result = dialog.ShowDialog(dialogButtons: MessageButton.OKCancel, title: "Indicator Type", viewModel: DelegateCommandFactory.Create(applyFunc));
            });
            if(result != MessageResult.OK || indicator == null)
                return;

            // The chosen indicator is cloned so the new chart item gets its own instance. The
            // clone is named by passing its indicator name plus a trailing space to
            // GetDisplayPropertyName, then wrapped in a diagram item by the owning chart's
            // ItemFactory.
            indicator = (Indicator)indicator.Clone();
            indicator.Name = GetDisplayPropertyName(string.Format("{0} ", indicator.IndicatorName));
            XRChartDiagramItem chart = this.GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner());
            base.AddItem(chart.ItemFactory(indicator));
        }
    }

    public class LegendCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<ChartLegendDiagramItem> {
        static LegendCollectionUITypeEditor() {
            DependencyPropertyRegistrator<LegendCollectionUITypeEditor>.New()
                .OverrideDefaultStyleKey();
        }

        /// <summary>
        /// Lists only legend items other than the chart's main Legend, so the built-in legend is
        /// not an entry in this collection.
        /// </summary>
        public override Predicate<IMultiModel> IsEditorItem {
            get {
                return item =>
                    SelectionModelHelper<IDiagramItem, DiagramItem>.GetUnderlyingItem(item) is ChartLegendDiagramItem chartLegendDiagramItem &&
                    chartLegendDiagramItem.XRObject != ((XRChartDiagramItem)chartLegendDiagramItem.ParentItem()).XRObject.Legend;
            }
        }

        /// <summary>
        /// Builds a new Legend named through GetDisplayPropertyName and lets the owning chart wrap
        /// it as a ChartLegendDiagramItem.
        /// </summary>
        public override object CreateItem() {
            XRChartDiagramItem chart = this.GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner());
            return (ChartLegendDiagramItem)chart.ItemFactory(new Legend(GetDisplayPropertyName("Legend")));
        }
    }

    public class PivotGridFieldSortConditionEditor : ReportDesignerSingleSelectionCollectionEditor {
        public static readonly DependencyProperty MessageBoxServiceTemplateProperty;

        static readonly Action<PivotGridFieldSortConditionEditor, Action<IMessageBoxService>> messageBoxServiceAccessor;

        static PivotGridFieldSortConditionEditor() {
            ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty(
                 DependencyPropertyRegistrator<PivotGridFieldSortConditionEditor>.New(),
                 d => d.MessageBoxServiceTemplate, out MessageBoxServiceTemplateProperty, out messageBoxServiceAccessor)
                .OverrideDefaultStyleKey();
        }

        public void DoWithMessageBoxService(Action<IMessageBoxService> action) {
            messageBoxServiceAccessor(this, action);
        }

        public DataTemplate MessageBoxServiceTemplate {
            get { return (DataTemplate)GetValue(MessageBoxServiceTemplateProperty); }
            set { SetValue(MessageBoxServiceTemplateProperty, value); }
        }

        public override object CreateItem() {
            return new PivotGridFieldSortCondition();
        }

        /// <summary>
        /// The item argument is ignored and a fresh sort condition is added. An ArgumentException
        /// from the base add is shown in an error message box instead of propagating.
        /// </summary>
        protected override void AddItem(object item) {
            try {
                base.AddItem(CreateItem());
            }
            catch(ArgumentException e) {
                DoWithMessageBoxService(x => x.ShowMessage(e.Message, PrintingLocalizer.GetString(PrintingStringId.Error), icon: MessageIcon.Error));
            }
        }
        /// <summary>
        /// Compares every pair once, because j starts after i. For fields [A, B, A], the pair at 0
        /// and 2 matches, so the duplicate-field message is shown and false is returned before
        /// base.Validate is called.
        /// </summary>
        protected override bool Validate() {
            var collection = (System.Collections.Generic.IList<IMultiModel>)EditableCollectionModel;
            for(int i = 0; i < collection.Count; i++) {
                for(int j = i + 1; j < collection.Count; j++) {
                    var x = SelectionModelHelper<IDiagramItem, PivotGridFieldSortCondition>.GetUnderlyingItem(collection[i]);
                    var y = SelectionModelHelper<IDiagramItem, PivotGridFieldSortCondition>.GetUnderlyingItem(collection[j]);
                    if(x.Field == y.Field) {
                        DoWithMessageBoxService(d => d.ShowMessage(ReportDesignerLocalizer.GetString(
                            ReportDesignerStringId.PivotGridFieldSortCondition_DuplicateFieldEntry_MessageText),
                            PrintingLocalizer.GetString(PrintingStringId.Error), icon: MessageIcon.Error));
                        return false;
                    }
                }
            }
            return base.Validate();
        }
    }
}
