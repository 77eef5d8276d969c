/*
 * Converters that sit between report, chart and parameter properties and the values a WPF designer
 * grid edits. Each one states a real type (PropertyType) and a grid-facing type
 * (VirtualPropertyType); Convert maps the real value to the grid form and ConvertBack maps it
 * back. Some converters need the owning diagram item or report object to do this. The field-name
 * converters share one base class: each subclass only finds a data container for its owner, and
 * the base builds full binding paths from the container's data member or strips that prefix again.
 * Several converters, such as the border, binding-name and expandable ones, pass values through
 * unchanged.
 */
using DevExpress.XtraCharts;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Diagram.Core;
using DevExpress.Data.Browsing.Design;
using DevExpress.Diagram.Core.Native;
using DevExpress.XtraReports.Serialization;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
    /// <summary>
    /// Lets a grid show a chart element of type T both as text and as a diagram item built by the
    /// chart that owns it. Editing is one-way, because ConvertBack throws.
    /// </summary>
    public class ChartElementConverter<T> : ExpandableObjectConverter, IXRPropertyConverter
        where T : ChartElement {
        public System.Type PropertyType { get { return typeof(T); } }
        public System.Type VirtualPropertyType { get { return typeof(Xpf.Diagram.DiagramItem); } }
        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType) {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }
        /// <summary>
        /// For string output on an XRObjectDiagramItem, the wrapped XRObject is handed to T's own
        /// converter instead of the item. Any other value, or a T converter that cannot produce
        /// strings, falls back to the expandable-object behaviour.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType) {
            if(destinationType == typeof(string)) {
                XRObjectDiagramItem xrItem = value as XRObjectDiagramItem;
                if(xrItem != null) {
                    TypeConverter elementConverter = TypeDescriptor.GetConverter(typeof(T));
                    if(elementConverter.CanConvertTo(context, destinationType)) {
                        return elementConverter.ConvertTo(xrItem.XRObject, destinationType);
                    }
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
        public object Convert(object value, object owner) {
            if(value == null)
                return null;
            // The owner may be nested below the chart item, so its ParentItem chain is walked to
            // the nearest XRChartDiagramItem. That chart's ItemFactory then wraps the element.
            XRChartDiagramItem chartItem = GetOwner((IDiagramItem)owner);
            return chartItem.ItemFactory((T)value);
        }
        public object ConvertBack(object value, object owner) { throw new NotSupportedException(); }
        /// <summary>
        /// Returns the item itself if it is a chart item; otherwise it recurses on the parent.
        /// </summary>
        static XRChartDiagramItem GetOwner(IDiagramItem item) {
            return item as XRChartDiagramItem ?? GetOwner(item.ParentItem());
        }
    }
    /// <summary>
    /// Turns a DesignBinding into a BindingData holding the same source and member, and back again.
    /// </summary>
    public class DesignBindingPropertyConverter : TypeConverter, IXRPropertyConverter {
        public System.Type PropertyType { get { return typeof(DesignBinding); } }
        public System.Type VirtualPropertyType { get { return typeof(BindingData); } }
        public object Convert(object value, object owner) {
            DesignBinding binding = value as DesignBinding;
            // A binding with no DataMember is shown as no binding at all, even if it has a data
            // source.
            if(binding == null || string.IsNullOrEmpty(binding.DataMember))
                return null;
            return new BindingData(binding.DataSource, binding.DataMember);
        }
        public object ConvertBack(object value, object owner) {
            // A null or non-BindingData value becomes an empty DesignBinding rather than null, so
            // the property is cleared instead of left unset.
            return (value as BindingData).Return(x => new DesignBinding(x.Source, x.Member), () => new DesignBinding());
        }
    }
    /// <summary>
    /// Identity converter for type T. It only adds expandable sub-property editing on top of the
    /// property-converter contract.
    /// </summary>
    class ExpandableObjectPropertyConverter<T> : ExpandableObjectConverter, IXRPropertyConverter {
        System.Type IXRPropertyConverter.PropertyType {
            get { return typeof(T); }
        }
        System.Type IXRPropertyConverter.VirtualPropertyType {
            get { return typeof(T); }
        }
        object IXRPropertyConverter.Convert(object value, object owner) {
            return value;
        }
        object IXRPropertyConverter.ConvertBack(object value, object owner) {
            return value;
        }
    }
    /// <summary>
    /// Maps an expression string between its stored form and the form shown to the user. The
    /// owner's XRObject does that mapping; null maps to null in both directions.
    /// </summary>
    public class ExpressionPropertyConverter : TypeConverter, IXRPropertyConverter {
        public System.Type PropertyType { get { return typeof(string); } }
        public System.Type VirtualPropertyType { get { return typeof(string); } }
        public object Convert(object value, object owner) {
            return value == null ? null : GetDisplayNamePropertyContainer(owner).GetDisplayPropertyValue((string)value);
        }
        public object ConvertBack(object value, object owner) {
            return value == null ? null : GetDisplayNamePropertyContainer(owner).GetRealPropertyValue((string)value);
        }
        /// <summary>
        /// The owner has to be an XRComponentDiagramItem whose XRObject implements
        /// IDisplayNamePropertyContainer, or the casts throw.
        /// </summary>
        IDisplayNamePropertyContainer GetDisplayNamePropertyContainer(object owner) {
            return (IDisplayNamePropertyContainer)((XRComponentDiagramItem)owner).XRObject;
        }
    }
    /// <summary>
    /// Edits a bare field name as a BindingData whose member path is prefixed with the data member
    /// of a container found for the owner. Subclasses only decide how that container is found.
    /// </summary>
    public abstract class FieldNamePropertyConverterBase : TypeConverter, IXRPropertyConverter {
        public System.Type PropertyType { get { return typeof(string); } }
        public virtual System.Type VirtualPropertyType { get { return typeof(BindingData); } }
        public virtual object Convert(object value, object owner) {
            string fieldName = value as string;
            var dataContainer = GetDataContainer(owner);
            // No container, or an empty or non-string field name, yields null, so nothing is
            // bound.
            if(dataContainer == null || string.IsNullOrEmpty(fieldName))
                return null;
            object dataSource = dataContainer.GetEffectiveDataSource();
            // With DataMember "Orders" and field "Amount" the member becomes "Orders.Amount". With
            // an empty DataMember it stays "Amount".
            string fieldMember = string.IsNullOrEmpty(dataContainer.DataMember) ? fieldName : dataContainer.DataMember + "." + fieldName;
            return new BindingData(dataSource, fieldMember);
        }
        public virtual object ConvertBack(object value, object owner) {
            // Both With calls give null when their source is null. A null or non-BindingData value
            // therefore comes back as null.
            string currentMember = (value as BindingData).With(x => x.Member);
            string dataMember = GetDataContainer(owner).With(x => x.DataMember);
            // Reverses Convert: "Orders.Amount" with DataMember "Orders" gives "Amount". A member
            // that does not start with the data member and a dot is returned whole.
            if(currentMember != null && currentMember.StartsWith(dataMember + "."))
                currentMember = currentMember.Substring(dataMember.Length + 1);
            return currentMember;
        }
        protected abstract IDataContainer GetDataContainer(object owner);
    }
    public class XRSortingSummaryFieldPropertyConverter : FieldNamePropertyConverterBase {
        /// <summary>
        /// The container is the report of the band that holds the summary. A non-summary owner
        /// gives null.
        /// </summary>
        protected override IDataContainer GetDataContainer(object owner) {
            XRGroupSortingSummary summary = owner as XRGroupSortingSummary;
            return summary.With(x => x.Band.Report);
        }
    }
    public class DynamicListLookUpSettingsFieldPropertyConverter : FieldNamePropertyConverterBase {
        protected override IDataContainer GetDataContainer(object owner) {
            return owner as IDataContainer;
        }
    }
    public class ChartFieldNamePropertyConverter : FieldNamePropertyConverterBase {
        protected override IDataContainer GetDataContainer(object owner) {
            // The chart control wrapped by the diagram item serves as the data container.
            var dataContainer = (owner as XRChartDiagramItem).With(x => x.XRObject);
            return dataContainer;
        }
    }
    /// <summary>
    /// Exposes a chart series as an IDataContainer for the field-name converters. Only
    /// GetEffectiveDataSource and the DataMember getter work, and they are the two members
    /// FieldNamePropertyConverterBase reads. Every other member throws NotSupportedException.
    /// </summary>
    class SeriesDataContainerProxy : IDataContainer {
        private readonly SeriesBase seriesBase;

        public SeriesDataContainerProxy(SeriesBase seriesBase) {
            // A null series is rejected here, so the two working members can always query
            // SeriesDataBindingUtils.
            DevExpress.Mvvm.Native.GuardHelper.ArgumentNotNull(seriesBase, "seriesBase");
            this.seriesBase = seriesBase;
        }

        public object GetEffectiveDataSource() {
            return DevExpress.XtraCharts.Native.SeriesDataBindingUtils.GetDataSource(seriesBase);
        }
        string DevExpress.Data.IDataContainerBase2.GetEffectiveDataMember() {
            throw new NotSupportedException();
        }

        public string DataMember {
            get { return DevExpress.XtraCharts.Native.SeriesDataBindingUtils.GetDataMember(seriesBase); }
            set { throw new NotSupportedException(); }
        }
        public object DataAdapter {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }
        public object DataSource {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }
        public object GetSerializableDataSource() {
            throw new NotSupportedException();
        }
    }
    public class SeriesFieldNamePropertyConverter : FieldNamePropertyConverterBase {
        protected override IDataContainer GetDataContainer(object owner) {
            // Accepts either a series itself or a series diagram item, and wraps whichever series
            // it finds.
            SeriesBase seriesBase = owner as SeriesBase;
            if(seriesBase == null)
                seriesBase = (owner as ChartSeriesBaseDiagramItem).With(x => x.XRObject);
            if(seriesBase != null)
                return new SeriesDataContainerProxy(seriesBase);
            return null;
        }
    }
    public class IndicatorFieldNamePropertyConverter : FieldNamePropertyConverterBase {
        protected override IDataContainer GetDataContainer(object owner) {
            Series series = null;
            IndicatorDiagramItem indicatorItem = owner as IndicatorDiagramItem;
            if(indicatorItem != null) {
                // Goes from the indicator to the series view that owns it, then to the Series that
                // owns that view. If either step does not match, the result is null.
                SeriesViewBase seriesView = ((DevExpress.XtraCharts.Native.IOwnedElement)indicatorItem.XRObject).Owner as SeriesViewBase;
                if(seriesView != null)
                    series = ((DevExpress.XtraCharts.Native.IOwnedElement)seriesView).Owner as Series;
            }
            if(series != null)
                return new SeriesDataContainerProxy(series);
            return null;
        }
    }
    public class SeriesElementDataMemberFieldNamePropertyConverter : FieldNamePropertyConverterBase {
        protected override IDataContainer GetDataContainer(object owner) {
            // Works for any owned chart element whose direct owner is a series, such as a series
            // element with a data member.
            var chartSeries = (owner as DevExpress.XtraCharts.Native.IOwnedElement).With(x => x.Owner as SeriesBase);
            if(chartSeries != null)
                return new SeriesDataContainerProxy(chartSeries);
            return null;
        }
    }
    /// <summary>
    /// Handles a group field that may be either a plain string or a data binding.
    /// </summary>
    public class GroupFieldPropertyConverter : FieldNamePropertyConverterBase {
        /// <summary>
        /// This is object rather than BindingData because Convert returns a string when no data
        /// source exists.
        /// </summary>
        public override System.Type VirtualPropertyType { get { return typeof(object); } }

        protected override IDataContainer GetDataContainer(object owner) {
            var groupField = owner as GroupField;
            return groupField.With(x => x.Band.Report);
        }
        /// <summary>
        /// With an effective data source the field name becomes a BindingData. Without one the name
        /// is shown as a plain string.
        /// </summary>
        public override object Convert(object value, object owner) {
            var dataContainer = GetDataContainer(owner);
            var dataSource = dataContainer.GetEffectiveDataSource();
            if(dataSource != null) {
                return base.Convert(value, owner);
            } else {
                return value as string;
            }
        }
        /// <summary>
        /// Strings typed directly are stored as they are. Only BindingData values go through the
        /// base class's prefix stripping.
        /// </summary>
        public override object ConvertBack(object value, object owner) {
            if(value is string)
                return value;
            else
                return base.ConvertBack(value, owner);
        }
    }
    /// <summary>
    /// Identity converter for a parameter binding name string.
    /// </summary>
    public class ParameterBindingNameConverter : TypeConverter, IXRPropertyConverter {
        public System.Type PropertyType { get { return typeof(string); } }
        public System.Type VirtualPropertyType { get { return typeof(string); } }
        public object Convert(object value, object owner) {
            return value;
        }
        public object ConvertBack(object value, object owner) {
            return value;
        }
    }
    /// <summary>
    /// Shows a parameter value unchanged. Edits are coerced back to the parameter's declared type.
    /// </summary>
    public class ParameterValuePropertyConverter : TypeConverter, IXRPropertyConverter {
        public System.Type PropertyType { get { return typeof(object); } }
        public System.Type VirtualPropertyType { get { return typeof(object); } }
        public object Convert(object value, object owner) {
            return value;
        }
        public object ConvertBack(object value, object owner) {
            // The owner has to be a ParameterDiagramItem. Its Parameter's Type, MultiValue and
            // AllowNull settings control how the edited value is converted.
            ParameterDiagramItem item = (ParameterDiagramItem)owner;
            Parameter p = item.XRObject;
            return ParameterValueProcessor.ConverterValue(value, p.Type, p.MultiValue, p.AllowNull);
        }
    }
    /// <summary>
    /// Shows a parameter's System.Type as a name string and parses names back into types.
    /// </summary>
    public class ParameterTypePropertyConverter : TypeConverter, IXRPropertyConverter {
        public System.Type PropertyType { get { return typeof(System.Type); } }
        public System.Type VirtualPropertyType { get { return typeof(string); } }
        static readonly System.Type defaultType = typeof(object);
        /// <summary>
        /// Friendly names used in the grid; types not listed here are shown by a name that
        /// Type.GetType can resolve.
        /// </summary>
        static readonly Dictionary<System.Type, string> typeToTypeNameMap = new Dictionary<System.Type, string> {
            { typeof(string), "String" },
            { typeof(DateTime), "Date" },
            { typeof(short), "Number (16 bit integer)" },
            { typeof(int), "Number (32 bit integer)" },
            { typeof(long), "Number (64 bit integer)" },
            { typeof(float), "Number (floating-point)" },
            { typeof(double), "Number (double-precision floating-point)" },
            { typeof(decimal), "Number (decimal)" },
            { typeof(bool), "Boolean" },
            { typeof(Guid), "Guid" }
        };
        /// <summary>
        /// For example, typeof(int) becomes "Number (32 bit integer)".
        /// </summary>
        public object Convert(object value, object owner) {
            if(value == null)
                return null;
            System.Type type = (System.Type)value;
            string typeName;
            if(!typeToTypeNameMap.TryGetValue(type, out typeName))
                return type.Assembly == typeof(object).Assembly ? type.FullName : type.AssemblyQualifiedName;
            return typeName;
        }
        public object ConvertBack(object value, object owner) {
            if(value == null)
                return null;
            string typeName = (string)value;
            // A friendly name maps back to its dictionary key. "Date", for example, gives
            // typeof(DateTime).
            if(typeToTypeNameMap.ContainsValue(typeName))
                return typeToTypeNameMap.First(x => x.Value == typeName).Key;
            return ResolveType(typeName);
        }
        /// <summary>
        /// The grid offers the friendly names as a drop-down. The list is not marked exclusive, so
        /// other type names can still be typed.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
            return new StandardValuesCollection(typeToTypeNameMap.Values.ToArray());
        }

        /// <summary>
        /// A name that cannot be resolved, or whose lookup throws, falls back to object instead of
        /// failing the edit.
        /// </summary>
        static System.Type ResolveType(string name) {
            try {
                System.Type result = System.Type.GetType(name);
                return result ?? defaultType;
            } catch {
                return defaultType;
            }
        }
    }
    /// <summary>
    /// Identity converter that makes a chart's RectangularBorder editable as an expandable object.
    /// </summary>
    public class RectangularBorderPropertyConverter : ExpandableObjectConverter, IXRPropertyConverter {
        public System.Type PropertyType { get { return typeof(RectangularBorder); } }
        public System.Type VirtualPropertyType { get { return typeof(RectangularBorder); } }
        public object Convert(object value, object owner) {
            return value;
        }
        public object ConvertBack(object value, object owner) {
            return value;
        }
    }
}
