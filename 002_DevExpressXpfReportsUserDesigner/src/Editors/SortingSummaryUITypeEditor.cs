/*
 * Edits the sorting-summary settings of a selected XRGroupSortingSummary. When EditValue changes,
 * its function, sort order, null handling, field and enabled flag are copied into separate
 * dependency properties the template can bind to, and SaveCommand writes them all back. Editing
 * happens on these copies, so nothing reaches the summary until Save runs. Meanwhile a fixed
 * integer sample is filtered by IgnoreNullValues and run through the chosen function as a live
 * preview. A companion converter renders a summary as text, and a markup extension exposes that
 * converter to XAML.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Mvvm.Native;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Native.Data;
using System.Collections;
using DevExpress.XtraReports.Design.Service;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using System.Windows.Controls;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using System.Windows.Data;
using DevExpress.XtraReports.Summary.Native;
using System.Windows;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System.ComponentModel;
using System.Windows.Markup;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class SortingSummaryUITypeEditor : Control {
        public static readonly DependencyProperty EditValueProperty;
        public static readonly DependencyProperty EnableSummaryProperty;
        public static readonly DependencyProperty FieldProperty;
        public static readonly DependencyProperty SummaryFunctionProperty;
        public static readonly DependencyProperty SortOrderProperty;
        public static readonly DependencyProperty IgnoreNullValuesProperty;
        public static readonly DependencyProperty FieldListNodesProperty;
        /// <summary>
        /// PreviewData keeps its registered default collection, which UpdatePreviewData refills in
        /// place; PreviewResult is assigned only in UpdatePreviewData.
        /// </summary>
        static readonly DependencyPropertyKey PreviewDataPropertyKey;
        public static readonly DependencyProperty PreviewDataProperty;
        static readonly DependencyPropertyKey PreviewResultPropertyKey;
        public static readonly DependencyProperty PreviewResultProperty;
        /// <summary>
        /// Fixed sample fed to the preview; its single null entry is what lets IgnoreNullValues
        /// visibly change the input from eight values to seven.
        /// </summary>
        readonly object[] intData = new object[] { 5, null, 7, -2, 5, 4, 10, 3 };
        public SelectionModel<XRGroupSortingSummary> EditValue {
            get { return (SelectionModel<XRGroupSortingSummary>)GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }
        public bool EnableSummary {
            get { return (bool)GetValue(EnableSummaryProperty); }
            set { SetValue(EnableSummaryProperty, value); }
        }
        public BindingData Field {
            get { return (BindingData)GetValue(FieldProperty); }
            set { SetValue(FieldProperty, value); }
        }
        public SortingSummaryFunction SummaryFunction {
            get { return (SortingSummaryFunction)GetValue(SummaryFunctionProperty); }
            set { SetValue(SummaryFunctionProperty, value); }
        }
        public XRColumnSortOrder SortOrder {
            get { return (XRColumnSortOrder)GetValue(SortOrderProperty); }
            set { SetValue(SortOrderProperty, value); }
        }
        public bool IgnoreNullValues {
            get { return (bool)GetValue(IgnoreNullValuesProperty); }
            set { SetValue(IgnoreNullValuesProperty, value); }
        }
        public IEnumerable<FieldListNodeBase> FieldListNodes {
            get { return (IEnumerable<FieldListNodeBase>)GetValue(FieldListNodesProperty); }
            set { SetValue(FieldListNodesProperty, value); }
        }
        public ObservableCollection<object> PreviewData {
            get { return (ObservableCollection<object>)GetValue(PreviewDataProperty); }
            private set { SetValue(PreviewDataPropertyKey, value); }
        }
        public object PreviewResult {
            get { return GetValue(PreviewResultProperty); }
            private set { SetValue(PreviewResultPropertyKey, value); }
        }
        public ICommand SaveCommand { get; private set; }

        public SortingSummaryUITypeEditor() {
            // Save assumes EditValue is not null when the command executes.
            SaveCommand = DelegateCommandFactory.Create(Save);
        }

        static SortingSummaryUITypeEditor() {
            // Only SummaryFunction and IgnoreNullValues recompute the preview on change, since
            // those are the only settings the sample calculation uses. SortOrder, Field and
            // EnableSummary just hold values until Save.
            DependencyPropertyRegistrator<SortingSummaryUITypeEditor>.New()
                .Register<SelectionModel<XRGroupSortingSummary>>(owner => owner.EditValue, out EditValueProperty, null, d => d.OnEditValueChanged())
                .Register(d => d.EnableSummary, out EnableSummaryProperty, false)
                .Register(d => d.Field, out FieldProperty, null)
                .Register(d => d.SummaryFunction, out SummaryFunctionProperty, SortingSummaryFunction.Sum, d => d.UpdatePreviewData())
                .Register(d => d.SortOrder, out SortOrderProperty, XRColumnSortOrder.Ascending)
                .Register(d => d.IgnoreNullValues, out IgnoreNullValuesProperty, false, d => d.UpdatePreviewData())
                .Register(d => d.FieldListNodes, out FieldListNodesProperty, null, d => d.OnFieldNodesChanged())
                .RegisterReadOnly(owner => owner.PreviewData, out PreviewDataPropertyKey, out PreviewDataProperty, new ObservableCollection<object>())
                .RegisterReadOnly(owner => owner.PreviewResult, out PreviewResultPropertyKey, out PreviewResultProperty, null)
                .OverrideDefaultStyleKey();
        }

        void OnEditValueChanged() {
            // A null selection leaves the values from the previous selection in place.
            if(EditValue == null)
                return;
            SortingSummaryFunction summaryFunction;
            // Each setting is copied only when TryGetPropertyValue succeeds; otherwise the editor
            // keeps whatever value it already had for that setting.
            if (EditValue.TryGetPropertyValue(x => x.Function, out summaryFunction))
                SummaryFunction = summaryFunction;
            XRColumnSortOrder sortOrder;
            if (EditValue.TryGetPropertyValue(x => x.SortOrder, out sortOrder))
                SortOrder = sortOrder;
            bool ignoreNullValues;
            if (EditValue.TryGetPropertyValue(x => x.IgnoreNullValues, out ignoreNullValues))
                IgnoreNullValues = ignoreNullValues;
            // Read through the Core accessor and cast, so Field becomes null whenever the stored
            // value is not a BindingData.
            Field = EditValue.GetPropertyValueCore(x => x.FieldName) as BindingData;
            bool enableSummary;
            if (EditValue.TryGetPropertyValue(x => x.Enabled, out enableSummary))
                EnableSummary = enableSummary;
            // Setting SummaryFunction or IgnoreNullValues above already refreshes the preview when
            // they change; this call covers the case where neither changed.
            UpdatePreviewData();
        }
        void Save() {
            // Writes every setting back, including ones the user did not touch; Field goes through
            // SetPropertyValueCore, matching how it was read.
            EditValue.SetPropertyValue(x => x.Function, SummaryFunction);
            EditValue.SetPropertyValue(x => x.SortOrder, SortOrder);
            EditValue.SetPropertyValueCore(x => x.FieldName, Field);
            EditValue.SetPropertyValue(x => x.IgnoreNullValues, IgnoreNullValues);
            EditValue.SetPropertyValue(x => x.Enabled, EnableSummary);
        }
        void OnFieldNodesChanged() {
            if(FieldListNodes == null)
                return;
            // The locator walks the nodes through their Children, matching each node by its
            // BindingData value against Field.
            var locator = new HierarchicalDataLocator(FieldListNodes, "BindingData", "Children", null, new BindingDataHierarchicalPathProvider());
            FieldListNodeBase typedNode = locator.FindItemByValue(Field) as FieldListNodeBase;
            UpdatePreviewData();
        }
        void UpdatePreviewData() {
            // Refilled in place rather than replaced, so bindings to PreviewData see the update as
            // collection-change notifications.
            PreviewData.Clear();
            ArrayList list = new ArrayList();
            list.AddRange(intData);
            foreach (var item in list) {
                // An item is kept unless null values are ignored and the item is null or DBNull.
                // With IgnoreNullValues true, the sample 5, null, 7, -2, 5, 4, 10, 3 becomes seven
                // values; with it false, all eight pass, the null included.
                if (!IgnoreNullValues || !(item == null || item is DBNull)) {
                    PreviewData.Add(item);
                }
            }
            // The result is computed over the filtered values, so the null entry reaches
            // SummaryHelper only when IgnoreNullValues is false.
            PreviewResult = new SummaryHelper().CalcResult(SummaryFunction, PreviewData);
        }

    }
    public class SortingSummaryToDisplayTextConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            var groupSortingSummary = value as SelectionModel<XRGroupSortingSummary>;
            // Anything that is not a sorting-summary selection, null included, is returned
            // unchanged.
            if (groupSortingSummary == null)
                return value;
            // The text comes from the TypeConverter of the underlying summary item rather than
            // from the selection wrapper.
            XRGroupSortingSummary item = SelectionModelHelper<IDiagramItem, XRGroupSortingSummary>.GetUnderlyingItem(groupSortingSummary);
            TypeConverter converter = TypeDescriptor.GetConverter(item);
            return converter.ConvertToString(item);
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Display-only conversion, so the converter suits one-way bindings only.
            throw new NotSupportedException();
        }
    }
    /// <summary>
    /// Lets XAML reference the converter inline as a markup extension through the generic base
    /// class.
    /// </summary>
    public class SortingSummaryToDisplayTextConverterExtension : MarkupExtension<SortingSummaryToDisplayTextConverter> {
    }
}
