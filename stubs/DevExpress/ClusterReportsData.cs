// Stand-in for DevExpress (DataAccess object binding and UI strings, XtraPrinting units and positions, report
// scripts), written from 002's calls.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace DevExpress.DataAccess.UI.Localization {
    public enum DataAccessUIStringId {
        CtorParametersEditorCaption, DataMemberEditorCaption, DataSourceEditorCaption, ParametersEditorCaption,
        ObjectDataSourceConfigWizardDataSourceNotStaticWarning, ObjectDataSourceConfigWizardIncorrectIAbstractDataSourceTypeError,
        ObjectDataSourceConfigWizardNoParametersError, ObjectDataSourceConfigWizardObjectTypeHasNoBindableMembersWarning,
        ObjectDataSourceConfigWizardPropertyParametersWarning, ObjectDataSourceConfigWizardUninitializedDataMemberError,
        ObjectDataSourceConfigWizardUninitializedDataSourceError, ObjectDataSourceConfigWizardUnspecifiedMemberError,
        ObjectDataSourceConfigWizardUnspecifiedObjectTypeError, QueryDesignDialogCaption, QueryPreviewData
    }
    /// <summary>The data access UI's strings; a string with no translation reads as the words of its id.</summary>
    public class DataAccessUILocalizer : DevExpress.Utils.Localization.XtraLocalizer<DataAccessUIStringId> {
        public static DataAccessUILocalizer Active { get; set; }
        public static string GetString(DataAccessUIStringId id) { return (Active ?? (Active = new DataAccessUILocalizer())).GetLocalizedString(id); }
    }
}

namespace DevExpress.DataAccess.ObjectBinding {
    /// <summary>A named, typed value handed to an object source's constructor or member.</summary>
    public partial class Parameter {
        public Parameter() { }
        public Parameter(Parameter source) { Name = source.Name; Type = source.Type; Value = source.Value; }
        public string Name { get; set; }
        public Type Type { get; set; }
        public object Value { get; set; }
    }
    /// <summary>The constructor an object source creates its object with, by its parameters.</summary>
    public class ObjectConstructorInfo {
        public static readonly ObjectConstructorInfo Default = new ObjectConstructorInfo();
        readonly List<Parameter> parameters = new List<Parameter>();
        public ObjectConstructorInfo(params Parameter[] parameters) { if(parameters != null) this.parameters.AddRange(parameters); }
        public IList<Parameter> Parameters { get { return parameters; } }
    }
}

namespace DevExpress.DataAccess.Native.ObjectBinding {
    public static class TypeNamesHelper {
        /// <summary>The type's name without its namespace ("List`1" gives "List&lt;T&gt;").</summary>
        public static string ShortName(Type type) {
            if(type == null) return string.Empty;
            if(!type.IsGenericType) return type.Name;
            var name = type.Name.Substring(0, type.Name.IndexOf('`'));
            return name + "<" + string.Join(", ", type.GetGenericArguments().Select(ShortName)) + ">";
        }
    }
    /// <summary>A type the wizard names, resolved when needed.</summary>
    public class TypeViewInfo {
        readonly Type type;
        public TypeViewInfo(Type type) { this.type = type; }
        public Type ResolveType() { return type; }
    }
    /// <summary>A member of the chosen type that gives the data.</summary>
    public class MemberViewInfo {
        public string Name { get; set; }
        public bool IsStatic { get; set; }
        public bool IsProperty { get; set; }
    }
}

namespace DevExpress.DataAccess.Wizard.Model {
    using DevExpress.DataAccess.Native.ObjectBinding;
    using DevExpress.DataAccess.ObjectBinding;
    /// <summary>What the object source wizard chose: the type, constructor, member and their parameters.</summary>
    public interface IObjectDataSourceModel {
        TypeViewInfo ObjectType { get; set; }
        MemberViewInfo ObjectMember { get; set; }
        object ObjectConstructor { get; set; }
        Parameter[] CtorParameters { get; set; }
        Parameter[] MemberParameters { get; set; }
    }
    /// <summary>The wizard's model holds what every kind of source needs (object binding, JSON...).</summary>
    public partial interface IDataSourceModel : IObjectDataSourceModel {
        DevExpress.DataAccess.Json.JsonSourceBase JsonSource { get; set; }
        DevExpress.DataAccess.Json.JsonSchemaNode JsonSchema { get; set; }
    }
    public partial class DataSourceModel {
        public TypeViewInfo ObjectType { get; set; }
        public MemberViewInfo ObjectMember { get; set; }
        public object ObjectConstructor { get; set; }
        public Parameter[] CtorParameters { get; set; }
        public Parameter[] MemberParameters { get; set; }
        public DevExpress.DataAccess.Json.JsonSourceBase JsonSource { get; set; }
        public DevExpress.DataAccess.Json.JsonSchemaNode JsonSchema { get; set; }
    }
}

namespace DevExpress.DataAccess.Json {
    /// <summary>Where JSON data comes from (a URI, a string...).</summary>
    public abstract class JsonSourceBase {
        public abstract JsonSourceBase Clone();
        /// <summary>The schema read from the source; the stand-in reads none.</summary>
        public virtual JsonSchemaNode GetSchemaRoot() { return null; }
    }
    /// <summary>A node of a JSON source's schema: its name and its child nodes.</summary>
    public class JsonSchemaNode {
        public string Name { get; set; }
        public List<JsonSchemaNode> Nodes { get; } = new List<JsonSchemaNode>();
        public JsonSchemaNode Clone() {
            var copy = new JsonSchemaNode { Name = Name };
            copy.Nodes.AddRange(Nodes.Select(n => n.Clone()));
            return copy;
        }
    }
}

namespace DevExpress.XtraPrinting {
    public static class GraphicsDpi {
        public const float Pixel = 96f;
        public const float Document = 300f;
        public const float HundredthsOfAnInch = 100f;
    }
}

namespace DevExpress.XtraPrinting.Native {
    public partial struct TextPosition {
        /// <summary>Where a compiler error points.</summary>
        public static TextPosition Create(CompilerError error) { return new TextPosition(error.Line, error.Column); }
    }
}

namespace DevExpress.XtraPrinting {
    public static partial class GraphicsUnitConverter {
        /// <summary>A rectangle in document units (1/300 inch) in screen pixels.</summary>
        public static RectangleF DocToPixel(RectangleF rect) {
            float k = DevExpress.XtraPrinting.GraphicsDpi.Pixel / DevExpress.XtraPrinting.GraphicsDpi.Document;
            return new RectangleF(rect.X * k, rect.Y * k, rect.Width * k, rect.Height * k);
        }
    }
}

namespace DevExpress.XtraReports.UI {
    public class BrickEventArgs : EventArgs {
        public BrickEventArgs(DevExpress.XtraPrinting.Brick brick) { Brick = brick; }
        public DevExpress.XtraPrinting.Brick Brick { get; private set; }
    }
    public partial class XRPivotGrid {
        /// <summary>Raised when the pivot grid has built its brick.</summary>
        public event EventHandler<BrickEventArgs> BrickCreated;
        protected void OnBrickCreated(DevExpress.XtraPrinting.Brick brick) { var h = BrickCreated; if(h != null) h(this, new BrickEventArgs(brick)); }
    }
    public partial class XRTable {
        /// <summary>The table's rows, top to bottom.</summary>
        public IEnumerator<XRTableRow> GetEnumerator() { return Controls.OfType<XRTableRow>().GetEnumerator(); }
    }
    public abstract partial class Band {
        /// <summary>Whether the band may hold a control of the type: a band holds no other band.</summary>
        public virtual bool CanAddControl(Type controlType, XRControl control) { return controlType != null && !typeof(Band).IsAssignableFrom(controlType); }
    }
    public partial class XtraReport {
        /// <summary>Compiles the report's scripts (as members of one class) and gives the errors, at their lines in the scripts.</summary>
        public CompilerErrorCollection ValidateScripts() {
            if(string.IsNullOrWhiteSpace(ScriptsSource)) return new CompilerErrorCollection();
            var source = "public class ReportScripts {\n#line 1\n" + ScriptsSource + "\n#line default\n}";
            using(var provider = new Microsoft.CSharp.CSharpCodeProvider()) {
                var options = new CompilerParameters(new[] { "System.dll", "System.Drawing.dll" }) { GenerateInMemory = true };
                return provider.CompileAssemblyFromSource(options, source).Errors;
            }
        }
    }
}

namespace DevExpress.DataAccess.Sql {
    public partial class SqlDataSource {
        /// <summary>Uses the given connection's settings from now on.</summary>
        public void AssignConnection(SqlDataConnection connection) {
            ConnectionName = connection == null ? null : connection.Name;
        }
    }
}

namespace DevExpress.DataAccess.Wizard.Model {
    using DevExpress.DataAccess.Sql;
    /// <summary>A model whose connection is an SQL connection.</summary>
    public interface ISqlDataConnectionModel : IDataSourceModel {
        new SqlDataConnection DataConnection { get; set; }
    }
    public partial class DataSourceModel : ISqlDataConnectionModel {
        SqlDataConnection ISqlDataConnectionModel.DataConnection {
            get { return DataConnection as SqlDataConnection; }
            set { DataConnection = value; }
        }
    }
}

namespace DevExpress.XtraReports.Native {
    using System.Collections;
    using DevExpress.XtraReports.UI;
    /// <summary>Walks the given controls and everything nested in them, parents before children.</summary>
    public class NestedComponentEnumerator : IEnumerator, IEnumerable {
        readonly List<XRControl> items = new List<XRControl>();
        int index = -1;
        public NestedComponentEnumerator(IEnumerable controls) {
            foreach(var c in controls.OfType<XRControl>()) Add(c);
        }
        void Add(XRControl control) {
            items.Add(control);
            foreach(var child in control.Controls) Add(child);
        }
        public XRControl Current { get { return items[index]; } }
        object IEnumerator.Current { get { return Current; } }
        public bool MoveNext() { return ++index < items.Count; }
        public void Reset() { index = -1; }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }
    /// <summary>The data sources a report and its detail reports use, each once.</summary>
    public class UniqueDataSourceEnumerator {
        public IEnumerable<object> EnumerateDataSources(XtraReport report, bool includeParameterDataSources) {
            var result = new List<object>();
            Action<object> add = ds => { if(ds != null && !result.Contains(ds)) result.Add(ds); };
            add(report.DataSource);
            foreach(var band in report.AllBands.OfType<XtraReportBase>()) add(band.DataSource);
            if(includeParameterDataSources)
                foreach(var p in report.Parameters) {
                    var lookUp = p.LookUpSettings as DevExpress.XtraReports.Parameters.DynamicListLookUpSettings;
                    if(lookUp != null) add(lookUp.DataSource);
                }
            return result;
        }
    }
}

namespace DevExpress.Office.Internal {
    /// <summary>One entry of a file dialog's filter: a name and its file extensions.</summary>
    public class FileDialogFilter {
        public FileDialogFilter(string name, string[] extensions) { Name = name; Extensions = extensions ?? new string[0]; }
        public string Name { get; private set; }
        public string[] Extensions { get; private set; }
        /// <summary>"Name (*.a, *.b)|*.a;*.b".</summary>
        public override string ToString() {
            var patterns = Extensions.Select(e => "*." + e).ToArray();
            return string.Format("{0} ({1})|{2}", Name, string.Join(", ", patterns), string.Join(";", patterns));
        }
    }
    public class FileDialogFilterCollection : List<FileDialogFilter> {
        /// <summary>The filters joined for a file dialog's Filter property.</summary>
        public string CreateFilterString() { return string.Join("|", this.Select(f => f.ToString())); }
    }
}

namespace DevExpress.DataAccess.Wizard.Presenters {
    using DevExpress.DataAccess.Wizard.Model;
    // The object binding wizard's pages, named as the page a wizard run starts on.
    public class ChooseObjectAssemblyPage<TModel> where TModel : IDataSourceModel { }
    public class ChooseObjectBindingModePage<TModel> where TModel : IDataSourceModel { }
    public class ChooseObjectMemberPage<TModel> where TModel : IDataSourceModel { }
    public class ObjectMemberParametersPage<TModel> where TModel : IDataSourceModel { }
}

namespace DevExpress.DataAccess.Wizard.Presenters {
    public static class ObjectBindingPagesRouter {
        /// <summary>Whether the type has a public property or a public value-returning method (beyond object's) to bind to.</summary>
        public static bool TypeHasBindableMembers(Type type) {
            if(type == null) return false;
            const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static;
            return type.GetProperties(flags).Any(p => p.GetIndexParameters().Length == 0)
                || type.GetMethods(flags).Any(m => !m.IsSpecialName && m.ReturnType != typeof(void) && m.DeclaringType != typeof(object));
        }
    }
}
