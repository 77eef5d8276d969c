// Stand-in for DevExpress (XtraPivotGrid fields and the report's pivot grid control with its fields, filter, view and
// print options), written from 002's calls.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraPivotGrid;

namespace DevExpress.XtraPivotGrid {
    // A field of a pivot grid: the data member it shows, its caption and the area it stands in.
    public partial class PivotGridFieldBase : Component {
        public PivotGridFieldBase() : this(string.Empty, PivotArea.FilterArea) { }
        public PivotGridFieldBase(string fieldName, PivotArea area) { FieldName = fieldName; Area = area; }
        public string Name { get; set; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public PivotArea Area { get; set; }
        public int AreaIndex { get; set; } = -1;
        public bool Visible { get; set; } = true;
        public PivotGridFieldOptions Options { get; } = new PivotGridFieldOptions();
        public override string ToString() { return string.IsNullOrEmpty(Caption) ? FieldName ?? string.Empty : Caption; }
    }
    public partial class PivotGridFieldOptions {
        public bool ShowValues { get; set; } = true;
        public bool ShowTotals { get; set; } = true;
        public bool ShowGrandTotal { get; set; } = true;
        public bool ShowSummaryTypeName { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
    }
}

namespace DevExpress.XtraReports.UI.PivotGrid {
    public partial class XRPivotGridField : PivotGridFieldBase {
        public XRPivotGridField() { }
        public XRPivotGridField(string fieldName, PivotArea area) : base(fieldName, area) { }
    }
    public partial class XRPivotGridFieldCollection : Collection<XRPivotGridField> { }
    public partial class XRPrefilter {
        public bool Enabled { get; set; } = true;
    }
    public partial class XRPivotGridOptionsView {
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowFilterHeaders { get; set; } = true;
        public bool ShowDataHeaders { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowRowHeaders { get; set; } = true;
    }
    public class XRPivotGridOptionsPrint {
        public DefaultBoolean PrintColumnHeaders { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean PrintDataHeaders { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean PrintFilterHeaders { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean PrintRowHeaders { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean PrintHorzLines { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean PrintVertLines { get; set; } = DefaultBoolean.Default;
        public bool PrintHeadersOnEveryPage { get; set; }
        public bool PrintColumnAreaOnEveryPage { get; set; }
        public bool PrintRowAreaOnEveryPage { get; set; }
        public bool PrintUnusedFilterFields { get; set; } = true;
        public bool MergeColumnFieldValues { get; set; } = true;
        public bool MergeRowFieldValues { get; set; } = true;
    }
}

namespace DevExpress.XtraReports.UI {
    using DevExpress.XtraReports.UI.PivotGrid;
    public partial class XRPivotGrid : XRControl {
        public XRPivotGrid() { Prefilter = new XRPrefilter(); }
        public XRPivotGridFieldCollection Fields { get; } = new XRPivotGridFieldCollection();
        public XRPivotGridOptionsView OptionsView { get; } = new XRPivotGridOptionsView();
        public XRPivotGridOptionsPrint OptionsPrint { get; } = new XRPivotGridOptionsPrint();
    }
}

namespace DevExpress.Utils {
    public static class DefaultBooleanExtensions {
        // Default takes the given value.
        public static bool ToBoolean(this DefaultBoolean value, bool defaultValue) {
            return value == DefaultBoolean.Default ? defaultValue : value == DefaultBoolean.True;
        }
    }
}

namespace DevExpress.XtraPivotGrid.Data {
    using System.Data.Common;
    // An OLAP connection string read and written by its parts: provider, server, catalog and cube.
    public class OLAPConnectionStringBuilder {
        readonly DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
        public OLAPConnectionStringBuilder() { }
        public OLAPConnectionStringBuilder(string fullConnectionString) { builder.ConnectionString = fullConnectionString ?? string.Empty; }
        public string Provider { get { return Get("Provider"); } set { Set("Provider", value); } }
        public string ServerName { get { return Get("Data Source"); } set { Set("Data Source", value); } }
        public string CatalogName { get { return Get("Initial Catalog"); } set { Set("Initial Catalog", value); } }
        public string CubeName { get { return Get("Cube Name"); } set { Set("Cube Name", value); } }
        string Get(string key) { object value; return builder.TryGetValue(key, out value) ? System.Convert.ToString(value) : null; }
        void Set(string key, string value) { if(string.IsNullOrEmpty(value)) builder.Remove(key); else builder[key] = value; }
    }
    // The converter of a connection's provider name.
    public class ProviderTypeConverter : StringConverter { }
    // Marks a property whose edits show no message box at design time.
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SkipDesignTimeMessageBoxAttribute : Attribute { }
}
