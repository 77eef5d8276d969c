// Stand-in for DevExpress (reporting, printing and data access members), written from 002's calls: the
// layout, table, group and style members the designer's commands and items use, and the SQL, JSON and object
// source members its editors use.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI {
    using DevExpress.XtraReports.Native;
    public enum ProcessDuplicatesMode { Leave, Merge, Suppress, SuppressAndShrink }
    public enum SummaryRunning { None, Group, Page, Report }
    public partial class XRSummary {
        public SummaryRunning Running { get; set; }
    }
    public partial class XRControl {
        public bool HasChildren { get { return Controls.Count > 0; } }
        public float RightF { get { return LeftF + WidthF; } }
        public float BottomF { get { return TopF + HeightF; } }
        public PointFloat LocationFloat { get { return new PointFloat(LeftF, TopF); } set { LeftF = value.X; TopF = value.Y; } }
        public bool IsDisposed { get; private set; }
        protected override void Dispose(bool disposing) { IsDisposed = true; base.Dispose(disposing); }
        // The control whose coordinates the location is given in, and the one its right-bottom corner is.
        public XRControl LocationParent { get { return Parent ?? this; } }
        public XRControl RightBottomParent { get { return Parent ?? this; } }
        // A point moved to the nearest node of the root report's snap grid.
        public PointF SnapPointToGrid(PointF point) {
            var grid = RootReport != null ? RootReport.GridSizeF : SizeF.Empty;
            if(grid.Width <= 0 || grid.Height <= 0)
                return point;
            return new PointF((float)Math.Round(point.X / grid.Width) * grid.Width, (float)Math.Round(point.Y / grid.Height) * grid.Height);
        }
        // A right or bottom edge kept inside the parent, at least one grid step from the near edge.
        public float ValidateRight(float right, float gridStep) {
            var max = Parent != null ? Parent.WidthF : right;
            return Math.Max(LeftF + gridStep, Math.Min(right, max));
        }
        public float ValidateBottom(float bottom, float gridStep) {
            var max = Parent != null && !(Parent is Band) ? Parent.HeightF : bottom;
            return Math.Max(TopF + gridStep, Math.Min(bottom, max));
        }
        // Band coordinates: the offsets of the controls between this one and its band are added (or taken off).
        public RectangleF RectangleFToBand(RectangleF rect, bool includeSelf) {
            for(var c = includeSelf ? this : Parent; c != null && !(c is Band); c = c.Parent)
                rect.Offset(c.LeftF, c.TopF);
            return rect;
        }
        public RectangleF RectangleFFromBand(RectangleF rect) {
            for(var c = this; c != null && !(c is Band); c = c.Parent)
                rect.Offset(-c.LeftF, -c.TopF);
            return rect;
        }
        public XRControlStyle GetEffectiveStyle() {
            return new XRControlStyle {
                BackColor = GetEffectiveBackColor(), BorderColor = GetEffectiveBorderColor(), BorderDashStyle = GetEffectiveBorderDashStyle(),
                BorderWidth = GetEffectiveBorderWidth(), Borders = GetEffectiveBorders(), Font = GetEffectiveFont(), ForeColor = GetEffectiveForeColor(),
                Padding = GetEffectivePadding(), TextAlignment = GetEffectiveTextAlignment()
            };
        }
        public void ResetBackColor() { BackColor = Color.Empty; }
        public void ResetBorderColor() { BorderColor = Color.Empty; }
        public void ResetBorderDashStyle() { BorderDashStyle = default(BorderDashStyle); }
        public void ResetBorderWidth() { BorderWidth = 0; }
        public void ResetPadding() { Padding = default(PaddingInfo); }
        public event EventHandler Invalidated;
        public void DoInvalidate() { Invalidated?.Invoke(this, EventArgs.Empty); }
        public bool CanGrow { get; set; } = true;
        public bool CanShrink { get; set; }
        public ProcessDuplicatesMode ProcessDuplicatesMode { get; set; }
        // Copies the appearance: colors, borders, font, padding and alignment.
        public void AssignAppearance(XRControl source) {
            BackColor = source.BackColor; BorderColor = source.BorderColor; BorderDashStyle = source.BorderDashStyle; BorderWidth = source.BorderWidth;
            Borders = source.Borders; Font = source.Font; ForeColor = source.ForeColor; Padding = source.Padding; TextAlignment = source.TextAlignment;
        }
    }
    public abstract partial class XRCrossBandControl {
        public PointFloat StartPointFloat { get { return new PointFloat(StartPointF); } set { StartPointF = value.ToPointF(); } }
        public PointFloat EndPointFloat { get { return new PointFloat(EndPointF); } set { EndPointF = value.ToPointF(); } }
        public float Width { get { return WidthF; } set { WidthF = value; } }
    }
    public partial class XRLabel {
        XRSummary summary;
        public XRSummary Summary { get { return summary ?? (summary = new XRSummary()); } set { summary = value; } }
    }
    public partial class XRTable {
        public XRTableRow CreateRow() {
            var row = new XRTableRow();
            Controls.Add(row);
            return row;
        }
        // The cells of every row that start (Before) or end (After) where the base cell does.
        public List<XRTableCell> GetAlignedCells(XRTableCell baseCell, CellInsertPosition position) {
            var edge = position == CellInsertPosition.Before ? baseCell.LeftF : baseCell.RightF;
            return Rows.SelectMany(r => r.Cells).Where(c => Math.Abs((position == CellInsertPosition.Before ? c.LeftF : c.RightF) - edge) < 0.01f).ToList();
        }
    }
    public partial class XRTableRow {
        public int Index { get { return Table != null ? Table.Rows.IndexOf(this) : -1; } }
        public XRTableCell[] CloneCells() {
            return Cells.Select(c => { var n = new XRTableCell { WidthF = c.WidthF, HeightF = c.HeightF, Weight = c.Weight }; n.AssignAppearance(c); return n; }).ToArray();
        }
        public void SetCellRange(XRTableCell[] cells) {
            foreach(var c in Cells.ToArray())
                Controls.Remove(c);
            foreach(var c in cells)
                Controls.Add(c);
        }
    }
    public abstract partial class Band {
        GroupFieldCollection sortFields;
        public GroupFieldCollection SortFieldsInternal { get { return sortFields ?? (sortFields = new GroupFieldCollection(this)); } }
        // The bands under this one (a report's or detail report's), in the order they print.
        public IList<Band> OrderedBands { get { return Controls.OfType<Band>().OrderBy(b => b.GetWeightingFactor()).ToList(); } }
        public RectangleF GetClientRectangle() { return new RectangleF(0, 0, WidthF, HeightF); }
    }
    public partial class DetailBand {
        public GroupFieldCollection SortFields { get { return SortFieldsInternal; } }
    }
    public partial class GroupHeaderBand {
        GroupFieldCollection groupFields;
        public GroupFieldCollection GroupFields { get { return groupFields ?? (groupFields = new GroupFieldCollection(this)); } }
        public void SetLevelCore(int level) { Level = level; }
    }
    // A band's fields know their band.
    public partial class GroupFieldCollection {
        readonly Band owner;
        public GroupFieldCollection() { }
        public GroupFieldCollection(Band owner) { this.owner = owner; }
        protected override void InsertItem(int index, GroupField item) {
            base.InsertItem(index, item);
            if(owner != null) item.Band = owner;
        }
    }
    public partial class GroupField {
        public Band Band { get; set; }
        public int Index { get { return Band == null ? -1 : Band is GroupHeaderBand ? ((GroupHeaderBand)Band).GroupFields.IndexOf(this) : Band.SortFieldsInternal.IndexOf(this); } }
    }
    public partial class BandCollection {
        public void Clear() { foreach(var band in this.ToList()) owner.Controls.Remove(band); }
        // A report holds one band of each single kind; groups, detail reports and sub-bands may repeat.
        public bool CanAdd(BandKind kind) {
            return kind == BandKind.GroupHeader || kind == BandKind.GroupFooter || kind == BandKind.DetailReport || kind == BandKind.SubBand || this[kind] == null;
        }
    }
    public abstract partial class XtraReportBase {
        public XRGroupCollection Groups { get { return new XRGroupCollection(this); } }
        public IList<DetailReportBand> DetailReportBands { get { return Bands.OfType<DetailReportBand>().ToList(); } }
    }
    public partial class XtraReport {
        public SizeF GridSizeF { get; set; } = new SizeF(12.5f, 12.5f);
        public bool DrawGrid { get; set; } = true;
        public DesignerOptions DesignerOptions { get; } = new DesignerOptions();
        public Size PageSize {
            get {
                var size = PaperSizes.Get(PaperKind);
                return Landscape ? new Size(size.Height, size.Width) : size;
            }
        }
        // A copy through the layout: the same bands, controls, parameters and data source.
        public XtraReport CloneReport() {
            using(var stream = new System.IO.MemoryStream()) {
                SaveLayoutToXml(stream);
                stream.Position = 0;
                return FromStream(stream, true);
            }
        }
        public void CopyDataProperties(XtraReport source) {
            DataSource = source.DataSource;
            DataMember = source.DataMember;
            DataAdapter = source.DataAdapter;
            FilterString = source.FilterString;
        }
    }
    // Paper sizes in hundredths of an inch.
    static class PaperSizes {
        public static Size Get(System.Drawing.Printing.PaperKind kind) {
            switch(kind) {
                case System.Drawing.Printing.PaperKind.A4: return new Size(827, 1169);
                case System.Drawing.Printing.PaperKind.A3: return new Size(1169, 1654);
                case System.Drawing.Printing.PaperKind.A5: return new Size(583, 827);
                case System.Drawing.Printing.PaperKind.Legal: return new Size(850, 1400);
                case System.Drawing.Printing.PaperKind.Executive: return new Size(725, 1050);
                // Every paper kind other than the five named above gets Letter size here, and so
                // does Custom, unlike DevExpress, whose reports size each paper kind by its own
                // dimensions and take a custom page's size from the report's own width and height
                // settings.
                default: return new Size(850, 1100);
            }
        }
    }
    public partial class FormattingRule {
        public XRControl Owner { get; set; }
        public object GetEffectiveDataSource() { var r = Owner != null ? Owner.Report : null; return r != null ? r.DataSource : null; }
        public string GetEffectiveDataMember() { var r = Owner != null ? Owner.Report : null; return r != null ? r.DataMember : null; }
    }
    public partial class CalculatedField {
        public object GetEffectiveDataSource() { return DataSource; }
    }
    public partial class XRGroupSortingSummary {
        public Band Band { get; set; }
    }
    public partial class ExpressionBinding {
        public bool CorrespondsTo(string eventName, string propertyName) { return EventName == eventName && PropertyName == propertyName; }
    }
    public partial class ExpressionBindingCollection {
        public void AddExpression(string eventName, string propertyName, string expression) {
            RemoveExpression(eventName, propertyName);
            Add(new ExpressionBinding(eventName, propertyName, expression));
        }
        public void RemoveExpression(string eventName, string propertyName) {
            foreach(var b in this.Where(x => x.CorrespondsTo(eventName, propertyName)).ToList())
                Remove(b);
        }
    }
    public partial class StylePriority : ICloneable {
        public void Reset() { Assign(new StylePriority()); }
        public void Assign(StylePriority source) {
            UseBackColor = source.UseBackColor; UseBorderColor = source.UseBorderColor; UseBorderDashStyle = source.UseBorderDashStyle;
            UseBorderWidth = source.UseBorderWidth; UseBorders = source.UseBorders; UseFont = source.UseFont; UseForeColor = source.UseForeColor;
            UsePadding = source.UsePadding; UseTextAlignment = source.UseTextAlignment;
        }
        public object Clone() { var copy = new StylePriority(); copy.Assign(this); return copy; }
    }
    public partial class XRRichTextDocument {
        public T PerformFunction<T>(Func<DevExpress.XtraRichEdit.API.Native.CharacterProperties, T> function) { return function(CharacterProperties); }
    }
    /// <summary>A parameter of a subreport bound to a parameter of its parent report.</summary>
    public class ParameterBinding {
        public string ParameterName { get; set; }
        public DevExpress.XtraReports.Parameters.Parameter Parameter { get; set; }
    }
    public class ParameterBindingCollection : Collection<ParameterBinding> { }
    public partial class XRSubreport {
        public ParameterBindingCollection ParameterBindings { get; } = new ParameterBindingCollection();
    }
}

namespace DevExpress.XtraReports.Native {
    using DevExpress.XtraReports.UI;
    public static partial class TableHelper {
        public static XRTable GetTable(IComponent component) { return GetTable(component as XRControl); }
        public static XRTable GetTable(XRControl control) {
            for(var c = control; c != null; c = c.Parent)
                if(c is XRTable)
                    return (XRTable)c;
            return null;
        }
        // The selected cells, with every cell of a selected row or table.
        public static IEnumerable<XRTableCell> CollectTableCells(IEnumerable<XRControl> controls) {
            return controls.SelectMany(c => c is XRTableCell ? new[] { (XRTableCell)c } : c.AllControls<XRTableCell>()).Distinct().ToList();
        }
        public static bool IsElementsOfOneTable(IEnumerable<XRControl> controls) {
            return controls.Select(GetTable).Distinct().Count() == 1 && GetTable(controls.First()) != null;
        }
        // The height that lets every row keep its content when all rows are made equal: the tallest row.
        public static float GetBestEvenlyHeightForRows(IEnumerable<XRTableRow> rows) { return rows.Select(r => r.HeightF).DefaultIfEmpty(0).Max(); }
    }
}

namespace DevExpress.XtraReports.Native.Data {
    using DevExpress.Data.Browsing;
    public partial class XRDataContext {
        // The data member path of a property under a member ("Orders" + "Items" gives "Orders.Items").
        public static ObjectName CreateObjectName(object dataSource, string dataMember, string propertyName) {
            if(string.IsNullOrEmpty(propertyName))
                return null;
            var full = string.IsNullOrEmpty(dataMember) ? propertyName : dataMember + "." + propertyName;
            return new ObjectName(full, propertyName);
        }
    }
}

namespace DevExpress.XtraReports.Parameters {
    public partial class Parameter {
        public bool AllowNull { get; set; }
    }
}

namespace DevExpress.XtraReports.FavoriteProperties {
    public partial class DescriptionSet {
        readonly Dictionary<string, string[]> byName = new Dictionary<string, string[]>();
        public void SetProperties(string componentTypeName, IEnumerable<string> properties) { byName[componentTypeName] = properties.ToArray(); }
        public bool TryGetProperties(string componentTypeName, out string[] properties) { return byName.TryGetValue(componentTypeName, out properties); }
    }
}

namespace DevExpress.XtraReports.Wizards.ColorSchemes {
    public partial class ColorScheme {
        public Color BaseColor { get; private set; }
        public void SetBaseColor(Color color) { BaseColor = color; }
    }
}

namespace DevExpress.Utils {
    using System.ComponentModel.Design;
    /// <summary>A component that holds services added to it (and else asks its site).</summary>
    public abstract class ServiceContainerComponent : Component, IServiceContainer {
        readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        public void AddService(Type type, object service) { services[type] = service; }
        public void AddService(Type type, object service, bool promote) { AddService(type, service); }
        public void AddService(Type type, ServiceCreatorCallback callback) { AddService(type, callback(this, type)); }
        public void AddService(Type type, ServiceCreatorCallback callback, bool promote) { AddService(type, callback); }
        public void RemoveService(Type type) { services.Remove(type); }
        public void RemoveService(Type type, bool promote) { RemoveService(type); }
        public new object GetService(Type type) { object s; return services.TryGetValue(type, out s) ? s : base.GetService(type); }
        object IServiceProvider.GetService(Type type) { return GetService(type); }
        public T GetService<T>() where T : class { return GetService(typeof(T)) as T; }
    }
}

namespace DevExpress.XtraPrinting {
    public partial class PrintingSystemBase : DevExpress.Utils.ServiceContainerComponent { }
}

namespace DevExpress.XtraPrinting.Native {
    public static partial class RectHelper {
        // The rectangle moved inside the bounds to the given alignment, keeping its size.
        public static RectangleF AlignRectangleF(RectangleF rect, RectangleF bounds, DevExpress.XtraReports.UI.ContentAlignment alignment) {
            int a = (int)alignment;
            float x = (a & 0x111) != 0 ? bounds.Left : (a & 0x222) != 0 ? bounds.Left + (bounds.Width - rect.Width) / 2 : bounds.Right - rect.Width;
            float y = a < 16 ? bounds.Top : a < 256 ? bounds.Top + (bounds.Height - rect.Height) / 2 : bounds.Bottom - rect.Height;
            return new RectangleF(x, y, rect.Width, rect.Height);
        }
    }
}

namespace DevExpress.XtraPrinting.Shape.Native {
    public partial class RotatedShape {
        public int Angle { get; set; }
        public bool HasAngle { get { return true; } }
    }
}

namespace DevExpress.XtraPrinting.Drawing {
    public enum ImageViewMode { Clip, Stretch, Zoom }
    public partial class ImageSource {
        public static ImageSource FromFile(string fileName) { return new ImageSource(Image.FromFile(fileName)); }
        public static bool IsNullOrEmpty(ImageSource source) { return source == null || source.Image == null; }
        public Size GetImageSize(bool inPixels) { return Image == null ? Size.Empty : Image.Size; }
    }
    public partial class Watermark {
        public ImageViewMode ImageViewMode { get; set; }
        public bool ImageTiling { get; set; }
        public ImageSource ImageSource { get; set; }
        public string Text { get; set; }
        public void CopyFrom(Watermark source) {
            PageRange = source.PageRange; ImageViewMode = source.ImageViewMode; ImageTiling = source.ImageTiling; ImageSource = source.ImageSource; Text = source.Text;
        }
    }
}

namespace DevExpress.DataAccess.Sql {
    using DevExpress.Data;
    [Flags]
    public enum SqlDataProviders { None = 0, MSSqlServer = 1, ODBC = 2, All = MSSqlServer | ODBC }
    /// <summary>A parameter of a SQL query.</summary>
    public class QueryParameter : DevExpress.DataAccess.DataSourceParameterBase {
        public QueryParameter() { }
        public QueryParameter(string name, Type type, object value) : base(name, type, value) { }
        public QueryParameter(IParameter parameter) : base(parameter.Name, parameter.Type, parameter.Value) { }
        public static new QueryParameter FromIParameter(IParameter parameter) { return new QueryParameter(parameter); }
    }
    public abstract partial class SqlQuery {
        public SqlDataSource DataSource { get; internal set; }
        public List<QueryParameter> Parameters { get; } = new List<QueryParameter>();
        public SqlQuery Clone() {
            var copy = (SqlQuery)MemberwiseClone();
            return copy;
        }
    }
    public partial class SelectQuery {
        public string FilterString { get; set; }
        public string GroupFilterString { get; set; }
    }
    public partial class SqlQueryCollection {
        public SqlDataSource DataSource { get; internal set; }
        public SqlQuery this[string name] { get { return this.FirstOrDefault(q => q.Name == name); } }
        // The query's name, or its first table's name, numbered when taken ("Orders", "Orders_1", ...).
        public string GenerateUniqueName(SqlQuery query) {
            var select = query as SelectQuery;
            var baseName = !string.IsNullOrEmpty(query.Name) ? query.Name : select != null && select.Tables.Count > 0 ? select.Tables[0].Name : "Query";
            var name = baseName;
            for(int i = 1; this.Any(q => q != query && q.Name == name); i++)
                name = baseName + "_" + i;
            return name;
        }
        protected override void InsertItem(int index, SqlQuery item) { base.InsertItem(index, item); item.DataSource = DataSource; }
    }
    public partial class Table {
        public string Alias { get; set; }
        public string ActualName { get { return string.IsNullOrEmpty(Alias) ? Name : Alias; } }
    }
    public partial class SqlDataSource {
        readonly Dictionary<string, object> resultSchema = new Dictionary<string, object>();
        public void SetResultSchemaPart(string queryName, object schema) { resultSchema[queryName] = schema; }
        public void RemoveResultSchemaPart(string queryName) { resultSchema.Remove(queryName); }
        public void RenameResultSchemaPart(string oldName, string newName) {
            object schema;
            if(resultSchema.TryGetValue(oldName, out schema)) {
                resultSchema.Remove(oldName);
                resultSchema[newName] = schema;
            }
        }
        public event EventHandler<RelationsRenamedEventArgs> RelationsRenamed;
        public void UpdateRelations(string oldName, string newName) { RelationsRenamed?.Invoke(this, new RelationsRenamedEventArgs(oldName, newName)); }
    }
    public class RelationsRenamedEventArgs : EventArgs {
        public RelationsRenamedEventArgs(string oldName, string newName) { OldName = oldName; NewName = newName; }
        public string OldName { get; private set; }
        public string NewName { get; private set; }
    }
}

namespace DevExpress.DataAccess.Native.Sql {
    public partial class DBSchema {
        public DevExpress.Xpo.DB.DBTable[] Views { get; set; } = new DevExpress.Xpo.DB.DBTable[0];
    }
}

namespace DevExpress.DataAccess.UI.Wizard {
    public partial class SqlWizardSettings {
        public DevExpress.DataAccess.Sql.SqlDataProviders AvailableDataProviders { get; set; } = DevExpress.DataAccess.Sql.SqlDataProviders.All;
    }
}

namespace DevExpress.DataAccess.Json {
    public partial class JsonDataSource {
        public JsonSchemaNode Schema { get; set; }
    }
}

namespace DevExpress.DataAccess.ObjectBinding {
    public partial class ObjectDataSource {
        int updateLevel;
        public void BeginUpdate() { updateLevel++; }
        public void EndUpdate() { if(updateLevel > 0) updateLevel--; }
        public bool IsUpdateLocked { get { return updateLevel > 0; } }
        // The schema of the data the source gives: the object's public properties.
        public object Result { get { return DataSource; } }
    }
}

namespace DevExpress.DataAccess.EntityFramework {
    public class EFStoredProcedureInfoCollection : List<EFStoredProcedureInfo> {
        public EFStoredProcedureInfoCollection(EFDataSource dataSource) { DataSource = dataSource; }
        public EFDataSource DataSource { get; private set; }
    }
    public partial class EFStoredProcedureInfo {
        public EFStoredProcedureInfoCollection ParentCollection { get; set; }
    }
}

namespace DevExpress.Entity.ProjectModel {
    /// <summary>An assembly of the solution, by name.</summary>
    public partial interface IDXAssemblyInfo {
        string Name { get; }
    }
    public partial interface ISolutionTypesProvider {
        IDXAssemblyInfo GetAssembly(string assemblyName);
    }
}

namespace DevExpress.Data.Controls.ExpressionEditor {
    public partial class ItemInfoBase {
        public string Category { get; set; }
    }
}

namespace DevExpress.Office.Model {
    /// <summary>A theme's accent palette, as ARGB values.</summary>
    public class ThemeColorPaletteBase {
        public ThemeColorPaletteBase(params uint[] colors) { Colors = colors.Select(c => Color.FromArgb(unchecked((int)c))).ToArray(); }
        public Color[] Colors { get; private set; }
    }
    /// <summary>A theme's heading (major) and body (minor) fonts.</summary>
    public class FontScheme {
        public FontScheme(string majorFont, string minorFont) { MajorFont = majorFont; MinorFont = minorFont; }
        public string MajorFont { get; private set; }
        public string MinorFont { get; private set; }
    }
}

namespace DevExpress.XtraReports.Native {
    using DevExpress.XtraReports.UI;
    public partial class XRGroup {
        public GroupFieldCollection GroupFields { get { return Header != null ? Header.GroupFields : new GroupFieldCollection(); } }
    }
    public partial class XRGroupCollection {
        // Untie drops the groups' links to their bands (while bands are reordered); tie links them again by level.
        public void UntieElementsOfGroups() { foreach(var g in this) { g.Header = null; g.Footer = null; } }
        public void TieElementsOfGroups() {
            var report = Report;
            if(report == null)
                return;
            foreach(var header in report.Bands.OfType<GroupHeaderBand>())
                if(header.Level >= 0 && header.Level < Count) this[header.Level].Header = header;
            foreach(var footer in report.Bands.OfType<GroupFooterBand>())
                if(footer.Level >= 0 && footer.Level < Count) this[footer.Level].Footer = footer;
        }
    }
}

namespace DevExpress.XtraReports.Parameters {
    public partial class LookUpSettings {
        public object DataSource { get { return ((DevExpress.Data.IDataContainerBase)this).DataSource; } }
    }
}

namespace DevExpress.Utils {
    public static class MayBeExtensions {
        // The function's result for an object, or the fallback's for null.
        public static TResult MayBe<T, TResult>(this T obj, Func<T, TResult> function, Func<TResult> fallback) where T : class {
            return obj != null ? function(obj) : fallback();
        }
    }
}

namespace DevExpress.XtraReports.Parameters {
    public static class ParameterHelper {
        public static Parameter GetByName(IEnumerable<Parameter> parameters, string name) { return parameters.FirstOrDefault(p => p.Name == name); }
        // A new value of the type: empty text, today for dates, else the type's default.
        public static object GetDefaultValue(Type type) {
            if(type == typeof(string)) return string.Empty;
            if(type == typeof(DateTime)) return DateTime.Today;
            return type != null && type.IsValueType ? Activator.CreateInstance(type) : null;
        }
    }
}

namespace DevExpress.XtraReports.UI {
    public static class BandFactory {
        static readonly Dictionary<BandKind, Type> types = new Dictionary<BandKind, Type> {
            { BandKind.TopMargin, typeof(TopMarginBand) }, { BandKind.BottomMargin, typeof(BottomMarginBand) }, { BandKind.ReportHeader, typeof(ReportHeaderBand) },
            { BandKind.ReportFooter, typeof(ReportFooterBand) }, { BandKind.PageHeader, typeof(PageHeaderBand) }, { BandKind.PageFooter, typeof(PageFooterBand) },
            { BandKind.GroupHeader, typeof(GroupHeaderBand) }, { BandKind.GroupFooter, typeof(GroupFooterBand) }, { BandKind.Detail, typeof(DetailBand) },
            { BandKind.DetailReport, typeof(DetailReportBand) }, { BandKind.SubBand, typeof(SubBand) }, { BandKind.VerticalHeader, typeof(VerticalHeaderBand) },
            { BandKind.VerticalDetail, typeof(VerticalDetailBand) }, { BandKind.VerticalTotal, typeof(VerticalTotalBand) }
        };
        public static Type GetBandType(BandKind kind) { Type type; return types.TryGetValue(kind, out type) ? type : null; }
    }
    /// <summary>Builds a report from a grid view: its data source and member.</summary>
    public static class ReportGenerationExtensions<TCol, TRow> {
        public static void Generate(XtraReport report, DevExpress.XtraExport.Helpers.IGridViewFactory<TCol, TRow> factory, object options, bool useExpressionBindings) {
            report.DataSource = factory.GetDataSource();
            report.DataMember = factory.GetDataMember();
            if(report.Bands[BandKind.Detail] == null)
                report.Bands.Add(new DetailBand { HeightF = 25 });
        }
    }
}

namespace DevExpress.XtraPrinting.Native {
    /// <summary>Float comparisons with a tolerance.</summary>
    public class FloatsComparer {
        public static readonly FloatsComparer Default = new FloatsComparer(0.001);
        readonly double epsilon;
        public FloatsComparer(double epsilon) { this.epsilon = epsilon; }
        public bool FirstEqualsSecond(double first, double second) { return Math.Abs(first - second) < epsilon; }
        public bool FirstGreaterSecond(double first, double second) { return first - second >= epsilon; }
        public bool FirstGreaterSecondLessThird(double first, double second, double third) { return FirstGreaterSecond(first, second) && FirstGreaterSecond(third, first); }
    }
    public static class ServiceProviderExtensions {
        public static T GetService<T>(this IServiceProvider provider) where T : class { return provider == null ? null : provider.GetService(typeof(T)) as T; }
        public static void ReplaceService<T>(this System.ComponentModel.Design.IServiceContainer container, T service) where T : class {
            container.RemoveService(typeof(T));
            container.AddService(typeof(T), service);
        }
    }
}

namespace DevExpress.Utils {
    public static class HashCodeHelper {
        public static int CalcHashCode(params object[] values) {
            unchecked {
                int hash = 17;
                foreach(var v in values)
                    hash = hash * 31 + (v == null ? 0 : v.GetHashCode());
                return hash;
            }
        }
    }
}

namespace DevExpress.Data.Browsing {
    public static class ListTypeHelper {
        // A list type: an array or an IList/IListSource, or a generic enumerable other than a string.
        public static bool IsListType(Type type) {
            return type != null && type != typeof(string) && (type.IsArray || typeof(System.Collections.IList).IsAssignableFrom(type)
                || typeof(IListSource).IsAssignableFrom(type) || type.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>)));
        }
    }
}

namespace DevExpress.DataAccess.Native {
    public static class FileNameFilterStrings {
        public const string ExcelCsv = "Excel and CSV files (*.xlsx;*.xls;*.csv)|*.xlsx;*.xls;*.csv|All files (*.*)|*.*";
    }
}

namespace DevExpress.DataAccess.Native.Sql {
    /// <summary>Asks for the parameters of a connection that can't be opened with the saved ones.</summary>
    public interface IDataConnectionParametersService {
        DevExpress.DataAccess.ConnectionParameters.DataConnectionParametersBase RequestConnectionParameters(string connectionName, DevExpress.DataAccess.ConnectionParameters.DataConnectionParametersBase parameters);
    }
}

namespace DevExpress.DataAccess.Native.Sql.MasterDetail {
    /// <summary>The data source whose master-detail relations are edited.</summary>
    public class MasterDetailRunnerContext {
        public MasterDetailRunnerContext(DevExpress.DataAccess.Sql.SqlDataSource dataSource) { DataSource = dataSource; }
        public DevExpress.DataAccess.Sql.SqlDataSource DataSource { get; private set; }
    }
}

namespace DevExpress.XtraReports.Expressions.Native {
    using DevExpress.XtraReports.UI;
    /// <summary>A report as the data container of its expressions: its data source and member.</summary>
    public class ReportExpressionDataContainer : DevExpress.Data.IDataContainerBase2 {
        readonly XtraReportBase report;
        public ReportExpressionDataContainer(XtraReportBase report) { this.report = report; }
        public object DataSource { get { return report != null ? report.DataSource : null; } set { report.DataSource = value; } }
        public string DataMember { get { return report != null ? report.DataMember : null; } set { report.DataMember = value; } }
        public object GetEffectiveDataSource() { return DataSource; }
        public string GetEffectiveDataMember() { return DataMember; }
    }
}

namespace DevExpress.XtraReports.Native.ExpressionEditor {
    using DevExpress.Data.Controls.ExpressionEditor;
    public static class ExpressionEditorContextFactoryCore {
        public static ExpressionEditorContext CreateDefault(object component, DevExpress.Data.IDataContainerBase2 dataContainer, object settings, object colorProvider, object parameters) {
            return new ExpressionEditorContext {
                Component = component,
                DataSource = dataContainer != null ? dataContainer.GetEffectiveDataSource() : null,
                DataMember = dataContainer != null ? dataContainer.GetEffectiveDataMember() : null,
                Parameters = parameters as IEnumerable<DevExpress.Data.IParameter>
            };
        }
    }
}

namespace DevExpress.DataAccess.Native.ObjectBinding {
    using System.Reflection;
    using DevExpress.DataAccess.ObjectBinding;
    public class DataMemberResolveException : Exception { public DataMemberResolveException(string message) : base(message) { } }
    public class ConstructorResolutionException : Exception { public ConstructorResolutionException(string message) : base(message) { } }
    public class CannotGetTypesException : Exception { public CannotGetTypesException(Exception inner) : base(inner.Message, inner) { } }
    /// <summary>Finds an object source's type, member and constructor by reflection.</summary>
    public static class ObjectDataSourceFillHelper {
        // The item type of a list type (T of IEnumerable<T>, or the array's element type).
        public static Type GetItemType(Type listType) {
            if(listType.IsArray) return listType.GetElementType();
            var e = listType.GetInterfaces().Concat(new[] { listType }).FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return e != null ? e.GetGenericArguments()[0] : typeof(object);
        }
        // The object the schema is read from: the instance, or the type itself for a type.
        public static object CreateInstanceForSchema(object dataSource) { return dataSource; }
        public static object[] EvaluateParametersForSchema(IEnumerable<Parameter> parameters) { return parameters == null ? new object[0] : parameters.Select(p => p.Value).ToArray(); }
        public static MemberViewInfo FindMember(object dataSource, string dataMember, object[] parameters) {
            var type = dataSource as Type ?? dataSource.GetType();
            var member = type.GetMember(dataMember, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).FirstOrDefault(m => m is PropertyInfo || m is MethodInfo && ((MethodInfo)m).GetParameters().Length == parameters.Length);
            if(member == null)
                throw new DataMemberResolveException(string.Format("The type {0} has no member {1}.", type.Name, dataMember));
            var method = member as MethodInfo;
            var property = member as PropertyInfo;
            return new MemberViewInfo { Name = member.Name, IsProperty = property != null, IsStatic = method != null ? method.IsStatic : property.GetGetMethod().IsStatic };
        }
        public static ConstructorInfo FindConstructor(Type type, object[] parameters) {
            var ctor = type.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == parameters.Length);
            if(ctor == null)
                throw new ConstructorResolutionException(string.Format("The type {0} has no constructor with {1} parameters.", type.Name, parameters.Length));
            return ctor;
        }
    }
}

namespace DevExpress.DataAccess.Localization {
    public enum DataAccessStringId { WizardWaitFormDescriptionFindingCtor }
    /// <summary>The data access strings; a string with no translation reads as the words of its id.</summary>
    public class DataAccessLocalizer : DevExpress.Utils.Localization.XtraLocalizer<DataAccessStringId> {
        public static DataAccessLocalizer Active { get; set; }
        public static string GetString(DataAccessStringId id) { return (Active ?? (Active = new DataAccessLocalizer())).GetLocalizedString(id); }
    }
}

namespace DevExpress.Entity.ProjectModel {
    public partial interface IDXAssemblyInfo {
        DevExpress.DataAccess.Native.ObjectBinding.TypeViewInfo GetTypeInfo(string typeName);
    }
}

namespace DevExpress.DataAccess.Wizard.Model {
    /// <summary>What the SQL source wizard edits: the connection, the query and its result schema.</summary>
    public interface ISqlDataSourceModel {
        string ConnectionName { get; set; }
        IDataConnection DataConnection { get; set; }
        object DataSchema { get; set; }
        DevExpress.DataAccess.Sql.SqlQuery Query { get; set; }
    }
    public partial interface IDataSourceModel : ISqlDataSourceModel {
        DataSourceType DataSourceType { get; set; }
    }
    public partial class DataSourceModel {
        public string ConnectionName { get; set; }
        public DevExpress.Entity.ProjectModel.IDXAssemblyInfo Assembly { get; set; }
        public object DataSchema { get; set; }
        public DataSourceType DataSourceType { get; set; }
        public DevExpress.DataAccess.Sql.SqlQuery Query { get; set; }
    }
}

namespace DevExpress.XtraReports.UI {
    public enum FieldType { None, String, DateTime, TimeSpan, Byte, Int16, Int32, Float, Double, Decimal, Boolean, Guid }
    public partial class CalculatedField : DevExpress.Data.ICalculatedField { }
    /// <summary>A band whose rows can be sorted by its own fields.</summary>
    public interface IDetailBand {
        GroupFieldCollection SortFields { get; }
    }
    public partial class DetailBand : IDetailBand { }
    /// <summary>A band whose level can be moved among the bands of its kind.</summary>
    public interface IMoveableBand {
        bool CanBeMoved(BandReorderDirection direction);
    }
    public abstract partial class GroupBand : IMoveableBand {
        // A header moves up to a higher level, a footer to a lower one; the level stays among its siblings.
        public bool CanBeMoved(BandReorderDirection direction) {
            int count = Parent == null ? 1 : Parent.Controls.Count(c => c.GetType() == GetType());
            bool toHigher = (direction == BandReorderDirection.Up) == (this is GroupHeaderBand);
            return toHigher ? Level < count - 1 : Level > 0;
        }
    }
    public partial class DetailReportBand : IMoveableBand {
        public bool CanBeMoved(BandReorderDirection direction) {
            int count = Parent == null ? 1 : Parent.Controls.OfType<DetailReportBand>().Count();
            return direction == BandReorderDirection.Up ? Level > 0 : Level < count - 1;
        }
    }
}

namespace DevExpress.XtraReports.Parameters {
    /// <summary>A value taken from a parameter's member.</summary>
    public class ValueBinding {
        public ValueBinding(Parameter dataSource, string dataMember) { DataSource = dataSource; DataMember = dataMember; }
        public object DataSource { get; private set; }
        public string DataMember { get; private set; }
    }
}

namespace DevExpress.Data.Browsing.Design {
    /// <summary>A data member chosen in the designer: its source and path.</summary>
    public class DesignBinding {
        public DesignBinding() { }
        public DesignBinding(object dataSource, string dataMember) { DataSource = dataSource; DataMember = dataMember; }
        public object DataSource { get; private set; }
        public string DataMember { get; private set; }
        public bool IsNull { get { return DataSource == null; } }
    }
}

namespace DevExpress.XtraReports.Design {
    using System.ComponentModel.Design;
    /// <summary>The data sources among a designer host's components.</summary>
    public class DataSourceDesignCollector {
        readonly IDesignerHost host;
        public DataSourceDesignCollector(IDesignerHost host) { this.host = host; }
        public IEnumerable<object> Collect() {
            return host.Container.Components.Cast<object>()
                .Where(c => c is System.Collections.IList || c is IListSource || c is DevExpress.DataAccess.IDataComponent || c is DevExpress.DataAccess.ObjectBinding.ObjectDataSource)
                .ToList();
        }
    }
}

namespace DevExpress.XtraReports.Security {
    /// <summary>Finds executable content (scripts) in a saved report layout.</summary>
    public class CodeExecutionDetector {
        public CodeExecutionSource GetExecutionSource(System.IO.Stream stream, string reportSource) {
            long position = stream.Position;
            try {
                var text = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8, true, 4096, true).ReadToEnd();
                return text.IndexOf("ScriptsSource", StringComparison.Ordinal) >= 0 || text.IndexOf("<Scripts", StringComparison.Ordinal) >= 0
                    ? CodeExecutionSource.Scripts : CodeExecutionSource.None;
            } finally {
                stream.Position = position;
            }
        }
    }
}

namespace DevExpress.XtraReports.Native {
    using System.Text.RegularExpressions;
    /// <summary>Tells whether a formatting rule's condition gives a Boolean value.</summary>
    public class ConditionBooleanTypeValidator {
        static readonly Regex booleanOperator = new Regex(@"(=|<>|!=|<|>|\b(and|or|not|in|between|is|like|contains|startswith|endswith|true|false|isnull|isnullorempty)\b)", RegexOptions.IgnoreCase);
        readonly IEnumerable<DevExpress.Data.IParameter> parameters;
        public ConditionBooleanTypeValidator(object dataSource, string dataMember, IEnumerable<DevExpress.Data.ICalculatedField> calculatedFields, IEnumerable<DevExpress.Data.IParameter> parameters) {
            // The data source, data member and calculated fields are ignored in this stub. A
            // condition that is only a Boolean field, such as [Active], is therefore rejected
            // unless it also matches an operator word. The DevExpress validator instead works out
            // the condition's result type against the report's fields.
            this.parameters = parameters ?? Enumerable.Empty<DevExpress.Data.IParameter>();
        }
        // A comparison, a logical operator or function, a Boolean literal, or a Boolean parameter alone.
        public bool ValidateCondition(string condition) {
            if(string.IsNullOrWhiteSpace(condition))
                return true;
            var text = condition.Trim();
            if(booleanOperator.IsMatch(text))
                return true;
            var name = text.StartsWith("?") ? text.Substring(1) : text.StartsWith("[?") && text.EndsWith("]") ? text.Substring(2, text.Length - 3) : null;
            return name != null && parameters.Any(p => p.Name == name && p.Type == typeof(bool));
        }
    }
}

namespace DevExpress.XtraReports.FavoriteProperties {
    /// <summary>The favorite property names the report's designer offers, and their reset.</summary>
    public interface IFavoritePropertyService {
        string[] GetProperties(object component);
        void Reset();
    }
}

namespace DevExpress.XtraReports.Extensions {
    using DevExpress.XtraReports.FavoriteProperties;
    /// <summary>Keeps the favorite property sets the user saved (for this run of the program).</summary>
    public class FavoritePropertyExtension {
        public static FavoritePropertyExtension Instance { get; } = new FavoritePropertyExtension();
        DescriptionSet saved;
        public bool TryLoadProperties(out DescriptionSet set) { set = saved; return set != null; }
        public void SaveProperties(DescriptionSet set) { saved = set; }
        // The type whose favorite set a component uses: its own.
        public Type FindComponentType(Type type) { return type; }
    }
}

namespace DevExpress.Utils.Design {
    public static class CollectionTypeConverter {
        public const string DisplayName = "(Collection)";
    }
}

namespace DevExpress.Data {
    /// <summary>The data controller behind a grid: how it treats the focused row when data changes.</summary>
    public class BaseGridController {
        public bool KeepFocusedRowOnUpdate { get; set; } = true;
    }
}

namespace DevExpress.XtraReports.UI {
    public partial class XRControl {
        public partial class XRControlStyles {
            public XRControl Owner { get; internal set; }
        }
    }
    public partial class GroupHeaderBand {
        // Outer groups (higher levels) print before inner ones.
        public static int GetWeightingFactor(int level) { return (int)BandKind.GroupHeader * 100 - level; }
    }
    public partial class GroupFooterBand {
        public static int GetWeightingFactor(int level) { return (int)BandKind.GroupFooter * 100 + level; }
    }
    public partial class CalculatedField : DevExpress.XtraReports.Native.IDataContainer {
        object DevExpress.XtraReports.Native.IDataContainer.DataAdapter { get; set; }
        public object GetSerializableDataSource() { return DataSource; }
        public string GetEffectiveDataMember() { return DataMember; }
    }
    public partial class FormattingRule : DevExpress.Data.IDataContainerBase2 {
        public object DataSource { get; set; }
        public string DataMember { get; set; }
    }
}

namespace DevExpress.DataAccess.ObjectBinding {
    public partial class ObjectDataSource : Component { }
}

namespace DevExpress.DataAccess.Sql {
    public partial class SqlDataSource {

    }
}

namespace DevExpress.XtraReports.UI {
    /// <summary>A copy of some of a control's children; removing one here removes it from the control too.</summary>
    public class XRControlListView : XRControlCollectionBase {
        readonly XRControlCollection owner;
        public XRControlListView(XRControlCollection owner, IEnumerable<XRControl> items) : base(items.ToList()) { this.owner = owner; }
        protected override void RemoveItem(int index) {
            owner.Remove(this[index]);
            base.RemoveItem(index);
        }
    }
    public partial class BandCollection {
        public static implicit operator XRControlCollectionBase(BandCollection bands) { return new XRControlListView(bands.owner.Controls, bands); }
    }
}

namespace DevExpress.XtraReports.UI {
    /// <summary>A band that can hide its content until a control is clicked in the preview.</summary>
    public interface IDrillDownNode {
        XRControl DrillDownControl { get; set; }
    }
    public partial class DetailBand : IDrillDownNode { }
    public abstract partial class XtraReportBase {
        // The data source the report's controls read: its own, else its parent report's.
        public object GetEffectiveDataSource() {
            for(XRControl c = this; c != null; c = c.Parent) {
                var r = c as XtraReportBase;
                if(r != null && r.DataSource != null)
                    return r.DataSource;
            }
            return null;
        }
    }
    public partial class XRChart : DevExpress.Data.IDataContainerBase2 {
        public object GetEffectiveDataSource() { return DataSource ?? (Report != null ? Report.GetEffectiveDataSource() : null); }
        public string GetEffectiveDataMember() { return DataSource != null ? DataMember : (Report != null ? Report.DataMember : null); }
    }
    public static class BestSizeEstimator {
        // The bounds that fill the control's container (its parent's client area).
        public static RectangleF GetBoundsToFitContainer(XRControl control) {
            var parent = control.Parent;
            return parent == null ? control.BoundsF : new RectangleF(0, 0, parent.WidthF, parent.HeightF);
        }
    }
    public static class XRControlExtensions {
        public static bool IsBound(XRControl control) { return control.DataBindings.Count > 0 || control.ExpressionBindings.Count > 0; }
    }
}

namespace DevExpress.XtraReports {
    /// <summary>Names the property a control's data is bound to by default.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class DefaultBindablePropertyAttribute : Attribute {
        public DefaultBindablePropertyAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }
}

namespace DevExpress.XtraReports.Native {
    using System.Text.RegularExpressions;
    using DevExpress.XtraReports.UI;
    public static class DefaultSizes {
        public static readonly SizeF CharacterComb = new SizeF(150f, 25f);
    }
    public static partial class NativeMethods {
        public static bool IsAssignableTypes(Type[] baseTypes, Type type) { return baseTypes.Any(t => t.IsAssignableFrom(type)); }
        // "Order_Details.UnitPrice" is shown as "Order Details Unit Price".
        public static string MakeFieldDisplayName(string name) {
            if(string.IsNullOrEmpty(name)) return name;
            var last = name.Substring(name.LastIndexOf('.') + 1).Replace('_', ' ');
            return Regex.Replace(last, "(?<=[a-z])(?=[A-Z])", " ");
        }
    }
    /// <summary>Converts the field names in an expression between their real paths and the names shown to the user.</summary>
    public static class CriteriaFieldNameConverter {
        static readonly Regex field = new Regex(@"\[([^\[\]]+)\]");
        static IEnumerable<PropertyDescriptor> Fields(XtraReport report) {
            var source = report != null ? report.DataSource : null;
            var list = source as System.Collections.IList ?? (source is IListSource ? ((IListSource)source).GetList() : null);
            var item = list != null ? (list.Count > 0 ? list[0] : null) : source;
            return item == null ? Enumerable.Empty<PropertyDescriptor>() : TypeDescriptor.GetProperties(item).Cast<PropertyDescriptor>();
        }
        static string Convert(XtraReport report, string expression, Func<PropertyDescriptor, string> from, Func<PropertyDescriptor, string> to) {
            if(string.IsNullOrEmpty(expression)) return expression;
            var fields = Fields(report).ToList();
            return field.Replace(expression, m => {
                var p = fields.FirstOrDefault(x => from(x) == m.Groups[1].Value);
                return p == null ? m.Value : "[" + to(p) + "]";
            });
        }
        public static string ToDisplayNames(XtraReport report, string expression, bool useDisplayNames) {
            return useDisplayNames ? Convert(report, expression, p => p.Name, p => p.DisplayName) : expression;
        }
        public static string ToRealNames(XtraReport report, string expression, bool useDisplayNames) {
            return useDisplayNames ? Convert(report, expression, p => p.DisplayName, p => p.Name) : expression;
        }
    }
}

namespace DevExpress.Data.Filtering {
    /// <summary>A filter or expression text that parsed: brackets, parentheses and quotes balanced.</summary>
    public class CriteriaOperator {
        CriteriaOperator(string text) { Text = text; }
        public string Text { get; private set; }
        /// <summary>
        /// The text is handed back exactly as given. DevExpress builds an operator tree instead,
        /// and its ToString writes that tree out in normalized criteria syntax.
        /// </summary>
        public override string ToString() { return Text; }
        /// <summary>
        /// This stub only checks that quotes, brackets and parentheses balance, so any balanced
        /// text passes. For example, "a b c" gives an object and "[x" gives null. DevExpress parses
        /// the whole criteria language and gives null for text that breaks its grammar.
        /// </summary>
        public static CriteriaOperator TryParse(string text) {
            if(string.IsNullOrWhiteSpace(text)) return null;
            var open = new Stack<char>();
            char quote = '\0';
            foreach(var c in text) {
                if(quote != '\0') { if(c == quote) quote = '\0'; continue; }
                if(c == '\'' || c == '"') quote = c;
                else if(c == '(' || c == '[') open.Push(c);
                else if((c == ')' || c == ']') && (open.Count == 0 || open.Pop() != (c == ')' ? '(' : '['))) return null;
            }
            return quote == '\0' && open.Count == 0 ? new CriteriaOperator(text) : null;
        }
        public static CriteriaOperator Parse(string text) {
            var result = TryParse(text);
            if(result == null && !string.IsNullOrWhiteSpace(text))
                throw new FormatException("The expression can't be parsed: " + text);
            return result;
        }
    }
}

namespace DevExpress.XtraPrinting {
    /// <summary>Drawing resources for painting on a Graphics.</summary>
    public class GraphicsCache : IDisposable {
        public GraphicsCache(Graphics graphics) { Graphics = graphics; }
        public Graphics Graphics { get; private set; }
        /// <summary>
        /// Disposing releases nothing in this stub, and it never disposes the Graphics passed in.
        /// The DevExpress graphics cache frees the pens, brushes and other drawing resources it has
        /// cached.
        /// </summary>
        public void Dispose() { }
    }
}

namespace DevExpress.XtraReports.Design.View {
    using DevExpress.XtraReports.UI;
    /// <summary>Paints a band's view in the designer: a stand-in that draws the band's bounds (the report renderer is not rebuilt).</summary>
    public class BandViewPainter {
        public BandViewPainter(object owner, PrintingSystemBase printingSystem, Action<XRControl, bool> hasWarning) { PrintingSystem = printingSystem; }
        public PrintingSystemBase PrintingSystem { get; private set; }
        /// <summary>
        /// Nothing is painted here, not even the band's bounds, and the owner and warning callback
        /// passed to the constructor are dropped. The DevExpress painter draws the band's view into
        /// the cache's Graphics.
        /// </summary>
        public void Draw(IBandViewInfoEx viewInfo, GraphicsCache cache) { }
    }
}

namespace DevExpress.Data.Controls.ExpressionEditor {
    public enum ExpressionElementKind { Text, FieldName, Function, Operator, Constant, Parameter, Comment }
    public interface IExpressionEditorColorProvider {
        Color GetColorForElement(ExpressionElementKind kind);
    }
    public class ColumnInfo : ItemInfoBase {
        public Type Type { get; set; }
    }
    public static class ItemDescriptionHelper {
        // "<b>Name</b><br/>Description", the name in the given color.
        public static string FormatItemHtmlDescription(ItemInfoBase item, Color nameColor) {
            var color = nameColor.IsEmpty ? "#000000" : string.Format("#{0:X2}{1:X2}{2:X2}", nameColor.R, nameColor.G, nameColor.B);
            return string.Format("<color={0}><b>{1}</b></color><br/>{2}", color, System.Net.WebUtility.HtmlEncode(item.Name ?? string.Empty), System.Net.WebUtility.HtmlEncode(item.Description ?? string.Empty));
        }
    }
}

namespace DevExpress.DataAccess.Wizard.Presenters {
    using DevExpress.DataAccess.Wizard.Model;
    public class ChooseJsonSourcePage<TModel> where TModel : IDataSourceModel { }
}

namespace DevExpress.Utils {
    /// <summary>Runs an action in one undoable transaction.</summary>
    public interface ITransactionBase {
        void Execute(Action<ITransaction> action, bool createTransaction);
    }
}

namespace DevExpress.XtraReports.Native {
    using System.Text.RegularExpressions;
    using DevExpress.XtraReports.UI;
    public static class BindingHelper {
        // A component a report can take data from: a list, a list source or a data component.
        public static bool IsListSource(object component) {
            return component is System.Collections.IList || component is IListSource || component is DevExpress.DataAccess.IDataComponent
                || component is DevExpress.DataAccess.ObjectBinding.ObjectDataSource;
        }
        public static bool IsList(PropertyDescriptor property) { return DevExpress.Data.Browsing.ListTypeHelper.IsListType(property.PropertyType); }
        // The non-empty parts joined ("Orders", "", "Id" gives "Orders.Id").
        public static string JoinStrings(string separator, params string[] parts) { return string.Join(separator, parts.Where(p => !string.IsNullOrEmpty(p))); }
    }
    public static class DataSourceHelper {
        // The data set a source stands for: the set itself, or the set of a table or view.
        public static System.Data.DataSet ConvertToDataSet(object dataSource) {
            if(dataSource is System.Data.DataSet) return (System.Data.DataSet)dataSource;
            if(dataSource is System.Data.DataTable) return ((System.Data.DataTable)dataSource).DataSet;
            if(dataSource is System.Data.DataView) return ((System.Data.DataView)dataSource).Table != null ? ((System.Data.DataView)dataSource).Table.DataSet : null;
            return null;
        }
    }
    /// <summary>The objects of a report that take data: the report, its controls and its calculated fields.</summary>
    public class DataContainerEnumerator {
        public IEnumerable<DevExpress.Data.IDataContainerBase> EnumerateDataContainers(XtraReport report) {
            if(report == null) yield break;
            yield return report;
            foreach(var c in report.AllControls<XRControl>().OfType<DevExpress.Data.IDataContainerBase>())
                yield return c;
            foreach(var f in report.CalculatedFields)
                yield return f;
        }
    }
    /// <summary>Finds the parameter bindings of a subreport that no parameter needs, and the parameters with no binding.</summary>
    public class ParameterBindingHelper {
        readonly IEnumerable<DevExpress.XtraReports.Parameters.Parameter> parameters;
        readonly ParameterBindingCollection bindings;
        public ParameterBindingHelper(IEnumerable<DevExpress.XtraReports.Parameters.Parameter> parameters, ParameterBindingCollection bindings) {
            this.parameters = parameters;
            this.bindings = bindings;
        }
        public ParameterBinding[] GetOddBindings() { return bindings.Where(b => !parameters.Any(p => p.Name == b.ParameterName)).ToArray(); }
        public ParameterBinding[] GetMissedBindings() {
            return parameters.Where(p => !bindings.Any(b => b.ParameterName == p.Name)).Select(p => new ParameterBinding { ParameterName = p.Name }).ToArray();
        }
    }
    /// <summary>Marks a report's scripts as handlers of its copy too.</summary>
    public class EventCombinator {
        public void MergeEvents(XtraReport source, XtraReport target) {
            target.ScriptLanguage = source.ScriptLanguage;
            target.ScriptsSource = source.ScriptsSource;
        }
    }
    /// <summary>The path of the application a report's relative file names are resolved against.</summary>
    public interface IApplicationPathService {
        string GetApplicationPath();
    }
}

namespace DevExpress.DataAccess.Wizard.Services {
    /// <summary>Gives a data source the connection saved under a name.</summary>
    public interface IConnectionProviderService {
        DevExpress.DataAccess.Sql.SqlDataConnection LoadConnection(string connectionName);
    }
}

namespace DevExpress.XtraReports.Expressions.Native {
    using DevExpress.XtraReports.UI;
    /// <summary>Data member forms in expressions: fields as [Member.Path], parameters as ?Name.</summary>
    public static class ExpressionBindingHelper {
        const string parametersPrefix = "Parameters.";
        public static bool IsParameterSyntax(string dataMember) { return !string.IsNullOrEmpty(dataMember) && dataMember.StartsWith("?"); }
        public static string GetParameterSyntax(string dataMember) {
            if(string.IsNullOrEmpty(dataMember) || IsParameterSyntax(dataMember)) return dataMember;
            return "?" + (dataMember.StartsWith(parametersPrefix) ? dataMember.Substring(parametersPrefix.Length) : dataMember);
        }
        public static string NormalizeDataMember(string dataMember) {
            if(string.IsNullOrEmpty(dataMember) || IsParameterSyntax(dataMember)) return dataMember;
            if(dataMember.StartsWith(parametersPrefix)) return GetParameterSyntax(dataMember);
            return dataMember.StartsWith("[") && dataMember.EndsWith("]") ? dataMember : "[" + dataMember + "]";
        }
        // Relative to the control's report: the report's data member is taken off the front.
        public static string NormalizeDataMember(string dataMember, XRControl control) {
            var reportMember = control != null && control.Report != null ? control.Report.DataMember : null;
            if(!string.IsNullOrEmpty(reportMember) && dataMember != null && dataMember.StartsWith(reportMember + "."))
                dataMember = dataMember.Substring(reportMember.Length + 1);
            return NormalizeDataMember(dataMember);
        }
    }
    public static class EmbeddedFieldsHelper {
        public static string GetDataMember(string collectionName, string itemName) { return collectionName + "." + itemName; }
    }
}

namespace DevExpress.Data.Native {
    using System.Text.RegularExpressions;
    /// <summary>The field ([Name]) and parameter (?Name) names an expression uses.</summary>
    public class CriteriaNameExtractor {
        readonly string expression;
        public CriteriaNameExtractor(string expression) { this.expression = expression ?? string.Empty; }
        public string[] GetColumnNames() { return Regex.Matches(expression, @"\[([^\[\]]+)\]").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToArray(); }
        public string[] GetParameterNames() { return Regex.Matches(expression, @"\?([A-Za-z_][\w]*)").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToArray(); }
    }
}

namespace DevExpress.XtraReports.UI {
    /// <summary>The path from a root control down to a control, for tree pickers.</summary>
    public class DrillDownControlHierarchicalPathProvider {
        readonly XRControl root;
        public DrillDownControlHierarchicalPathProvider(XRControl root) { this.root = root; }
        public IEnumerable<object> GetPath(object item) {
            var path = new List<object>();
            for(var c = item as XRControl; c != null && c != root; c = c.Parent)
                path.Insert(0, c);
            return path;
        }
    }
    public static class StoreValueHelper {
        // A value kept to restore later (a copy when it can be cloned), handed back by the function.
        public static Func<T> StoreValue<T>(this T value) {
            var c = value as ICloneable;
            var stored = c != null ? (T)c.Clone() : value;
            return () => stored;
        }
    }
}

namespace DevExpress.XtraPrinting {
    public partial struct PaddingInfo {
        public static bool operator ==(PaddingInfo a, PaddingInfo b) { return a.Equals(b); }
        public static bool operator !=(PaddingInfo a, PaddingInfo b) { return !a.Equals(b); }
    }
}

namespace DevExpress.DataAccess {
    using DevExpress.Data;
    /// <summary>A data source's parameter: a name, a type and a value (or an expression over report parameters).</summary>
    public class DataSourceParameterBase : IParameter {
        public DataSourceParameterBase() { }
        public DataSourceParameterBase(string name, Type type, object value) { Name = name; Type = type; Value = value; }
        public static DataSourceParameterBase FromIParameter(IParameter parameter) { return new DataSourceParameterBase(parameter.Name, parameter.Type, parameter.Value); }
        public string Name { get; set; }
        public Type Type { get; set; }
        public object Value { get; set; }
    }
}

namespace DevExpress.DataAccess.Native {
    using DevExpress.Data;
    public static class ParametersEvaluator {
        // Each parameter whose value names a report parameter ("?Name") takes that parameter's value.
        public static IEnumerable<IParameter> EvaluateParameters(IEnumerable<IParameter> sourceParameters, IEnumerable<DataSourceParameterBase> parameters) {
            var source = (sourceParameters ?? Enumerable.Empty<IParameter>()).ToList();
            return parameters.Select(p => {
                var expression = p.Value as string;
                var match = expression != null && expression.StartsWith("?") ? source.FirstOrDefault(s => s.Name == expression.Substring(1)) : null;
                return (IParameter)new DataSourceParameterBase(p.Name, p.Type, match != null ? match.Value : p.Value);
            }).ToList();
        }
    }
}

namespace DevExpress.DataAccess.Native.EntityFramework {
    using DevExpress.Data;
    using DevExpress.DataAccess.EntityFramework;
    using DevExpress.DataAccess.Wizard.Services;
    public static class EFPreviewHelper {
        // No Entity Framework runtime is loaded beside the designer, so a stored procedure gives no rows here.
        public static object GetPreviewData(EFConnection connection, EFStoredProcedureInfo procedure, IEnumerable<IParameter> parameters, IExceptionHandler exceptionHandler, IWaitFormActivator waitFormActivator) {
            return new System.Data.DataTable(procedure != null ? procedure.Name : "Preview");
        }
    }
}

namespace DevExpress.DataAccess.Sql {
    public class StoredProcQuery : SqlQuery {
        public string StoredProcName { get; set; }
    }
    /// <summary>Reads the tables of a SQL Server database and their columns from its schema.</summary>
    public class DBSchemaProviderEx : IDBSchemaProviderEx {
        public DevExpress.Xpo.DB.DBTable[] GetTables(SqlDataConnection connection, params string[] tableList) {
            var ms = connection.ConnectionParameters as DevExpress.DataAccess.ConnectionParameters.MsSqlConnectionParameters;
            // Only SQL Server connections give tables in this stub; every other provider yields an
            // empty array. Each column found is made from its name alone. The DevExpress schema
            // provider reads the schema of each database kind it supports.
            if(ms == null)
                return new DevExpress.Xpo.DB.DBTable[0];
            using(var sql = new System.Data.SqlClient.SqlConnection(connection.CreateConnectionString(false))) {
                sql.Open();
                var columns = sql.GetSchema("Columns");
                return columns.Rows.Cast<System.Data.DataRow>()
                    .GroupBy(r => (string)r["TABLE_NAME"])
                    .Where(g => tableList == null || tableList.Length == 0 || tableList.Contains(g.Key))
                    .Select(g => { var t = new DevExpress.Xpo.DB.DBTable(g.Key); t.Columns.AddRange(g.Select(r => new DevExpress.Xpo.DB.DBColumn((string)r["COLUMN_NAME"]))); return t; })
                    .ToArray();
            }
        }
    }
    /// <summary>The basic schema provider the extended one may build on.</summary>
    public class DBSchemaProvider { }
    public static class DBSchemaProviderExFactory {
        public static IDBSchemaProviderEx GetIDBSchemaProviderEx(DBSchemaProvider provider, IDBSchemaProviderEx providerEx) { return providerEx ?? new DBSchemaProviderEx(); }
    }
}

namespace DevExpress.DataAccess.Native.Sql {
    using DevExpress.Data;
    using DevExpress.DataAccess.Sql;
    using DevExpress.DataAccess.Wizard.Services;
    public static class ExternalParameterHelper {
        // "parameter1", "parameter2"... the first name not taken.
        public static string GenerateParameterName(Func<string, bool> isTaken) {
            for(int i = 1; ; i++) {
                var name = "parameter" + i;
                if(!isTaken(name))
                    return name;
            }
        }
    }
    public static class SlqDataSourceConnectionValidator {
        // The source's connection when it has one with parameters; else the user is told, and null.
        public static SqlDataConnection ValidateConnection(SqlDataSource dataSource, DevExpress.Mvvm.IMessageBoxService messageBox) {
            var connection = dataSource != null ? dataSource.Connection : null;
            if(connection != null && connection.ConnectionParameters != null)
                return connection;
            if(messageBox != null)
                DevExpress.Mvvm.MessageBoxServiceExtensions.ShowMessage(messageBox, "The data source has no connection.", "Error", DevExpress.Mvvm.MessageButton.OK, DevExpress.Mvvm.MessageIcon.Error);
            return null;
        }
        public static SqlDataConnection ValidateConnection(SqlDataSource dataSource, DevExpress.DataAccess.Wizard.Views.IMessageBoxAccessor accessor) {
            var connection = dataSource != null ? dataSource.Connection : null;
            return connection != null && connection.ConnectionParameters != null ? connection : null;
        }
    }
    /// <summary>What a query preview needs: the query, its connection and parameters, and where errors go.</summary>
    public class PreviewContext {
        public PreviewContext(SqlQuery query, SqlDataConnection connection, IEnumerable<IParameter> parameters, IDataConnectionParametersService connectionParametersService,
            IDBSchemaProviderEx schemaProvider, ICustomQueryValidator customQueryValidator, IWaitFormActivator waitFormActivator, IExceptionHandler exceptionHandler,
            object connectionExceptionHandler, object loaderExceptionHandler) {
            Query = query; Connection = connection; Parameters = parameters; CustomQueryValidator = customQueryValidator;
            WaitFormActivator = waitFormActivator; ExceptionHandler = exceptionHandler;
        }
        public SqlQuery Query { get; private set; }
        public SqlDataConnection Connection { get; private set; }
        public IEnumerable<IParameter> Parameters { get; private set; }
        public ICustomQueryValidator CustomQueryValidator { get; private set; }
        public IWaitFormActivator WaitFormActivator { get; private set; }
        public IExceptionHandler ExceptionHandler { get; private set; }
    }
    public static class SqlQueryHelper {
        const int previewRowCount = 1000;
        // The first rows of a custom SQL query, its parameters passed as command parameters; null when it can't run.
        public static object LoadPreviewData(PreviewContext context) {
            var custom = context.Query as CustomSqlQuery;
            if(custom == null || context.Connection == null)
                return null;
            string message = null;
            if(context.CustomQueryValidator != null && !context.CustomQueryValidator.Validate(context.Connection.ConnectionParameters, custom.Sql, ref message)) {
                if(context.ExceptionHandler != null) context.ExceptionHandler.HandleException(new InvalidOperationException(message));
                return null;
            }
            try {
                using(var sql = new System.Data.SqlClient.SqlConnection(context.Connection.CreateConnectionString(false)))
                using(var command = new System.Data.SqlClient.SqlCommand(custom.Sql, sql)) {
                    foreach(var p in custom.Parameters)
                        command.Parameters.AddWithValue("@" + p.Name, p.Value ?? DBNull.Value);
                    sql.Open();
                    var table = new System.Data.DataTable(custom.Name);
                    using(var reader = command.ExecuteReader()) {
                        table.Load(reader);
                    }
                    while(table.Rows.Count > previewRowCount)
                        table.Rows.RemoveAt(table.Rows.Count - 1);
                    return table;
                }
            } catch(Exception e) {
                if(context.ExceptionHandler == null) throw;
                context.ExceptionHandler.HandleException(e);
                return null;
            }
        }
    }
}

namespace DevExpress.DataAccess.Wizard.Native {
    using DevExpress.DataAccess.Wizard.Services;
    public static class ConnectionHelper {
        // Opens the connection (asking for parameters when it has none); errors go to the handler and give false.
        public static bool OpenConnection(DevExpress.DataAccess.Sql.SqlDataConnection connection, IExceptionHandler exceptionHandler, IWaitFormActivator waitFormActivator, DevExpress.DataAccess.Native.Sql.IDataConnectionParametersService parametersService) {
            if(connection == null)
                return false;
            if(waitFormActivator != null) waitFormActivator.ShowWaitForm(true, false, true);
            try {
                if(connection.ConnectionParameters == null && parametersService != null)
                    connection.ConnectionParameters = parametersService.RequestConnectionParameters(connection.Name, null);
                connection.Open();
                return true;
            } catch(Exception e) {
                if(exceptionHandler == null) throw;
                exceptionHandler.HandleException(e);
                return false;
            } finally {
                if(waitFormActivator != null) waitFormActivator.CloseWaitForm();
            }
        }
        // An Entity Framework connection counts as open once it has parameters (no EF runtime is loaded here).
        public static bool OpenConnection(DevExpress.DataAccess.EntityFramework.EFConnection connection, IExceptionHandler exceptionHandler, IWaitFormActivator waitFormActivator) {
            if(connection == null || connection.ConnectionParameters == null) {
                if(exceptionHandler != null) exceptionHandler.HandleException(new InvalidOperationException("The data source has no connection."));
                return false;
            }
            connection.IsConnected = true;
            return true;
        }
    }
}

namespace DevExpress.XtraPrinting {
    /// <summary>An e-mail recipient of an exported document.</summary>
    public class Recipient {
        public string ContactName { get; set; }
        public string Address { get; set; }
        public string Prefix { get; set; } = "SMTP:";
        public override string ToString() { return string.IsNullOrEmpty(ContactName) ? Address : ContactName + " <" + Address + ">"; }
    }
}

namespace DevExpress.Data.Utils {
    public static class ServiceProviderExtensions {
        public static T GetService<T>(this IServiceProvider provider) where T : class { return provider == null ? null : provider.GetService(typeof(T)) as T; }
    }
}

namespace DevExpress.XtraReports.Summary.Native {
    using DevExpress.XtraReports.UI;
    /// <summary>Computes a sorting summary over sample values (used for the editor's preview).</summary>
    public class SummaryHelper {
        public object CalcResult(SortingSummaryFunction function, IEnumerable<object> values) {
            var all = (values ?? Enumerable.Empty<object>()).Where(v => v != null && !(v is DBNull)).ToList();
            var numbers = all.Select(v => { double d; return double.TryParse(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out d) ? (double?)d : null; })
                .Where(d => d.HasValue).Select(d => d.Value).ToList();
            switch(function) {
                case SortingSummaryFunction.Count: return all.Count;
                case SortingSummaryFunction.DCount: return all.Distinct().Count();
                case SortingSummaryFunction.Sum: return numbers.Sum();
                case SortingSummaryFunction.Avg: return numbers.Count == 0 ? (object)null : numbers.Average();
                case SortingSummaryFunction.Min: return numbers.Count == 0 ? (object)null : numbers.Min();
                case SortingSummaryFunction.Max: return numbers.Count == 0 ? (object)null : numbers.Max();
                case SortingSummaryFunction.Median:
                    if(numbers.Count == 0) return null;
                    var sorted = numbers.OrderBy(x => x).ToList();
                    return sorted.Count % 2 == 1 ? sorted[sorted.Count / 2] : (sorted[sorted.Count / 2 - 1] + sorted[sorted.Count / 2]) / 2;
                case SortingSummaryFunction.Mode: return all.GroupBy(v => v).OrderByDescending(g => g.Count()).Select(g => g.Key).FirstOrDefault();
                case SortingSummaryFunction.Var: case SortingSummaryFunction.VarP: case SortingSummaryFunction.StdDev: case SortingSummaryFunction.StdDevP: {
                    bool population = function == SortingSummaryFunction.VarP || function == SortingSummaryFunction.StdDevP;
                    int n = numbers.Count - (population ? 0 : 1);
                    if(n <= 0) return null;
                    var mean = numbers.Average();
                    var variance = numbers.Sum(x => (x - mean) * (x - mean)) / n;
                    return function == SortingSummaryFunction.Var || function == SortingSummaryFunction.VarP ? variance : Math.Sqrt(variance);
                }
                default: return null;
            }
        }
    }
}

namespace DevExpress.XtraReports.Native.Parameters {
    public static class ParametersReplacer {
        // A parameter as expressions name it: ?Name.
        public static string GetParameterFormattedName(string name) { return "?" + name; }
    }
}

namespace DevExpress.XtraReports.Native {
    /// <summary>Finds the field name to insert into an expression at the caret.</summary>
    public class FieldNameHelper {
        readonly string text;
        public FieldNameHelper(string text) { this.text = text ?? string.Empty; }
        // The chosen member; when the caret sits inside "[...]" the brackets already there are kept out.
        public string GetFieldName(string dataMember, int caretPosition) {
            if(string.IsNullOrEmpty(dataMember)) return dataMember;
            int pos = Math.Max(0, Math.Min(caretPosition, text.Length));
            int open = text.LastIndexOf('[', Math.Max(0, pos - 1));
            bool insideBrackets = pos > 0 && open >= 0 && text.IndexOf(']', open) is int close && (close < 0 || close >= pos);
            return insideBrackets ? dataMember.Trim('[', ']') : dataMember;
        }
    }
}

namespace DevExpress.XtraReports.UI {
    public partial class XRControl {
        // The size a new control of this kind gets, in hundredths of an inch.
        protected internal virtual float DefaultWidth { get { return 100f; } }
        protected internal virtual float DefaultHeight { get { return 23f; } }
    }
    public static class ComponentVisualExtensions {
        // A component drawn on the report surface (a control), as opposed to a data source or parameter.
        public static bool IsVisual(this IComponent component) { return component is XRControl; }
    }
}

namespace DevExpress.XtraReports.Native.Data {
    using DevExpress.XtraReports.UI;
    /// <summary>What a data context offers: whether it lists items and shows calculated fields.</summary>
    public class DataContextOptions {
        public DataContextOptions(bool suppressListFilling, bool useCalculatedFields) { SuppressListFilling = suppressListFilling; UseCalculatedFields = useCalculatedFields; }
        public bool SuppressListFilling { get; private set; }
        public bool UseCalculatedFields { get; private set; }
    }
    /// <summary>Makes the data contexts a report's editors browse its data through.</summary>
    public class XRDataContextServiceBase {
        readonly XtraReport report;
        public XRDataContextServiceBase(XtraReport report) { this.report = report; }
        public DevExpress.Data.Browsing.DataContext CreateDataContext(DataContextOptions options) {
            return options.UseCalculatedFields && report != null
                ? new XRDataContextBase(report.CalculatedFields, options.SuppressListFilling)
                : new XRDataContext(report, options.SuppressListFilling);
        }
    }
}

namespace DevExpress.XtraReports.Parameters {
    public partial class LookUpSettings : DevExpress.XtraReports.Native.IDataContainer {
        object DevExpress.XtraReports.Native.IDataContainer.DataAdapter { get; set; }
        public object GetSerializableDataSource() { return DataSource; }
        public object GetEffectiveDataSource() { return DataSource; }
        public string GetEffectiveDataMember() { return ((DevExpress.Data.IDataContainerBase)this).DataMember; }
    }
}


namespace DevExpress.DataAccess.Native.Filtering {
    using DevExpress.DataAccess.Sql;
    using DevExpress.Xpo.DB;
    using System.Text.RegularExpressions;
    /// <summary>A query filter being edited: its text and the query parameters it may use.</summary>
    public class FilterModel {
        public FilterModel(string filterString, IEnumerable<QueryParameter> parameters) { FilterString = filterString; Parameters = parameters.ToList(); }
        public string FilterString { get; set; }
        public IList<QueryParameter> Parameters { get; private set; }
    }
    /// <summary>Fills a filter view from the model: the filter text, the columns it may name and the parameters.</summary>
    public class SqlFilterPresenter<TModel, TView> where TModel : FilterModel where TView : DevExpress.Xpf.DataAccess.Native.Editors.FiltersView {
        readonly TModel model;
        readonly TView view;
        public SqlFilterPresenter(TModel model, TView view, SelectQuery query, Dictionary<string, DBTable> tables) {
            this.model = model;
            this.view = view;
            Query = query;
            Tables = tables;
        }
        public SelectQuery Query { get; private set; }
        public Dictionary<string, DBTable> Tables { get; private set; }
        public void InitView() {
            view.FilterString = model.FilterString;
            view.SetExistingParameters(model.Parameters);
        }
    }
    /// <summary>The type the filter editor's column list is built for when it has no object type of its own.</summary>
    public class Stub { }
    /// <summary>A group filter names the query's result columns; for editing they are given the query's name as a table.</summary>
    public static class GroupFilterPatcher {
        static readonly Regex field = new Regex(@"\[([^\[\]]+)\]");
        static string TableName(SelectQuery query) { return string.IsNullOrEmpty(query.Name) ? "Query" : query.Name; }
        public static string PrependTableNames(string filter, SelectQuery query) {
            if(string.IsNullOrEmpty(filter)) return filter;
            var table = TableName(query);
            return field.Replace(filter, m => m.Groups[1].Value.Contains('.') ? m.Value : "[" + table + "." + m.Groups[1].Value + "]");
        }
        public static string CutOffTableNames(string filter, SelectQuery query) {
            if(string.IsNullOrEmpty(filter)) return filter;
            var prefix = TableName(query) + ".";
            return field.Replace(filter, m => m.Groups[1].Value.StartsWith(prefix) ? "[" + m.Groups[1].Value.Substring(prefix.Length) + "]" : m.Value);
        }
        // One table named as the query, with the columns of the query's tables in the schema.
        public static IEnumerable<DBTable> GetVirtualSchema(SelectQuery query, DevExpress.DataAccess.Native.Sql.DBSchema schema, IEnumerable<DevExpress.Data.IParameter> parameters) {
            var table = new DBTable(TableName(query));
            var names = new HashSet<string>(query.Tables.Select(t => t.Name));
            foreach(var t in schema.Tables.Concat(schema.Views).Where(t => names.Contains(t.Name)))
                table.Columns.AddRange(t.Columns.Where(c => !table.Columns.Any(x => x.Name == c.Name)));
            return new[] { table };
        }
    }
}

namespace DevExpress.XtraReports.Security {
    /// <summary>The script execution modes by their designer names: Disabled is the manager's Deny.</summary>
    public static class ScriptExecutionMode {
        public const ExecutionMode Enabled = ExecutionMode.Allow;
        public const ExecutionMode Disabled = ExecutionMode.Deny;
    }
}
