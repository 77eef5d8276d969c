// Stand-in for DevExpress (FieldList part), written from 002's calls: members of the XtraReports types that 002's
// field list, group/sort, smart tags and report explorer read (parameters data source, calculated fields, group
// fields, table rows and cells), script language, categories, reporting settings, DataAccess's data component base
// and the image and data access library loaders.
using System;
using System.ComponentModel;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.Native.Parameters;

namespace DevExpress.XtraReports.UI {
    public partial class XRTableCell {
        int rowSpan = 1;
        // How many table rows the cell covers (at least one).
        public int RowSpan { get { return rowSpan; } set { rowSpan = Math.Max(1, value); } }
    }
    public partial class CalculatedField : Component {
        public string Name { get; set; }
    }
    public enum XRColumnSortOrder { None, Ascending, Descending }
    // A field a group or detail band groups or sorts its rows by.
    public partial class GroupField {
        public GroupField() : this(string.Empty) { }
        public GroupField(string fieldName) : this(fieldName, XRColumnSortOrder.Ascending) { }
        public GroupField(string fieldName, XRColumnSortOrder sortOrder) {
            FieldName = fieldName;
            SortOrder = sortOrder;
        }
        public string FieldName { get; set; }
        public XRColumnSortOrder SortOrder { get; set; }
    }
    public partial class GroupFieldCollection : System.Collections.ObjectModel.Collection<GroupField> {
        public void AddRange(System.Collections.Generic.IEnumerable<GroupField> fields) { foreach(var f in fields) Add(f); }
    }
    public partial class XRControl {
        // Tab order: controls higher up come first, and of controls at the same height the one further left.
        public int CompareTabOrder(XRControl other) {
            if(other == null)
                return 1;
            int byTop = TopF.CompareTo(other.TopF);
            return byTop != 0 ? byTop : LeftF.CompareTo(other.LeftF);
        }
    }
    public partial class XRTable {
        // The table's rows, top to bottom.
        public System.Collections.Generic.IList<XRTableRow> Rows { get { return System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<XRTableRow>(Controls)); } }
    }
    public partial class XRTableRow {
        // The row's cells, left to right.
        public System.Collections.Generic.IList<XRTableCell> Cells { get { return System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<XRTableCell>(Controls)); } }
    }
    public partial class CalculatedFieldCollection : System.Collections.Generic.List<CalculatedField> { }
    public partial class XtraReport {
        readonly System.Collections.Generic.List<IComponent> componentStorage = new System.Collections.Generic.List<IComponent>();
        // The report's non-visual components that are saved with it (data sources and the like).
        public System.Collections.Generic.List<IComponent> ComponentStorage { get { return componentStorage; } }
        readonly CalculatedFieldCollection calculatedFields = new CalculatedFieldCollection();
        public CalculatedFieldCollection CalculatedFields { get { return calculatedFields; } }
        ParametersDataSource parametersDataSource;
        // The one data source the field list shows the report's parameters under (compared by reference).
        public ParametersDataSource ParametersDataSource {
            get { return parametersDataSource ?? (parametersDataSource = new ParametersDataSource(Parameters)); }
        }
    }
}

namespace DevExpress.XtraReports {
    // Marks a component type that belongs to the report it is placed in, so it is saved with the report.
    [AttributeUsage(AttributeTargets.Class)]
    public class ReportAssociatedComponentAttribute : Attribute { }

    public static class XtraReportComponentExtensions {
        // The components a report holds besides its controls: those stored with it, then its data source and data
        // adapter, then its parameters, each once.
        public static System.Collections.Generic.IEnumerable<IComponent> GetNonVisualComponentsFromReport(this UI.XtraReport report) {
            var seen = new System.Collections.Generic.HashSet<IComponent>();
            var all = new System.Collections.Generic.List<IComponent>(report.ComponentStorage);
            all.Add(report.DataSource as IComponent);
            all.Add(report.DataAdapter as IComponent);
            foreach(var parameter in report.Parameters)
                all.Add(parameter);
            foreach(var component in all)
                if(component != null && seen.Add(component))
                    yield return component;
        }
    }
    public enum ScriptLanguage { CSharp, VisualBasic, JScript }

    // A property grid category whose name is a localized report string.
    [AttributeUsage(AttributeTargets.All)]
    public class SRCategoryAttribute : CategoryAttribute {
        public SRCategoryAttribute(ReportStringId id) : base(id.ToString()) { Id = id; }
        public ReportStringId Id { get; private set; }
        protected override string GetLocalizedString(string value) { return ReportLocalizer.GetString(Id); }
    }
}

namespace DevExpress.Xpf.DataAccess.Native {
    // Adds a data source the data source wizard created to the report being designed.
    public interface IDataSourceWizardExtensions {
        void AddNewDataSource(object dataSource);
    }
}

namespace DevExpress.XtraReports.Parameters {
    [DXDisplayName("Static List")]
    public partial class StaticListLookUpSettings : LookUpSettings { }
    [DXDisplayName("Dynamic List")]
    public partial class DynamicListLookUpSettings : LookUpSettings { }
}

namespace DevExpress {
    // The name a type is shown under in the designer.
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Enum)]
    public class DXDisplayNameAttribute : DisplayNameAttribute {
        public DXDisplayNameAttribute(string displayName) : base(displayName) { }
        // Whether display names are read from the localized resources (the designer's "user friendly names").
        public static bool UseResourceManager { get; set; }
    }
}

namespace DevExpress.DataAccess {
    // The base of the data sources a report can bind to.
    public abstract class DataComponentBase : DevExpress.Utils.ServiceContainerComponent { }
}

namespace DevExpress.XtraReports.Security {
    // How strictly a report with scripts or other executable content is refused when it is loaded.
    public enum RestrictionLevel { Disabled, Relaxed, Strict }
}

namespace DevExpress.XtraReports.Configuration {
    // The reporting settings of the application.
    public class Settings {
        static readonly Settings defaultSettings = new Settings();
        public static Settings Default { get { return defaultSettings; } }
        readonly UserDesignerOptions userDesignerOptions = new UserDesignerOptions();
        public UserDesignerOptions UserDesignerOptions { get { return userDesignerOptions; } }
    }
    public class UserDesignerOptions {
        public UserDesignerOptions() {
            ShowUserFriendlyNames = true;
            ReportLoadingRestrictionLevel = Security.RestrictionLevel.Relaxed;
        }
        public UI.DataBindingMode DataBindingMode { get; set; }
        public bool ShowUserFriendlyNames { get; set; }
        public Security.RestrictionLevel ReportLoadingRestrictionLevel { get; set; }
    }
}

namespace DevExpress.Images {
    // Loads the DevExpress image library into the application; that library is not part of this build, so there is
    // nothing to load.
    public static class ImagesAssemblyLoader {
        public static void Load() { }
    }
}

namespace DevExpress.Xpf.DataAccess.Native {
    // Loads the data access UI library's resources; they are part of this stand-in assembly, so there is nothing to load.
    public static class DataAccessAssemblyLoader {
        public static void Load() { }
    }
}
