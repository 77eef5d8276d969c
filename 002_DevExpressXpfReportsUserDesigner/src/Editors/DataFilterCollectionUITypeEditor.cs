/*
 * Edits the data filters of a chart's series template and exposes the filters' ConjunctionMode as
 * a dependency property. When EditValue changes, the mode is read from the owning chart diagram
 * item through a proxy property descriptor. When the user changes the mode, it is written back to
 * that chart through the editor transaction. Selection changes move a PropertyChanged subscription
 * between filters, so editing a filter's ColumnName also refreshes its DataType.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class DataFilterCollectionUITypeEditor : ReportDesignerSingleSelectionCollectionEditor {
        /// <summary>
        /// Defaults to ConjunctionTypes.And, and every change of this property runs
        /// OnConjunctionModeChanged.
        /// </summary>
        public static readonly DependencyProperty ConjunctionModeProperty;

        static DataFilterCollectionUITypeEditor() {
            DependencyPropertyRegistrator<DataFilterCollectionUITypeEditor>.New()
                .Register(d => d.ConjunctionMode, out ConjunctionModeProperty, ConjunctionTypes.And,
                                        d => d.OnConjunctionModeChanged())
                .OverrideDefaultStyleKey();
            // Overriding the SelectedItem metadata lets this editor move its filter subscription
            // whenever the selection changes.
            SelectedItemProperty.OverrideMetadata(typeof(DataFilterCollectionUITypeEditor),
                new FrameworkPropertyMetadata(null, OnSelectedItemChanged));
        }

        public ConjunctionTypes ConjunctionMode {
            get { return (ConjunctionTypes)GetValue(ConjunctionModeProperty); }
            set { SetValue(ConjunctionModeProperty, value); }
        }

        public override object CreateItem() {
            return new XRDataFilter();
        }

        protected override void OnEditValueChanged() {
            base.OnEditValueChanged();
            // GetChartDiagramItem reads EditValue, so without an edit value there is no chart to
            // read the mode from.
            if(EditValue == null) return;
            // If the chart's mode differs from the current value, the change callback runs and
            // sets that same mode on the chart.
            SetCurrentValue(ConjunctionModeProperty, conjunctionModeProperty.GetValue(GetChartDiagramItem()));
        }

        /// <summary>
        /// Reaches the ConjunctionMode of the chart's SeriesTemplate.DataFilters from an
        /// XRChartDiagramItem, so the mode can be read and set on the diagram item.
        /// </summary>
        readonly PropertyDescriptor conjunctionModeProperty = ProxyPropertyDescriptor.Create<XRChartDiagramItem>(
            PropertyDescriptorHelper.GetProperty((DataFilterCollection x) => x.ConjunctionMode),
            x => x.GetXRObject<XRChart>().SeriesTemplate.DataFilters);

        /// <summary>
        /// Casts EditValue's PropertiesProvider to the provider over diagram items and filter
        /// lists, then walks up from its MainComponent to the chart.
        /// </summary>
        XRChartDiagramItem GetChartDiagramItem() {
            PropertiesProvider<DevExpress.Diagram.Core.IDiagramItem, IList<DataFilter>> propertiesProvider = (PropertiesProvider<DevExpress.Diagram.Core.IDiagramItem, IList<DataFilter>>)EditValue.PropertiesProvider;
            return GetOwnerByType<XRChartDiagramItem>(propertiesProvider.MainComponent);
        }
        /// <summary>
        /// Returns the item itself when it is a TOwner; otherwise it recurses on its parent item.
        /// </summary>
        TOwner GetOwnerByType<TOwner>(DevExpress.Diagram.Core.IDiagramItem diagramItem) where TOwner : DiagramItem {
            TOwner result = diagramItem as TOwner;
            if (result == null)
                result = GetOwnerByType<TOwner>(diagramItem.ParentItem());
            return result;
        }

        /// <summary>
        /// Unhooks the handler from the old selected filter before hooking the new one, so only the
        /// current filter raises notifications.
        /// </summary>
        static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var editor = (DataFilterCollectionUITypeEditor)d;
            (e.OldValue as SelectionModel<XtraCharts.DataFilter>).Do(x => x.PropertyChanged -= editor.OnDataFilterPropertyChanged);
            (e.NewValue as SelectionModel<XtraCharts.DataFilter>).Do(x => x.PropertyChanged += editor.OnDataFilterPropertyChanged);
        }

        /// <summary>
        /// Whenever ColumnName changes, a DataType change is also raised on the selected item, so
        /// bindings to DataType refresh.
        /// </summary>
        void OnDataFilterPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if(e.PropertyName == ExpressionHelper.GetPropertyName((DataFilter x) => x.ColumnName))
                ((SelectionModel<DataFilter>)SelectedItem).RaisePropertyChanged(
                    ExpressionHelper.GetPropertyName((DataFilter x) => x.DataType));
        }

        /// <summary>
        /// Sets the mode on the chart diagram item found from EditValue, routing the change through
        /// the editor transaction.
        /// </summary>
        void OnConjunctionModeChanged() {
            DiagramPropertyActions.SetItemProperty(controller.GetEditorTransaction(), GetChartDiagramItem(),
                ConjunctionMode, conjunctionModeProperty);
        }
    }
}
