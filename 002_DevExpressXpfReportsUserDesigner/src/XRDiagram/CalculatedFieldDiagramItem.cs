/*
 * Lets the designer's property grid edit a report calculated field's data source and data member
 * through two dependency properties. InitializeCore reads both values from the field and binds
 * each property one-way-to-source, so property edits are written into the field. It then assigns
 * the values it read. The grid shows a data source entry and a data member entry that goes through
 * a converter.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media;
    using DevExpress.Diagram.Core;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.UI.Native;
    using DevExpress.Xpf.Reports.UserDesigner.Native;
    using DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters;
    using DevExpress.XtraReports.UI;
    public class CalculatedFieldDiagramItem : XRComponentDiagramItem {
        public static readonly DependencyProperty DataSourceProperty;
        public static readonly DependencyProperty DataMemberProperty;
        static CalculatedFieldDiagramItem() {
            // A change to either property raises PropertyChanged with an empty name, which by the
            // INotifyPropertyChanged convention tells listeners that all properties may have
            // changed.
            DependencyPropertyRegistrator<CalculatedFieldDiagramItem>.New()
                .Register(d => d.DataSource, out DataSourceProperty, null, d => { d.RaisePropertyChanged(string.Empty); })
                .Register(d => d.DataMember, out DataMemberProperty, null, d => { d.RaisePropertyChanged(string.Empty); });
        }
        public override ImageSource Icon {
            get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/Component.png", "Images/SVG/Controls/XRControl.svg"); }
        }
        public object DataSource {
            get { return GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }
        public string DataMember {
            get { return (string)GetValue(DataMemberProperty); }
            set { SetValue(DataMemberProperty, value); }
        }
        public new CalculatedField XRObject { get { return (CalculatedField)base.XRObject; } }
        protected override void InitializeCore() {
            base.InitializeCore();
            // Both values are read before binding so they can serve as fallback values and be
            // reassigned after the bindings are in place.
            object dataSource = XRObject.DataSource;
            string dataMember = XRObject.DataMember;
            SetBinding(DataSourceProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.DataSource)) {
                Source = XRObject,
                Mode = BindingMode.OneWayToSource,
                FallbackValue = dataSource,
            });
            SetBinding(DataMemberProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.DataMember)) {
                Source = XRObject,
                Mode = BindingMode.OneWayToSource,
                FallbackValue = dataMember,
            });
            // Assigning the captured values makes the dependency properties start equal to the
            // field's own values instead of their null defaults, and the bindings carry them back
            // into the field.
            DataSource = dataSource;
            DataMember = dataMember;
        }
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            return base.GetEditableProperties()
                .InjectProperty(XRDiagramItemProperties.CalculatedFieldDataSourceProperty)
                .InjectProperty(ConvertablePropertyDescriptor.Create(DataMemberProperty, new DataMemberPropertyConverter()));
        }
    }
}
