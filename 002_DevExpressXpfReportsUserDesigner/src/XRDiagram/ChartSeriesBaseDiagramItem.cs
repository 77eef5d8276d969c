/*
 * Represents a chart series as a diagram container whose children are the series label and view.
 * The View dependency property is bound one-way-to-source into the series, so designer edits reach
 * it, and each change raises a property-changed notification. The property grid adds series
 * entries and the parent chart's palettes. It is built against a descriptor context rooted at the
 * series and cached under a key of series type, the diagram's property-grid key, pivot-grid
 * auto-binding state and argument scale type.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.Native;
    using DevExpress.Mvvm.UI.Native;
    using DevExpress.Utils;
    using DevExpress.Xpf.Reports.UserDesigner.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
    using DevExpress.XtraCharts;
    using DevExpress.XtraCharts.Native;
    public class ChartSeriesBaseDiagramItem : XRChartElementDiagramContainer {
        public static readonly DependencyProperty ViewProperty;
        static ChartSeriesBaseDiagramItem() {
            DependencyPropertyRegistrator<ChartSeriesBaseDiagramItem>.New()
                .Register(d => d.View, out ViewProperty, null, d => d.OnViewChanged());
        }
        public SeriesViewBase View {
            get { return (SeriesViewBase)GetValue(ViewProperty); }
            set { base.SetValue(ViewProperty, value); }
        }
        internal virtual void OnViewChanged() {
            this.RaisePropertyChanged(() => View);
        }
        protected override void InitializeCore() {
            base.InitializeCore();
            // The series' view is read before binding. Assigning it at the end makes the
            // dependency property match the series, and that assignment also goes through
            // OnViewChanged.
            SeriesViewBase view = XRObject.View;
            SetBinding(ViewProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.View)) {
                Source = XRObject,
                Mode = BindingMode.OneWayToSource,
                Converter = IncorrectValuePreventer.Create(() => XRObject.View),
            });
            View = view;
        }
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            return base.GetEditableProperties()
                .Concat(XRDiagramItemProperties.SeriesViewProperty.Yield())
                .Concat(XRDiagramItemProperties.SeriesBaseColorizerProperty.Yield())
                .InjectProperty(XRDiagramItemProperties.SeriesVisibleProperty)
                .InjectProperty(this, x => x.Palettes);
        }
        /// <summary>
        /// Palettes belongs to the parent chart, not the series. The attributes hide it from
        /// ordinary property browsing, but GetEditableProperties injects it and it is edited with a
        /// collection editor.
        /// </summary>
        [UseCollectionEditor]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public PaletteCollection Palettes { get { return Chart.Palettes; } }
        public new SeriesBase XRObject { get { return (SeriesBase)base.XRObject; } }
        /// <summary>
        /// Converters and editors queried for the grid receive a context whose Instance is the
        /// series object itself.
        /// </summary>
        protected override ITypeDescriptorContext GetEditablePropertiesRealComponentContext() {
            return new RootDescriptorContext(((XRDiagramItem)this).XRObject);
        }
        #region RootDescriptorContext
        /// <summary>
        /// Minimal context in which Container returns the context itself. PropertyDescriptor and
        /// every service lookup return null, and OnComponentChanging returns false. Listing, adding
        /// or removing components, or disposing, throws NotImplementedException, so callers may use
        /// it only as a descriptor context.
        /// </summary>
        sealed class RootDescriptorContext : ITypeDescriptorContext, IContainer {
            readonly object instance;
            public RootDescriptorContext(object instance) {
                this.instance = instance;
            }
            IContainer ITypeDescriptorContext.Container { get { return this; } }
            object ITypeDescriptorContext.Instance { get { return instance; } }
            PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor { get { return null; } }
            ComponentCollection IContainer.Components { get { throw new NotImplementedException(); } }
            void ITypeDescriptorContext.OnComponentChanged() { }
            bool ITypeDescriptorContext.OnComponentChanging() { return false; }
            void IContainer.Add(IComponent component) { throw new NotImplementedException(); }
            void IContainer.Add(IComponent component, string name) { throw new NotImplementedException(); }
            void IContainer.Remove(IComponent component) { throw new NotImplementedException(); }
            void IDisposable.Dispose() { throw new NotImplementedException(); }
            object IServiceProvider.GetService(Type serviceType) { return null; }
        }
        #endregion
        /// <summary>
        /// Two series of the same type and settings share one cached property list. Changing the
        /// argument scale type or the pivot-grid auto-binding state yields a new key, so the
        /// property list is rebuilt.
        /// </summary>
        protected override object EditablePropertiesCacheKey {
            get {
                // The parent item must be an XRChartDiagramItem, otherwise the cast throws.
                XtraCharts.Native.Chart chart = ((XRChartDiagramItem)this.ParentItem()).XRObject.Chart;
                bool isAutoBindingUsed = PivotGridDataSourceUtils.IsAutoBindingSettingsUsed(chart.DataContainer.PivotGridDataSourceOptions, XRObject);
                ScaleType argumentScaleType = XRObject.ArgumentScaleType;
                return Tuple.Create(XRObject.GetType(), GetDiagram(this).PropertyGridKey, isAutoBindingUsed, argumentScaleType);
            }
        }
        /// <summary>
        /// A SeriesBaseController wraps the series. The label and the view are each adapted as a
        /// one-element list with a getter and setter through the controller, so replacing either
        /// from the diagram writes it back through the controller.
        /// </summary>
        internal override IList<ChartElement> CreateElements() {
            var context = new SeriesBaseController(XRObject);
            var innerElements = ListAdapter<ChartElement>.FromTwoLists(
                ListAdapter<SeriesLabelBase>.FromObject(() => context.Label, x => context.Label = x), 
                ListAdapter<SeriesViewBase>.FromObject(() => context.View, x => context.View = x),
                null);
            return innerElements;
        }
    }
}
