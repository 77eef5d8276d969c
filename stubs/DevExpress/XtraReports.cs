// Stand-in for DevExpress XtraReports (reports, controls, parameters, layout files), written from the calls
// in 002 and 015. The layout is kept as plain XML: report name, data member, parameters, controls and the
// SQL data source, so a saved report loads back with the same content.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DevExpress.DataAccess.Sql;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.UI {
    public class XRControlCollection : XRControlCollectionBase {
        readonly XRControl owner;
        public XRControlCollection(XRControl owner) { this.owner = owner; }
        protected override void InsertItem(int index, XRControl item) {
            base.InsertItem(index, item);
            item.Parent = owner;
        }
    }
    public enum BandKind { None, TopMargin, ReportHeader, PageHeader, GroupHeader, Detail, DetailReport, GroupFooter, ReportFooter, PageFooter, BottomMargin, SubBand, VerticalHeader, VerticalDetail, VerticalTotal }
    public enum ReportUnit { HundredthsOfAnInch, TenthsOfAMillimeter, Pixels }
    public static class ReportUnitDpiExtensions {
        public static float ToDpi(this ReportUnit unit) {
            return unit == ReportUnit.TenthsOfAMillimeter ? 254f : unit == ReportUnit.Pixels ? 96f : 100f;
        }
    }
    public enum DataBindingMode { Bindings, Expressions, ExpressionsAdvanced }
    public static class DataBindingModeExtensions {
        public static bool HasBindings(this DataBindingMode mode) { return mode == DataBindingMode.Bindings; }
        public static bool HasExpressions(this DataBindingMode mode) { return mode != DataBindingMode.Bindings; }
    }
    public partial class XRControl : Component {
        XRControlCollection controls;
        public string Name { get; set; }
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
        public string StyleName { get; set; }
        public float LeftF { get; set; }
        public float TopF { get; set; }
        public float WidthF { get; set; }
        public virtual float HeightF { get; set; }
        public System.Drawing.SizeF SizeF { get { return new System.Drawing.SizeF(WidthF, HeightF); } set { WidthF = value.Width; HeightF = value.Height; } }
        public System.Drawing.PointF LocationF { get { return new System.Drawing.PointF(LeftF, TopF); } set { LeftF = value.X; TopF = value.Y; } }
        public System.Drawing.RectangleF BoundsF { get { return new System.Drawing.RectangleF(LocationF, SizeF); } set { LocationF = value.Location; SizeF = value.Size; } }
        public float Dpi { get; set; } = 100f;
        public System.Drawing.Font Font { get; set; }
        // Grows the control to hold its children.
        public void UpdateBounds() {
            foreach(var c in Controls) {
                c.UpdateBounds();
                if(!(this is XtraReportBase))
                    HeightF = Math.Max(HeightF, c.TopF + c.HeightF);
            }
        }
        public XRControl Parent { get; internal set; }
        // The smallest size a control may take: one screen pixel in the control's units.
        public System.Drawing.Size GetMinSize() {
            var side = Math.Max(1, (int)Math.Ceiling(Dpi / 96f));
            return new System.Drawing.Size(side, side);
        }
        public XRControlCollection Controls { get { return controls ?? (controls = new XRControlCollection(this)); } }
        ExpressionBindingCollection expressionBindings;
        public ExpressionBindingCollection ExpressionBindings { get { return expressionBindings ?? (expressionBindings = new ExpressionBindingCollection()); } }
        XRBindingCollection dataBindings;
        public XRBindingCollection DataBindings { get { return dataBindings ?? (dataBindings = new XRBindingCollection(this)); } }
        public virtual XtraReportBase Report {
            get {
                for(var c = this; c != null; c = c.Parent)
                    if(c is XtraReport)
                        return (XtraReport)c;
                return null;
            }
        }
        public XtraReport RootReport {
            get {
                XtraReport root = null;
                for(var c = this; c != null; c = c.Parent)
                    if(c is XtraReport)
                        root = (XtraReport)c;
                return root;
            }
        }
        public Band Band {
            get {
                for(var c = Parent; c != null; c = c.Parent)
                    if(c is Band)
                        return (Band)c;
                return null;
            }
        }
        public IEnumerable<T> AllControls<T>() where T : XRControl {
            foreach(var c in Controls) {
                if(c is T)
                    yield return (T)c;
                foreach(var inner in c.AllControls<T>())
                    yield return inner;
            }
        }
    }
    public partial class XRSubreport : XRControl {
        public string ReportSourceUrl { get; set; }
        public XtraReport ReportSource { get; set; }
    }
    public partial class XRLabel : XRFieldEmbeddableControl { }
    public class XRPanel : XRControl { }
    public partial class XRTable : XRControl { }
    public partial class XRTableRow : XRControl {
        public XRTable Table { get { return Parent as XRTable; } }
        public XRTableCell CreateCell() {
            var cell = new XRTableCell();
            Controls.Add(cell);
            return cell;
        }
    }
    public partial class XRTableCell : XRLabel {
        public XRTableRow Row { get { return Parent as XRTableRow; } }
    }
    public partial class XRPictureBox : XRControl {
        public DevExpress.XtraPrinting.ImageAlignment ImageAlignment { get; set; }
        public DevExpress.XtraPrinting.Drawing.ImageSource ImageSource { get; set; }
        public string ImageUrl { get; set; }
        public DevExpress.XtraPrinting.ImageSizeMode Sizing { get; set; }
    }
    public class XRLine : XRControl {
        public int LineWidth { get; set; }
    }
    public partial class XRShape : XRControl {
        public int LineWidth { get; set; }
        public DevExpress.XtraPrinting.Shape.ShapeBase Shape { get; set; }
    }
    public partial class XRRichText : XRControl {
        public string[] Lines { get; set; }
    }
    public class XRCheckBox : XRControl { }
    public partial class XRBarCode : XRControl { }
    public class XRZipCode : XRControl { }
    public class XRPageInfo : XRControl { }
    public class XRPageBreak : XRControl { }
    public partial class XRCharacterComb : XRControl { }
    public partial class XRSparkline : XRControl {
        public object DataAdapter { get; set; }
        public string DataMember { get; set; }
        public object DataSource { get; set; }
    }
    public partial class XRGauge : XRControl { }
    public partial class XRChart : XRControl {
        public object BackImage { get; set; }
        public object DataAdapter { get; set; }
        public string DataMember { get; set; }
        public object DataSource { get; set; }
        public object EmptyChartText { get; set; }
        public object FillStyle { get; set; }
        public object ImageType { get; set; }
        public string IndicatorsPaletteName { get; set; }
        public object Padding { get; set; }
        public int PaletteBaseColorNumber { get { return Chart.PaletteBaseColorNumber; } set { Chart.PaletteBaseColorNumber = value; } }
        public string PaletteName { get; set; }
        public object PivotGridDataSourceOptions { get; set; }
        public object Scripts { get; set; }
        public string SeriesDataMember { get; set; }
        public object SeriesNameTemplate { get; set; }
        public object SeriesSorting { get; set; }
        public object SmallChartText { get; set; }
    }
    public partial class XRTableOfContents : XRControl { }
    public abstract partial class XRCrossBandControl : XRControl {
        public Band StartBand { get; set; }
        public Band EndBand { get; set; }
    }
    public class XRCrossBandLine : XRCrossBandControl { }
    public class XRCrossBandBox : XRCrossBandControl { }

    public abstract partial class Band : XRControl {
        public virtual BandKind BandKind { get { return BandKind.None; } }
        public virtual int Level { get; set; }
        internal int LevelInternal { get { return Level; } set { Level = value; } }
    }
    // The bands of a report: its controls that are bands.
    public partial class BandCollection : IEnumerable<Band> {
        readonly XRControl owner;
        internal BandCollection(XRControl owner) { this.owner = owner; }
        public int Count { get { return this.Count(); } }
        public Band this[int index] { get { return this.ElementAt(index); } }
        public Band this[BandKind kind] { get { return this.FirstOrDefault(b => b.BandKind == kind); } }
        public Band GetBandByType(Type type) { return this.FirstOrDefault(b => type.IsInstanceOfType(b)); }
        // Adds the band; gives its position among the bands in printing order.
        public int Add(Band band) {
            owner.Controls.Add(band);
            return this.OrderBy(b => b.GetWeightingFactor()).ToList().IndexOf(band);
        }
        public void Remove(Band band) { owner.Controls.Remove(band); }
        public bool Contains(Band band) { return owner.Controls.Contains(band); }
        public IEnumerator<Band> GetEnumerator() { return owner.Controls.OfType<Band>().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    public class TopMarginBand : Band { public override BandKind BandKind { get { return BandKind.TopMargin; } } }
    public class BottomMarginBand : Band { public override BandKind BandKind { get { return BandKind.BottomMargin; } } }
    public class ReportHeaderBand : Band { public override BandKind BandKind { get { return BandKind.ReportHeader; } } }
    public class ReportFooterBand : Band { public override BandKind BandKind { get { return BandKind.ReportFooter; } } }
    public class PageHeaderBand : Band { public override BandKind BandKind { get { return BandKind.PageHeader; } } }
    public class PageFooterBand : Band { public override BandKind BandKind { get { return BandKind.PageFooter; } } }
    public abstract partial class GroupBand : Band { }
    public partial class GroupHeaderBand : GroupBand, IDrillDownNode {
        public XRControl DrillDownControl { get; set; } public override BandKind BandKind { get { return BandKind.GroupHeader; } } }
    public partial class GroupFooterBand : GroupBand { public override BandKind BandKind { get { return BandKind.GroupFooter; } } }
    public partial class DetailBand : Band {
        public XRControl DrillDownControl { get; set; } public override BandKind BandKind { get { return BandKind.Detail; } } }
    public class SubBand : Band { public override BandKind BandKind { get { return BandKind.SubBand; } } }
    public abstract class VerticalBand : Band { }
    public class VerticalHeaderBand : VerticalBand { public override BandKind BandKind { get { return BandKind.VerticalHeader; } } }
    public class VerticalDetailBand : VerticalBand { public override BandKind BandKind { get { return BandKind.VerticalDetail; } } }
    public class VerticalTotalBand : VerticalBand { public override BandKind BandKind { get { return BandKind.VerticalTotal; } } }
    public abstract partial class XtraReportBase : Band {
        public object DataAdapter { get; set; }
        public string FilterString { get; set; }
        public string XmlDataPath { get; set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public BandCollection Bands { get { return new BandCollection(this); } }
        // The bands of the report and of its detail reports, depth first.
        public IList<Band> AllBands {
            get {
                var all = new List<Band>();
                foreach(var band in Bands) {
                    all.Add(band);
                    var detail = band as XtraReportBase;
                    if(detail != null)
                        all.AddRange(detail.AllBands);
                }
                return all;
            }
        }
    }
    public partial class DetailReportBand : XtraReportBase { public override BandKind BandKind { get { return BandKind.DetailReport; } } }
    public class XRControlStyleSheet : Collection<XRControlStyle> { }
    public class FormattingRuleSheet : Collection<FormattingRule> { }
    public partial class XRControlStyle : Component {
        public string Name { get; set; }
    }
    public partial class FormattingRule : Component {
        public object Formatting { get; set; }
        public string Name { get; set; }
        public string Condition { get; set; }
    }
    public partial class XtraReport : XtraReportBase {
        public object DataSourceSchema { get; set; }
        public string PrinterName { get; set; }
        public DevExpress.XtraReports.ScriptLanguage ScriptLanguage { get; set; }
        public object ScriptReferences { get; set; }
        public object Scripts { get; set; }
        public string StyleSheetPath { get; set; }
        public override BandKind BandKind { get { return BandKind.None; } }
        public ReportUnit ReportUnit { get; set; }
        public DataBindingMode DataBindingMode { get; set; }
        public static event EventHandler<UserDesigner.FilterComponentPropertiesEventArgs> FilterComponentProperties;
        ParameterCollection parameters;
        PrintingSystemBase printingSystem;
        public ParameterCollection Parameters { get { return parameters ?? (parameters = new ParameterCollection()); } }
        public string SourceUrl { get; set; }
        public XRControlStyleSheet StyleSheet { get; } = new XRControlStyleSheet();
        public FormattingRuleSheet FormattingRuleSheet { get; } = new FormattingRuleSheet();
        public Dictionary<string, string> Extensions { get; } = new Dictionary<string, string>();
        public System.Drawing.Printing.Margins Margins { get; set; } = new System.Drawing.Printing.Margins(100, 100, 100, 100);
        public System.Drawing.Printing.PaperKind PaperKind { get; set; } = System.Drawing.Printing.PaperKind.Letter;
        public bool Landscape { get; set; }
        // A new report: top margin, detail and bottom margin bands.
        public static XtraReport GetDefaultReport() {
            var report = new XtraReport();
            report.Bands.Add(new TopMarginBand { HeightF = 100 });
            report.Bands.Add(new DetailBand { HeightF = 100 });
            report.Bands.Add(new BottomMarginBand { HeightF = 100 });
            return report;
        }
        public PrintingSystemBase PrintingSystem { get { return printingSystem ?? (printingSystem = new PrintingSystemBase()); } }
        public event EventHandler<ParametersRequestEventArgs> ParametersRequestBeforeShow;

        /// <summary>
        /// This stub ignores buildPagesInBackground and builds no real pages. Pages gets the report
        /// object itself as its one entry, unless a ParametersRequestBeforeShow handler calls
        /// StopPageBuilding. DevExpress builds the document's pages, and can build them in the
        /// background when asked.
        /// </summary>
        public void CreateDocument(bool buildPagesInBackground) {
            IsBuildingPages = true;
            PrintingSystem.Pages.Clear();
            var infos = Parameters.Select(p => new ParameterInfo(p)).ToArray();
            ParametersRequestBeforeShow?.Invoke(this, new ParametersRequestEventArgs(infos));
            if(IsBuildingPages)
                PrintingSystem.Pages.Add(this);
            IsBuildingPages = false;
        }
        public bool IsBuildingPages { get; private set; }
        public void StopPageBuilding() { IsBuildingPages = false; }
        public void SaveLayout(Stream stream) { SaveLayoutToXml(stream); }
        // Empties the report: bands, controls, parameters, styles and rules.
        public void ClearContent() {
            Controls.Clear();
            Parameters.Clear();
            StyleSheet.Clear();
            FormattingRuleSheet.Clear();
        }
        // Drops the report's components: its data source and every control.
        public void DestroyComponents() {
            var ds = DataSource as IDisposable;
            DataSource = null;
            Controls.Clear();
            if(ds != null)
                ds.Dispose();
        }
        public void SaveLayoutToXml(string fileName) {
            using(var stream = File.Create(fileName))
                SaveLayoutToXml(stream);
        }
        public void SaveLayoutToXml(Stream stream) {
            LayoutXml.Write(this).Save(stream);
        }
        public void LoadLayout(Stream stream) {
            Parameters.Clear();
            Controls.Clear();
            LayoutXml.Read(this, XDocument.Load(stream).Root);
        }
        public static XtraReport FromFile(string path, bool loadState) {
            using(var stream = File.OpenRead(path))
                return FromStream(stream, loadState);
        }
        public static XtraReport FromStream(Stream stream, bool loadState) {
            var report = new XtraReport();
            report.LoadLayout(stream);
            return report;
        }
    }

    static class LayoutXml {
        /// <summary>
        /// This stub writes only the data member, parameters and custom SQL queries of a
        /// SqlDataSource. It also writes each control's type and name, and subreport source URLs.
        /// Positions, sizes, text, styles, bindings and all other properties are lost on a save and
        /// load round trip, unlike a DevExpress layout, which keeps the report's full property set.
        /// </summary>
        internal static XDocument Write(XtraReport report) {
            var root = WriteControl(report, "XtraReportsLayoutSerializer");
            root.SetAttributeValue("DataMember", report.DataMember);
            if(report.Parameters.Count > 0)
                root.Add(new XElement("Parameters", report.Parameters.Select(p => new XElement("Item",
                    new XAttribute("Name", p.Name ?? string.Empty),
                    new XAttribute("Type", (p.Type ?? typeof(string)).FullName),
                    new XAttribute("Visible", p.Visible),
                    p.Value == null ? null : new XAttribute("Value", Convert.ToString(p.Value, CultureInfo.InvariantCulture)),
                    p.Description == null ? null : new XAttribute("Description", p.Description)))));
            var sql = report.DataSource as SqlDataSource;
            if(sql != null)
                root.Add(new XElement("DataSource",
                    new XAttribute("Name", sql.Name ?? string.Empty),
                    new XAttribute("ConnectionName", sql.ConnectionName ?? string.Empty),
                    sql.Queries.OfType<CustomSqlQuery>().Select(q => new XElement("Query", new XAttribute("Name", q.Name ?? string.Empty), q.Sql))));
            return new XDocument(root);
        }
        static XElement WriteControl(XRControl control, string elementName) {
            var e = new XElement(elementName, new XAttribute("ControlType", control.GetType().FullName));
            e.SetAttributeValue("Name", control.Name);
            var subreport = control as XRSubreport;
            if(subreport != null)
                e.SetAttributeValue("ReportSourceUrl", subreport.ReportSourceUrl);
            if(control.Controls.Count > 0)
                e.Add(new XElement("Controls", control.Controls.Select(c => WriteControl(c, "Item"))));
            return e;
        }
        internal static void Read(XtraReport report, XElement root) {
            if(root.Name != "XtraReportsLayoutSerializer")
                throw new FormatException("The stream holds no report layout.");
            ReadControl(report, root);
            report.DataMember = (string)root.Attribute("DataMember");
            foreach(var p in root.Elements("Parameters").Elements("Item")) {
                var parameter = new Parameter { Name = (string)p.Attribute("Name"), Description = (string)p.Attribute("Description"), Visible = (bool?)p.Attribute("Visible") ?? true };
                parameter.Type = Type.GetType((string)p.Attribute("Type") ?? "System.String") ?? typeof(string);
                var value = (string)p.Attribute("Value");
                try {
                    parameter.Value = value == null ? null : Convert.ChangeType(value, parameter.Type, CultureInfo.InvariantCulture);
                } catch(Exception e) {
                    Trace(new FormatException(string.Format("The value of parameter '{0}' can't be read.", parameter.Name), e));
                }
                report.Parameters.Add(parameter);
            }
            var ds = root.Element("DataSource");
            if(ds != null) {
                var sql = new SqlDataSource { Name = (string)ds.Attribute("Name"), ConnectionName = (string)ds.Attribute("ConnectionName") };
                foreach(var q in ds.Elements("Query"))
                    sql.Queries.Add(new CustomSqlQuery((string)q.Attribute("Name"), q.Value));
                report.DataSource = sql;
            }
        }
        static void ReadControl(XRControl control, XElement e) {
            control.Name = (string)e.Attribute("Name");
            var subreport = control as XRSubreport;
            if(subreport != null)
                subreport.ReportSourceUrl = (string)e.Attribute("ReportSourceUrl");
            foreach(var item in e.Elements("Controls").Elements("Item")) {
                var typeName = (string)item.Attribute("ControlType");
                var type = typeof(XRControl).Assembly.GetType(typeName ?? string.Empty);
                if(type == null || !typeof(XRControl).IsAssignableFrom(type)) {
                    Trace(new TypeLoadException(string.Format("The control type '{0}' is unknown.", typeName)));
                    continue;
                }
                var child = (XRControl)Activator.CreateInstance(type);
                ReadControl(child, item);
                control.Controls.Add(child);
            }
        }
        static void Trace(Exception e) {
            Utils.Tracer.GetSource("DXperience.Reporting").TraceData(TraceEventType.Error, 0, e);
        }
    }
}

namespace DevExpress.XtraReports.Native {
    using DevExpress.XtraReports.UI;
    public static class ReportHelper {
        // The data source the report's bound controls read: the report's own.
        public static object GetEffectiveDataSource(XtraReportBase report) { return report.DataSource; }
    }
}

namespace DevExpress.XtraReports.Native.Data {
    public partial class XRDataContext : DevExpress.Data.Browsing.DataContext {
        public XRDataContext(object owner, bool suppressListFilling) : base(suppressListFilling) { }
    }
    public class DataContextUtils {
        readonly DevExpress.Data.Browsing.DataContext context;
        public DataContextUtils(DevExpress.Data.Browsing.DataContext context) { this.context = context; }
        // The public properties of the rows the data source gives under dataMember, those the filter keeps.
        public PropertyDescriptor[] GetDisplayedProperties(object dataSource, string dataMember, Func<PropertyDescriptor, bool> filter) {
            var all = GetDisplayedProperties(dataSource, dataMember, (object)null);
            return filter == null ? all : all.Where(filter).ToArray();
        }
        /// <summary>
        /// This stub ignores dataMember and the filter object. Properties come from the first row
        /// of a list, or from the source itself when it is neither an IList nor an IListSource, and
        /// an empty list gives none. DevExpress follows the data member path into the source to
        /// find the displayed properties.
        /// </summary>
        public PropertyDescriptor[] GetDisplayedProperties(object dataSource, string dataMember, object filter) {
            var list = dataSource as IList;
            var source = dataSource as IListSource;
            if(list == null && source != null)
                list = source.GetList();
            var item = list != null && list.Count > 0 ? list[0] : list == null ? dataSource : null;
            return item == null ? new PropertyDescriptor[0] : TypeDescriptor.GetProperties(item).Cast<PropertyDescriptor>().ToArray();
        }
    }
}

namespace DevExpress.XtraReports.Serialization {
    public static class XRNameCreationService {
        // "SqlDataSource" gives "sqlDataSource": the type name with a lower-case first letter.
        public static string GetDefaultBaseName(Type type) {
            var name = type.Name;
            return name.Length == 0 ? name : char.ToLowerInvariant(name[0]) + name.Substring(1);
        }
    }
}

namespace DevExpress.Xpo.DB {
    public class DBTable {
        public DBTable(string name) { Name = name; }
        public string Name { get; private set; }
        public List<DBColumn> Columns { get; } = new List<DBColumn>();
    }
    public class DBColumn {
        public DBColumn(string name) { Name = name; }
        public string Name { get; private set; }
    }
    public class SelectStatementResultRow {
        public SelectStatementResultRow(object[] values) { Values = values; }
        public object[] Values { get; private set; }
    }
}

namespace DevExpress.DataAccess.Native.Data {
    public class DataView : IList {
        readonly List<DevExpress.Xpo.DB.SelectStatementResultRow> rows;
        public DataView(DevExpress.Xpo.DB.SelectStatementResultRow[] rows) { this.rows = rows.ToList(); }
        public List<PropertyDescriptor> ColumnDescriptors { get; } = new List<PropertyDescriptor>();
        public int Count { get { return rows.Count; } }
        public object this[int index] { get { return rows[index]; } set { rows[index] = (DevExpress.Xpo.DB.SelectStatementResultRow)value; } }
        public bool IsReadOnly { get { return true; } }
        public bool IsFixedSize { get { return true; } }
        public object SyncRoot { get { return this; } }
        public bool IsSynchronized { get { return false; } }
        public int Add(object value) { throw new NotSupportedException(); }
        public void Clear() { throw new NotSupportedException(); }
        public bool Contains(object value) { return rows.Contains(value as DevExpress.Xpo.DB.SelectStatementResultRow); }
        public int IndexOf(object value) { return rows.IndexOf(value as DevExpress.Xpo.DB.SelectStatementResultRow); }
        public void Insert(int index, object value) { throw new NotSupportedException(); }
        public void Remove(object value) { throw new NotSupportedException(); }
        public void RemoveAt(int index) { throw new NotSupportedException(); }
        public void CopyTo(Array array, int index) { ((ICollection)rows).CopyTo(array, index); }
        public IEnumerator GetEnumerator() { return rows.GetEnumerator(); }
    }
}


namespace DevExpress.XtraReports.UserDesigner {
    public class FilterComponentPropertiesEventArgs : EventArgs {
        public FilterComponentPropertiesEventArgs(IComponent component, IDictionary properties) {
            Component = component;
            Properties = properties;
        }
        public IComponent Component { get; private set; }
        public IDictionary Properties { get; private set; }
    }
}

namespace DevExpress.XtraReports.Parameters {
    public partial class Parameter : Component {
        public Parameter() { Visible = true; Type = typeof(string); }
        public string Name { get; set; }
        public string Description { get; set; }
        public Type Type { get; set; }
        public object Value { get; set; }
        public bool Visible { get; set; }
    }
    public class ParameterCollection : Collection<Parameter> { }
    public class ParameterInfo {
        public ParameterInfo(Parameter parameter) { Parameter = parameter; }
        public Parameter Parameter { get; private set; }
    }
    public class ParametersRequestEventArgs : EventArgs {
        public ParametersRequestEventArgs(ParameterInfo[] parametersInformation) { ParametersInformation = parametersInformation; }
        public ParameterInfo[] ParametersInformation { get; private set; }
    }
}

namespace DevExpress.XtraPrinting {
    public static partial class GraphicsUnitConverter {
        public static float Convert(float value, float fromDpi, float toDpi) { return value * toDpi / fromDpi; }
        public static int Convert(int value, float fromDpi, float toDpi) { return (int)Math.Round(value * toDpi / fromDpi); }
    }
    public static class GraphicsUnitExtensions {
        public static float ToDpi(this System.Drawing.GraphicsUnit unit) {
            switch(unit) {
                case System.Drawing.GraphicsUnit.Point: return 72f;
                case System.Drawing.GraphicsUnit.Inch: return 1f;
                case System.Drawing.GraphicsUnit.Document: return 300f;
                case System.Drawing.GraphicsUnit.Millimeter: return 25.4f;
                default: return 96f;
            }
        }
    }
    public class ExceptionEventArgs : EventArgs {
        public ExceptionEventArgs(Exception exception) { Exception = exception; }
        public Exception Exception { get; private set; }
        public bool Handled { get; set; }
    }
    public delegate void ExceptionEventHandler(object sender, ExceptionEventArgs args);
    public partial class PrintingSystemBase {
        public List<object> Pages { get; } = new List<object>();
        public event ExceptionEventHandler CreateDocumentException;
        internal void OnCreateDocumentException(ExceptionEventArgs e) { CreateDocumentException?.Invoke(this, e); }
    }
}
