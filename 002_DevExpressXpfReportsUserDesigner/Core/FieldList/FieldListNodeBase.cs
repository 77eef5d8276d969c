// The field list's nodes, which the field list, group and sort, expression editors, chart designer and
// report wizard pages of the copy read (FieldListNodeBase, FieldListDataSource.GetDataSourceNodes) but the
// copy lacks: one root node per data source and one for the report's parameters, each with the data members
// below it, built on demand.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data.Browsing;
using DevExpress.Data.Browsing.Design;
using DevExpress.Mvvm;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraReports.Native.Parameters;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList {
    public abstract class FieldListNodeBase : BindableBase {
        IEnumerable<FieldListNodeBase> children;
        bool isExpanded;

        protected FieldListNodeBase(object owner, FieldListNodeBase parent, object dataSource, string dataMember, string displayName, TypeSpecifics typeSpecifics) {
            Owner = owner;
            Parent = parent;
            DataSource = dataSource;
            DataMember = dataMember ?? string.Empty;
            DisplayName = displayName;
            TypeSpecifics = typeSpecifics;
        }
        // The diagram control the node was built for (null outside the designer, e.g. in the report wizard).
        public object Owner { get; private set; }
        public FieldListNodeBase Parent { get; private set; }
        public object DataSource { get; private set; }
        public string DataMember { get; private set; }
        public string DisplayName { get; private set; }
        public string Description { get; protected set; }
        public TypeSpecifics TypeSpecifics { get; private set; }
        public bool IsDataSourceNode { get { return Parent == null; } }
        public BindingData BindingData { get { return new BindingData(DataSource, DataMember); } }
        // The display names from the root down, e.g. "sqlDataSource1.Orders.Total": the key the field list keeps
        // the expand state under when it rebuilds its nodes.
        public string FullPath { get { return Parent == null ? DisplayName : Parent.FullPath + "." + DisplayName; } }
        public bool IsExpanded {
            get { return isExpanded; }
            set { SetProperty(ref isExpanded, value, "IsExpanded"); }
        }
        public IEnumerable<FieldListNodeBase> Children { get { return children ?? (children = CreateChildren().ToArray()); } }
        protected abstract IEnumerable<FieldListNodeBase> CreateChildren();
    }

    // A data source, or a data member of it: its children are the properties its items have.
    class DataMemberFieldListNode : FieldListNodeBase {
        readonly bool hasChildren;
        public DataMemberFieldListNode(object owner, FieldListNodeBase parent, object dataSource, string dataMember, string displayName, TypeSpecifics typeSpecifics, bool hasChildren)
            : base(owner, parent, dataSource, dataMember, displayName, typeSpecifics) {
            this.hasChildren = hasChildren;
        }
        protected override IEnumerable<FieldListNodeBase> CreateChildren() {
            if(!hasChildren)
                return Enumerable.Empty<FieldListNodeBase>();
            IPropertyDescriptor[] properties = null;
            using(var provider = new PropertiesProvider(new DataContext(), null))
                provider.GetListItemProperties(DataSource, DataMember, (s, e) => properties = e.Properties);
            return properties.Select(p => (FieldListNodeBase)new DataMemberFieldListNode(Owner, this, DataSource,
                string.IsNullOrEmpty(DataMember) ? p.Name : DataMember + "." + p.Name, p.DisplayName,
                FieldListDataSource.GetTypeSpecifics(p.PropertyType, p.IsListType), p.IsListType || p.IsComplex));
        }
    }

    // The report's parameters: the root holds one node per parameter, whose data member is the parameter name.
    class ParameterFieldListNode : FieldListNodeBase {
        readonly ParametersDataSource parameters;
        public ParameterFieldListNode(object owner, ParametersDataSource parameters)
            : base(owner, null, parameters, string.Empty, "Parameters", TypeSpecifics.List) {
            this.parameters = parameters;
        }
        ParameterFieldListNode(object owner, FieldListNodeBase parent, XtraReports.Parameters.Parameter parameter)
            : base(owner, parent, parent.DataSource, parameter.Name, parameter.Name, FieldListDataSource.GetTypeSpecifics(parameter.Type, false)) {
            Description = parameter.Description;
        }
        protected override IEnumerable<FieldListNodeBase> CreateChildren() {
            if(parameters == null)
                return Enumerable.Empty<FieldListNodeBase>();
            return parameters.Parameters.Select(p => (FieldListNodeBase)new ParameterFieldListNode(Owner, this, p));
        }
    }

    public static class FieldListDataSource {
        // The entry that binds to nothing, listed after the data members a binding can choose from.
        public static FieldListNodeBase GetNoneNode() {
            return new XRDiagram.Native.FieldListDataSource.NoneNode();
        }
        // One root node per data source, named by its component name (or its type when it has no site).
        public static IEnumerable<FieldListNodeBase> GetDataSourceNodes(this XtraReport report, object owner, Func<IEnumerable<object>> getDataSources) {
            return (getDataSources() ?? Enumerable.Empty<object>()).Where(x => x != null)
                .Select(x => (FieldListNodeBase)new DataMemberFieldListNode(owner, null, x, string.Empty, GetDataSourceName(x), TypeSpecifics.List, true))
                .ToArray();
        }
        public static FieldListNodeBase GetParameters(this XtraReport report, object owner) {
            return new ParameterFieldListNode(owner, report == null ? null : report.ParametersDataSource);
        }
        static string GetDataSourceName(object dataSource) {
            var component = dataSource as IComponent;
            if(component != null && component.Site != null && !string.IsNullOrEmpty(component.Site.Name))
                return component.Site.Name;
            return dataSource.GetType().Name;
        }
        internal static TypeSpecifics GetTypeSpecifics(Type type, bool isList) {
            if(isList)
                return TypeSpecifics.List;
            type = Nullable.GetUnderlyingType(type) ?? type;
            if(type == typeof(string) || type == typeof(char))
                return TypeSpecifics.String;
            if(type == typeof(bool))
                return TypeSpecifics.Boolean;
            if(type == typeof(DateTime) || type == typeof(DateTimeOffset))
                return TypeSpecifics.Date;
            if(type == typeof(Guid))
                return TypeSpecifics.Guid;
            if(type == typeof(float) || type == typeof(double) || type == typeof(decimal))
                return TypeSpecifics.Float;
            if(type.IsPrimitive || type.IsEnum)
                return TypeSpecifics.Integer;
            return TypeSpecifics.Default;
        }
    }
}

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native.FieldListDataSource {
    using DevExpress.Xpf.Reports.UserDesigner.FieldList;
    // "(none)": no data source and an empty data member, with no children.
    public class NoneNode : FieldListNodeBase {
        public NoneNode() : base(null, null, null, string.Empty, "(none)", TypeSpecifics.Default) { }
        protected override IEnumerable<FieldListNodeBase> CreateChildren() { return Enumerable.Empty<FieldListNodeBase>(); }
    }
}
