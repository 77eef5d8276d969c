// Stand-in for DevExpress (reporting, printing, data and data access types), written from 002's calls:
// parameters, groups, sorting summaries, expression binding descriptions, EF sources, margins and shapes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace DevExpress.Data {
    /// <summary>A named, typed value an expression or query can refer to.</summary>
    public interface IParameter {
        string Name { get; set; }
        Type Type { get; set; }
        object Value { get; set; }
    }
    public enum ColumnSortOrder { None, Ascending, Descending }
    public interface ICalculatedField {
        string Name { get; }
    }
}

namespace DevExpress.Data.Browsing {
    /// <summary>A data member's path in its source ("Orders.Items").</summary>
    public class ObjectName {
        public ObjectName(string fullName, string displayName) { FullName = fullName; DisplayName = displayName; }
        public string FullName { get; private set; }
        public string DisplayName { get; private set; }
        public override string ToString() { return DisplayName ?? FullName; }
    }
}

namespace DevExpress.Data.ExpressionEditor {
    public enum FunctionEditorCategory { All, DateTime, Logical, Math, String, Aggregate }
    public interface IExpressionInputTypes { object SelectedItem { get; set; } }
    public interface IExpressionMemoEdit { string Text { get; set; } }
    /// <summary>The expression editor's view, as its logic sees it.</summary>
    public interface IExpressionEditor {
        IExpressionInputTypes ListOfInputTypes { get; }
        IExpressionMemoEdit ExpressionMemoEdit { get; }
        string GetResourceString(string name);
        void ShowError(string error);
    }
    /// <summary>The expression editor's logic: the items its lists offer and the check of the typed text.</summary>
    public class ExpressionEditorLogic {
        protected readonly IExpressionEditor editor;
        protected readonly object contextInstance;
        public ExpressionEditorLogic(IExpressionEditor editor, object contextInstance) {
            this.editor = editor;
            this.contextInstance = contextInstance;
        }
        protected IExpressionMemoEdit ExpressionMemoEdit { get { return editor.ExpressionMemoEdit; } }
        protected internal virtual void FillFieldsTable(Dictionary<string, string> itemsTable) { }
        protected internal virtual void FillParametersTable(Dictionary<string, string> itemsTable) { }
        protected virtual void RefreshInputParameters() { }
        // Puts the text at the end of the expression being edited.
        public void InsertTextInExpressionMemo(string text) { ExpressionMemoEdit.Text = (ExpressionMemoEdit.Text ?? string.Empty) + text; }
        protected virtual IList<FunctionEditorCategory> GetFunctionsTypeNames() {
            return new List<FunctionEditorCategory> { FunctionEditorCategory.All, FunctionEditorCategory.DateTime, FunctionEditorCategory.Logical, FunctionEditorCategory.Math, FunctionEditorCategory.String };
        }
        protected virtual object[] GetListOfInputTypesObjects() {
            return new object[] { editor.GetResourceString("Functions.Text"), editor.GetResourceString("Operators.Text"), editor.GetResourceString("Fields.Text"), editor.GetResourceString("Constants.Text") };
        }
        public virtual string ConvertToFields(string expression) { return expression; }
        protected virtual string GetExpressionMemoEditText() { return string.Empty; }
        // The typed text is valid when it parses (an empty expression is valid too).
        protected virtual bool ValidateExpression() {
            var text = ExpressionMemoEdit.Text;
            if(string.IsNullOrWhiteSpace(text) || DevExpress.Data.Filtering.CriteriaOperator.TryParse(text) != null)
                return true;
            editor.ShowError("The expression is not complete: check its brackets and quotes.");
            return false;
        }
    }
}

namespace DevExpress.Data.Controls.ExpressionEditor {
    /// <summary>An entry the expression editor's documentation describes.</summary>
    public partial class ItemInfoBase {
        public ItemInfoBase() { }
        public ItemInfoBase(string name, string description) { Name = name; Description = description; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
    public class FunctionInfo : ItemInfoBase {
        public FunctionInfo(string name, string description) : base(name, description) { }
    }
    /// <summary>What an expression is edited against: the component, its data and the parameters.</summary>
    public class ExpressionEditorContext {
        public object Component { get; set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public IEnumerable<DevExpress.Data.IParameter> Parameters { get; set; }
    }
}

namespace DevExpress.DataAccess.Native.ExpressionEditor {
    using DevExpress.Data.Controls.ExpressionEditor;
    public interface IAutoCompleteWindow { }
    public interface IExpressionDocumentationControl { }
    public interface IToolTipProvider { }
    /// <summary>Joins the expression editor's text box with its completion list, documentation and tool tips.</summary>
    public class ExpressionEditorController {
        public ExpressionEditorController(object richEdit, IAutoCompleteWindow autoComplete, IExpressionDocumentationControl documentationControl, IToolTipProvider toolTipProvider, ExpressionEditorContext context) {
            RichEdit = richEdit;
            AutoComplete = autoComplete;
            DocumentationControl = documentationControl;
            ToolTipProvider = toolTipProvider;
            Context = context;
        }
        public object RichEdit { get; private set; }
        public IAutoCompleteWindow AutoComplete { get; private set; }
        public IExpressionDocumentationControl DocumentationControl { get; private set; }
        public IToolTipProvider ToolTipProvider { get; private set; }
        public ExpressionEditorContext Context { get; private set; }
    }
}

namespace DevExpress.DataAccess.ObjectBinding {
    /// <summary>The parameters an object source hands to its constructor or member.</summary>
    public class ParameterList : List<Parameter> {
        public ParameterList() { }
        public ParameterList(IEnumerable<Parameter> parameters) : base(parameters) { }
    }
}

namespace DevExpress.DataAccess.EntityFramework {
    using DevExpress.Data;
    /// <summary>A parameter of an Entity Framework stored procedure or filter.</summary>
    public class EFParameter : DevExpress.DataAccess.DataSourceParameterBase {
        public EFParameter() { }
        public EFParameter(string name, Type type, object value) : base(name, type, value) { }
        public EFParameter(IParameter parameter) : base(parameter.Name, parameter.Type, parameter.Value) { }
        public static new EFParameter FromIParameter(IParameter parameter) { return new EFParameter(parameter); }
    }
    public class EFConnectionParameters {
        public string ConnectionString { get; set; }
        public string ConnectionStringName { get; set; }
        public Type Source { get; set; }
    }
    public class EFConnection {
        public EFConnection(EFConnectionParameters parameters) { ConnectionParameters = parameters; }
        public EFConnectionParameters ConnectionParameters { get; private set; }
        public bool IsConnected { get; set; }
    }
    public partial class EFStoredProcedureInfo {
        public EFStoredProcedureInfo(string name, IEnumerable<EFParameter> parameters) { Name = name; Parameters = new List<EFParameter>(parameters ?? new EFParameter[0]); }
        public string Name { get; private set; }
        public List<EFParameter> Parameters { get; private set; }
    }
    /// <summary>The entity set a filter reads, in its data source.</summary>
    public class DBSetInfo {
        public DBSetInfo(EFDataSource owner, string name) { Owner = owner; Name = name; }
        public EFDataSource Owner { get; private set; }
        public string Name { get; private set; }
    }
    public class DBSetFilter {
        public DBSetFilter(DBSetInfo owner, string filterString) { Owner = owner; FilterString = filterString; }
        public DBSetInfo Owner { get; private set; }
        public string FilterString { get; set; }
        public List<EFParameter> Parameters { get; } = new List<EFParameter>();
    }
    /// <summary>A data source over an Entity Framework context.</summary>
    public class EFDataSource : Component {
        public EFDataSource() { }
        public EFDataSource(EFConnectionParameters parameters) { ConnectionParameters = parameters; }
        public string Name { get; set; }
        public EFConnectionParameters ConnectionParameters { get; set; }
        EFConnection connection;
        public EFConnection Connection { get { return connection ?? (connection = new EFConnection(ConnectionParameters)); } }
        public List<EFStoredProcedureInfo> StoredProcedures { get; } = new List<EFStoredProcedureInfo>();
        public List<DBSetFilter> Filters { get; } = new List<DBSetFilter>();
    }
}

namespace DevExpress.XtraReports.Parameters {
    public class LookUpValueCollection : List<LookUpValue> { }
    /// <summary>One value of a parameter's look-up list, with the text shown for it.</summary>
    public class LookUpValue {
        public LookUpValue() { }
        public LookUpValue(object value, string description) { Value = value; Description = description; }
        public object Value { get; set; }
        public string Description { get; set; }
    }
}

namespace DevExpress.XtraReports.UI {
    public enum ContentAlignment {
        TopLeft = 1, TopCenter = 2, TopRight = 4, MiddleLeft = 16, MiddleCenter = 32, MiddleRight = 64,
        BottomLeft = 256, BottomCenter = 512, BottomRight = 1024
    }
    public enum CellInsertPosition { Before, After }
    public enum BandReorderDirection { Up, Down }
    public enum SortingSummaryFunction { Avg, Count, DCount, Max, Min, Sum, Median, Mode, StdDev, StdDevP, Var, VarP, Custom }
    /// <summary>Sorts a report's groups by a summary of a field: its function, order and whether nulls count.</summary>
    [TypeConverter(typeof(XRGroupSortingSummaryConverter))]
    public partial class XRGroupSortingSummary {
        public bool Enabled { get; set; }
        public string FieldName { get; set; }
        public SortingSummaryFunction Function { get; set; } = SortingSummaryFunction.Sum;
        public XRColumnSortOrder SortOrder { get; set; } = XRColumnSortOrder.Ascending;
        public bool IgnoreNullValues { get; set; }
    }
    // "(none)" when off, else "Sum(Field)".
    public class XRGroupSortingSummaryConverter : TypeConverter {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            var summary = value as XRGroupSortingSummary;
            if(destinationType == typeof(string) && summary != null)
                return summary.Enabled && !string.IsNullOrEmpty(summary.FieldName) ? string.Format("{0}({1})", summary.Function, summary.FieldName) : "(none)";
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    /// <summary>A collection of a report's controls (bands, cross-band controls...).</summary>
    public class XRControlCollectionBase : Collection<XRControl> {
        public XRControlCollectionBase() { }
        public XRControlCollectionBase(IList<XRControl> items) : base(items) { }
    }
}

namespace DevExpress.XtraReports.Native {
    using DevExpress.XtraReports.UI;
    /// <summary>A report group: the header and footer bands of one level.</summary>
    public partial class XRGroup {
        public GroupHeaderBand Header { get; set; }
        public GroupFooterBand Footer { get; set; }
        public IEnumerable<GroupBand> Bands { get { return new GroupBand[] { Header, Footer }.Where(b => b != null); } }
    }
    /// <summary>A report's groups by level, made from its group header and footer bands.</summary>
    public partial class XRGroupCollection : Collection<XRGroup> {
        public XRGroupCollection() { }
        XtraReportBase Report { get; set; }
        public XRGroupCollection(XtraReportBase report) {
            Report = report;
            foreach(var header in report.Bands.OfType<GroupHeaderBand>().OrderBy(b => b.Level))
                GetOrAdd(header.Level).Header = header;
            foreach(var footer in report.Bands.OfType<GroupFooterBand>().OrderBy(b => b.Level))
                GetOrAdd(footer.Level).Footer = footer;
        }
        XRGroup GetOrAdd(int level) {
            while(Count <= level)
                Add(new XRGroup());
            return this[level];
        }
        public bool TryGetValue(int level, out XRGroup group) {
            group = level >= 0 && level < Count ? this[level] : null;
            return group != null;
        }
        public XRGroup FindGroupByBand(GroupBand band) { return this.FirstOrDefault(g => g.Header == band || g.Footer == band); }
    }
    /// <summary>Finds and moves the group that a header or footer band belongs to.</summary>
    public abstract class GroupBandReorderLogic {
        protected GroupBandReorderLogic(XRGroupCollection groups, bool allowEmptyGroups) {
            Groups = groups;
            AllowEmptyGroups = allowEmptyGroups;
        }
        protected XRGroupCollection Groups { get; private set; }
        protected bool AllowEmptyGroups { get; private set; }
        protected abstract GroupBand GetBand(XRGroup group);
        // The group holding the band; for no band, the first group that lacks this kind of band.
        public XRGroup FindGroupByBand(GroupBand band) {
            return band != null ? Groups.FindGroupByBand(band) : Groups.FirstOrDefault(g => GetBand(g) == null);
        }
    }
    public class GroupHeaderReorderLogic : GroupBandReorderLogic {
        public GroupHeaderReorderLogic(XRGroupCollection groups, bool allowEmptyGroups) : base(groups, allowEmptyGroups) { }
        protected override GroupBand GetBand(XRGroup group) { return group.Header; }
    }
    public class GroupFooterReorderLogic : GroupBandReorderLogic {
        public GroupFooterReorderLogic(XRGroupCollection groups, bool allowEmptyGroups) : base(groups, allowEmptyGroups) { }
        protected override GroupBand GetBand(XRGroup group) { return group.Footer; }
    }
    /// <summary>Names of the data members of a source.</summary>
    public class ObjectNameCollection : Collection<DevExpress.Data.Browsing.ObjectName> { }
    /// <summary>A component whose expressions are shown with display names instead of member paths.</summary>
    public interface IDisplayNamePropertyContainer {
        string GetDisplayName(string dataMember);
        string GetDisplayPropertyValue(string dataMember);
        string GetRealPropertyValue(string displayText);
    }
}

namespace DevExpress.XtraReports.Expressions {
    /// <summary>How a component's property can be bound by expressions: in which events, at which position,
    /// with which sub-properties, and the scope it is listed under.</summary>
    public class ExpressionBindingDescription {
        public ExpressionBindingDescription(string[] eventNames, int position, string[] bindableProperties, string scopeName, bool bindable) {
            EventNames = eventNames;
            Position = position;
            BindableProperties = bindableProperties;
            ScopeName = scopeName;
            Bindable = bindable;
        }
        public string[] EventNames { get; private set; }
        public int Position { get; private set; }
        public string[] BindableProperties { get; private set; }
        public string ScopeName { get; private set; }
        public bool Bindable { get; private set; }
    }
    /// <summary>The expression binding descriptions of component properties, registered by type and property.</summary>
    public static class ExpressionBindingDescriptor {
        static readonly Dictionary<Tuple<Type, string>, ExpressionBindingDescription> descriptions = new Dictionary<Tuple<Type, string>, ExpressionBindingDescription>();
        // Every control's appearance and content can be bound before it prints; the font also per sub-property.
        static ExpressionBindingDescriptor() {
            var events = new[] { "BeforePrint", "PrintOnPage" };
            var control = typeof(DevExpress.XtraReports.UI.XRControl);
            string[] simple = { "Text", "Visible", "BackColor", "ForeColor", "BorderColor", "BorderWidth", "Borders", "Padding", "TextAlignment" };
            for(int i = 0; i < simple.Length; i++)
                SetPropertyDescription(control, simple[i], new ExpressionBindingDescription(events, i, new string[0], null, true));
            SetPropertyDescription(control, "Font", new ExpressionBindingDescription(events, simple.Length, new[] { "Name", "Size", "Bold", "Italic", "Strikeout", "Underline" }, null, true));
        }
        public static void SetPropertyDescription(Type componentType, string propertyName, ExpressionBindingDescription description) {
            lock(descriptions) descriptions[Tuple.Create(componentType, propertyName)] = description;
        }
        // The description registered for the type or its nearest base type.
        public static bool TryGetPropertyDescription(Type componentType, string propertyName, out ExpressionBindingDescription description) {
            lock(descriptions) {
                for(var type = componentType; type != null; type = type.BaseType)
                    if(descriptions.TryGetValue(Tuple.Create(type, propertyName), out description))
                        return true;
            }
            description = null;
            return false;
        }
    }
}

namespace DevExpress.XtraReports.Design {
    using System.Drawing.Printing;
    /// <summary>Page margins as text: "left;right;top;bottom".</summary>
    public class XRMarginsConverter : TypeConverter {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) { return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType); }
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            var s = value as string;
            if(s == null)
                return base.ConvertFrom(context, culture, value);
            var separator = (culture ?? CultureInfo.CurrentCulture).TextInfo.ListSeparator[0];
            var parts = s.Split(separator).Select(x => int.Parse(x.Trim(), culture ?? CultureInfo.CurrentCulture)).ToArray();
            if(parts.Length != 4)
                throw new ArgumentException("Margins need four values: left, right, top and bottom.");
            return new Margins(parts[0], parts[1], parts[2], parts[3]);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            var margins = value as Margins;
            if(destinationType == typeof(string) && margins != null) {
                var separator = (culture ?? CultureInfo.CurrentCulture).TextInfo.ListSeparator[0] + " ";
                return string.Join(separator, margins.Left, margins.Right, margins.Top, margins.Bottom);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    /// <summary>A type descriptor context with no instance, property or container.</summary>
    public class XRStubTypeDescriptorContext : ITypeDescriptorContext {
        public IContainer Container { get { return null; } }
        public object Instance { get { return null; } }
        public PropertyDescriptor PropertyDescriptor { get { return null; } }
        public bool OnComponentChanging() { return true; }
        public void OnComponentChanged() { }
        public object GetService(Type serviceType) { return null; }
    }
}

namespace DevExpress.XtraReports.Native.FieldList {
    public enum ShowComplexProperties { Default, First, Last }
}

namespace DevExpress.XtraReports.Native.Data {
    using DevExpress.XtraReports.UI;
    /// <summary>A data context that also offers a report's calculated fields as members.</summary>
    public class XRDataContextBase : XRDataContext {
        public XRDataContextBase(IEnumerable<CalculatedField> calculatedFields) : base(null, false) {
            CalculatedFields = calculatedFields;
        }
        public XRDataContextBase(IEnumerable<CalculatedField> calculatedFields, bool suppressListFilling) : base(null, suppressListFilling) {
            CalculatedFields = calculatedFields;
        }
        public IEnumerable<CalculatedField> CalculatedFields { get; private set; }
    }
}

namespace DevExpress.XtraReports.Security {
    public enum CodeExecutionSource { None, Scripts, Expressions }
}

namespace DevExpress.XtraReports.FavoriteProperties {
    /// <summary>Sets of property names by component type (the property grid's favorites).</summary>
    public partial class DescriptionSet {
        readonly Dictionary<Type, List<string>> properties = new Dictionary<Type, List<string>>();
        public IList<string> GetProperties(Type type) {
            List<string> list;
            if(!properties.TryGetValue(type, out list))
                properties[type] = list = new List<string>();
            return list;
        }
        public IEnumerable<Type> Types { get { return properties.Keys; } }
    }
}

namespace DevExpress.XtraPrinting.Shape.Native {
    public enum ShapeId { Rectangle, Ellipse, Triangle, Polygon, Star, Cross, Line, Arrow, Brace, Bracket }
}

namespace DevExpress.Utils {
    /// <summary>A custom type descriptor whose members all give the described type's defaults.</summary>
    public abstract class CustomTypeDescriptorBase : ICustomTypeDescriptor {
        public virtual AttributeCollection GetAttributes() { return AttributeCollection.Empty; }
        public virtual string GetClassName() { return null; }
        public virtual string GetComponentName() { return null; }
        public virtual TypeConverter GetConverter() { return new TypeConverter(); }
        public virtual EventDescriptor GetDefaultEvent() { return null; }
        public virtual PropertyDescriptor GetDefaultProperty() { return null; }
        public virtual object GetEditor(Type editorBaseType) { return null; }
        public virtual EventDescriptorCollection GetEvents() { return EventDescriptorCollection.Empty; }
        public virtual EventDescriptorCollection GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }
        public virtual PropertyDescriptorCollection GetProperties() { return PropertyDescriptorCollection.Empty; }
        public virtual PropertyDescriptorCollection GetProperties(Attribute[] attributes) { return GetProperties(); }
        public virtual object GetPropertyOwner(PropertyDescriptor pd) { return this; }
    }
}

namespace DevExpress.XtraReports.Parameters {
    public partial class Parameter : DevExpress.Data.IParameter {
        public bool MultiValue { get; set; }
        // The value a new parameter of its type starts with: empty text, or the type's default.
        internal virtual object DefaultValue {
            get { return Type == typeof(string) ? string.Empty : Type != null && Type.IsValueType ? Activator.CreateInstance(Type) : null; }
        }
    }
}

namespace DevExpress.XtraExport.Helpers {
    /// <summary>A grid view that a report is generated from: its data and its columns and rows.</summary>
    public interface IGridViewFactory<TCol, TRow> {
        object GetDataSource();
        string GetDataMember();
    }
}

namespace DevExpress.Data.Browsing.Design.Native.DefaultConfigurator.ExtendedPropertiesConfigurator {
    static class NamespaceHolder { }
}

namespace DevExpress.Reports.UserDesigner.ChartDesigner {
    static class NamespaceHolder { }
}

namespace DevExpress.XtraReports.UserDesigner.PivotGrid {
    static class NamespaceHolder { }
}
