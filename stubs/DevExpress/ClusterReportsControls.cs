// Stand-in for DevExpress (XtraReports controls' appearance, layout and report members used by the designer's
// diagram items), written from 002's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI {
    /// <summary>Which of a control's values come from its style rather than its own setting.</summary>
    public partial class StylePriority {
        public bool UseBackColor { get; set; } = true;
        public bool UseBorderColor { get; set; } = true;
        public bool UseBorderDashStyle { get; set; } = true;
        public bool UseBorderWidth { get; set; } = true;
        public bool UseBorders { get; set; } = true;
        public bool UseFont { get; set; } = true;
        public bool UseForeColor { get; set; } = true;
        public bool UsePadding { get; set; } = true;
        public bool UseTextAlignment { get; set; } = true;
    }
    public partial class XRControlStyle {
        public Color BackColor { get; set; } = Color.Empty;
        public Color BorderColor { get; set; } = Color.Empty;
        public BorderDashStyle BorderDashStyle { get; set; }
        public float BorderWidth { get; set; }
        public BorderSide Borders { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; } = Color.Empty;
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; } = TextAlignment.TopLeft;
    }
    public partial class XRControl {
        /// <summary>The styles a control takes its appearance from.</summary>
        public partial class XRControlStyles {
            public XRControlStyle Style { get; set; }
            public XRControlStyle OddStyle { get; set; }
            public XRControlStyle EvenStyle { get; set; }
        }
        Color? backColor, borderColor, foreColor;
        BorderDashStyle? borderDashStyle;
        float? borderWidth;
        BorderSide? borders;
        PaddingInfo? padding;
        readonly StylePriority stylePriority = new StylePriority();
        XRControlStyles styles;
        int layoutSuspended;

        public StylePriority StylePriority { get { return stylePriority; } }
        public XRControlStyles Styles { get { return styles ?? (styles = new XRControlStyles { Owner = this }); } }
        public VerticalAnchorStyles AnchorVertical { get; set; }
        public HorizontalAnchorStyles AnchorHorizontal { get; set; }
        /// <summary>False for the designer's own helper controls that stand in the tree but print nothing.</summary>
        public virtual bool IsRealControl { get { return true; } }
        public event EventHandler<DevExpress.Xpf.Diagram.ChangeEventArgs> LocationChanged;
        protected virtual void OnLocationChanged(PointF oldLocation) { var h = LocationChanged; if(h != null) h(this, new DevExpress.Xpf.Diagram.ChangeEventArgs(oldLocation, LocationF)); }
        /// <summary>Whether the report is being read from a layout.</summary>
        public bool ReportIsLoading { get; set; }
        public void SuspendLayout() { layoutSuspended++; }
        public void ResumeLayout() { if(layoutSuspended > 0) layoutSuspended--; }
        protected internal virtual int GetWeightingFactor() { return 0; }

        public Color BackColor { get { return GetEffectiveBackColor(); } set { backColor = value; innerStyle.IsSetBackColor = true; } }
        public Color BorderColor { get { return GetEffectiveBorderColor(); } set { borderColor = value; } }
        public BorderDashStyle BorderDashStyle { get { return GetEffectiveBorderDashStyle(); } set { borderDashStyle = value; } }
        public float BorderWidth { get { return GetEffectiveBorderWidth(); } set { borderWidth = value; } }
        public BorderSide Borders { get { return GetEffectiveBorders(); } set { borders = value; innerStyle.IsSetBorders = true; } }
        public Color ForeColor { get { return GetEffectiveForeColor(); } set { foreColor = value; innerStyle.IsSetForeColor = true; } }
        public PaddingInfo Padding { get { return GetEffectivePadding(); } set { padding = value; } }

        // Own value, else the style's (when the style has priority), else the parent's, else the default.
        T Effective<T>(T? own, bool useStyle, Func<XRControlStyle, T> fromStyle, Func<XRControl, T> fromParent, T byDefault) where T : struct {
            if(own.HasValue) return own.Value;
            if(useStyle && Styles.Style != null) return fromStyle(Styles.Style);
            return Parent != null ? fromParent(Parent) : byDefault;
        }
        public Color GetEffectiveBackColor() { return Effective(backColor, stylePriority.UseBackColor, s => s.BackColor, p => p.GetEffectiveBackColor(), Color.Transparent); }
        public Color GetEffectiveBorderColor() { return Effective(borderColor, stylePriority.UseBorderColor, s => s.BorderColor, p => p.GetEffectiveBorderColor(), Color.Black); }
        public BorderDashStyle GetEffectiveBorderDashStyle() { return Effective(borderDashStyle, stylePriority.UseBorderDashStyle, s => s.BorderDashStyle, p => p.GetEffectiveBorderDashStyle(), BorderDashStyle.Solid); }
        public float GetEffectiveBorderWidth() { return Effective(borderWidth, stylePriority.UseBorderWidth, s => s.BorderWidth, p => p.GetEffectiveBorderWidth(), 1f); }
        public BorderSide GetEffectiveBorders() { return Effective(borders, stylePriority.UseBorders, s => s.Borders, p => p.GetEffectiveBorders(), BorderSide.None); }
        public Color GetEffectiveForeColor() { return Effective(foreColor, stylePriority.UseForeColor, s => s.ForeColor, p => p.GetEffectiveForeColor(), Color.Black); }
        public PaddingInfo GetEffectivePadding() { return Effective(padding, stylePriority.UsePadding, s => s.Padding, p => p.GetEffectivePadding(), new PaddingInfo(0, 0, 0, 0, Dpi)); }
        public Font GetEffectiveFont() {
            if(Font != null) return Font;
            if(stylePriority.UseFont && Styles.Style != null && Styles.Style.Font != null) return Styles.Style.Font;
            return Parent != null ? Parent.GetEffectiveFont() : new Font(FontFamily.GenericSansSerif, 9.75f);
        }
        public void ResetBorders() { borders = null; innerStyle.IsSetBorders = false; }
        public void ResetFont() { Font = null; innerStyle.IsSetFont = false; }
        public void ResetForeColor() { foreColor = null; innerStyle.IsSetForeColor = false; }
        public bool ShouldSerializeFont() { return Font != null; }
        public bool ShouldSerializeTextAlignment() { return innerStyle.IsSetTextAlignment; }
    }
    public partial class XRControlStyle {
        public bool IsSetBackColor { get; set; }
    }
    public abstract partial class XRCrossBandControl {
        public PointF StartPointF { get; set; }
        public PointF EndPointF { get; set; }
    }
    public partial class XRLabel {
        public string[] Lines {
            get { return (Text ?? string.Empty).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None); }
            set { Text = value == null ? null : string.Join(Environment.NewLine, value); }
        }
    }
    public partial class XRPictureBox {
        public Image Image { get; set; }
    }
    public partial class XRShape {
        public int Angle { get; set; }
    }
    public partial class XRRichText {
        public string Rtf { get; set; }
        /// <summary>
        /// Stores the whole file as RTF text without reading its format, unlike XtraReports, whose
        /// LoadFile reads the file by its format (RTF, plain text, HTML, DOCX and others).
        /// </summary>
        public void LoadFile(string fileName) { Rtf = System.IO.File.ReadAllText(fileName); }
        /// <summary>Brings Text up to date from the RTF (the stand-in keeps the RTF's text as is).</summary>
        public void UpdateRtfText() { Text = Rtf; }
    }
    public partial class XRTable {
        int initCount;
        public void BeginInit() { initCount++; }
        public void EndInit() { if(initCount > 0) initCount--; }
    }
    public partial class XRTableRow {
        public double Weight { get; set; } = 1;
    }
    public partial class XRTableCell {
        public double Weight { get; set; } = 1;
        public XRTable Table { get { return Parent == null ? null : Parent.Parent as XRTable; } }
        public int Index { get { return Parent == null ? -1 : Parent.Controls.IndexOf(this); } }
    }
    public abstract partial class XRTableOfContentsLevelBase {
        public int Height { get; set; } = 23;
        public Color BackColor { get; set; } = Color.Empty;
        public Color ForeColor { get; set; } = Color.Empty;
        public Font Font { get; set; }
        public PaddingInfo Padding { get; set; }
    }
    public partial class XRTableOfContentsLevel {
        public int Indent { get; set; }
        public char LeaderSymbol { get; set; } = '.';
    }
    public partial class XRTableOfContentsTitle {
        public string Text { get; set; }
    }
    public partial class XRTableOfContents {
        readonly XRTableOfContentsLevelCollection levels = new XRTableOfContentsLevelCollection();
        public XRTableOfContentsLevelCollection Levels { get { return levels; } }
        public XRTableOfContentsLevel LevelDefault { get; set; } = new XRTableOfContentsLevel();
        public XRTableOfContentsTitle LevelTitle { get; set; } = new XRTableOfContentsTitle();
    }
    /// <summary>Print settings of a report or a detail report.</summary>
    public class ReportPrintOptions {
        public int DetailCountAtDesignTime { get; set; } = 1;
    }
    public abstract partial class XtraReportBase {
        readonly ReportPrintOptions reportPrintOptions = new ReportPrintOptions();
        public ReportPrintOptions ReportPrintOptions { get { return reportPrintOptions; } }
        public IEnumerable<VerticalBand> VerticalBands { get { return Bands.OfType<VerticalBand>(); } }
        /// <summary>A new band of the given kind.</summary>
        public static Band CreateBand(BandKind kind) {
            switch(kind) {
                case BandKind.TopMargin: return new TopMarginBand();
                case BandKind.BottomMargin: return new BottomMarginBand();
                case BandKind.ReportHeader: return new ReportHeaderBand();
                case BandKind.ReportFooter: return new ReportFooterBand();
                case BandKind.PageHeader: return new PageHeaderBand();
                case BandKind.PageFooter: return new PageFooterBand();
                case BandKind.GroupHeader: return new GroupHeaderBand();
                case BandKind.GroupFooter: return new GroupFooterBand();
                case BandKind.Detail: return new DetailBand();
                case BandKind.DetailReport: return new DetailReportBand();
                case BandKind.SubBand: return new SubBand();
                case BandKind.VerticalHeader: return new VerticalHeaderBand();
                case BandKind.VerticalDetail: return new VerticalDetailBand();
                case BandKind.VerticalTotal: return new VerticalTotalBand();
                default: throw new ArgumentException("kind");
            }
        }
    }
    public partial class XtraReport {
        int updateCount, initCount;
        public string DisplayName { get; set; }
        public bool RollPaper { get; set; }
        public float SnapGridSize { get; set; } = 12.5f;
        public SnappingMode SnappingMode { get; set; } = SnappingMode.SnapLines;
        public XRControlCollectionBase CrossBandControls { get { return new XRControlListView(Controls, Controls.OfType<XRCrossBandControl>()); } }
        public DataBindingMode GetBindingMode() { return DataBindingMode; }
        // The report's own mode, limited to what the designer's mode allows: bindings stay bindings.
        public DataBindingMode GetBindingMode(DataBindingMode designerMode) { return designerMode == DataBindingMode.Bindings ? DataBindingMode.Bindings : DataBindingMode; }
        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if(updateCount > 0) updateCount--; }
        public void BeginInit() { initCount++; }
        public void EndInit() { if(initCount > 0) initCount--; }
        public bool IsAttachedStyle(XRControlStyle style) { return style != null && StyleSheet.Contains(style); }
        public bool IsAttachedRule(FormattingRule rule) { return rule != null && FormattingRuleSheet.Contains(rule); }
    }
}

namespace DevExpress.XtraReports.UI {
    public static class XRConvert {
        public static string[] StringToStringArray(string text) {
            return text == null ? new string[0] : text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
        }
        public static string StringArrayToString(string[] lines) {
            return lines == null ? string.Empty : string.Join(Environment.NewLine, lines);
        }
    }
    public static class BandExtension {
        /// <summary>The band placed right before this one in its report, or null for the first.</summary>
        public static Band GetPreviousBand(this Band band) {
            if(band == null || band.Parent == null) return null;
            var bands = band.Parent.Controls.OfType<Band>().ToList();
            int index = bands.IndexOf(band);
            return index > 0 ? bands[index - 1] : null;
        }
    }
}

namespace DevExpress.XtraReports.Native {
    using DevExpress.XtraReports.UI;
    public static class DefaultPaddings {
        /// <summary>The padding a new text cell gets: two units left and right.</summary>
        public static readonly PaddingInfo Text = new PaddingInfo(2, 2, 0, 0, 100f);
    }
    public static partial class TableHelper {
        /// <summary>Stacks the rows top to bottom across the table's width.</summary>
        public static void ArrangeRows(XRTable table) {
            float top = 0;
            foreach(var row in table.Rows) {
                row.LeftF = 0;
                row.TopF = top;
                row.WidthF = table.WidthF;
                top += row.HeightF;
                ArrangeCells(row);
            }
        }
        /// <summary>Lays the cells left to right, each as wide as its share of the row's total weight.</summary>
        public static void ArrangeCells(XRTableRow row) {
            var cells = row.Cells;
            double total = cells.Sum(c => c.Weight);
            float left = 0;
            foreach(var cell in cells) {
                cell.LeftF = left;
                cell.TopF = 0;
                cell.HeightF = row.HeightF;
                cell.WidthF = total > 0 ? (float)(row.WidthF * cell.Weight / total) : 0;
                left += cell.WidthF;
            }
        }
        /// <summary>Cells merge when there are at least two, all in one row and side by side.</summary>
        public static bool CanMergeCells(IList<XRTableCell> cells) {
            if(cells == null || cells.Count < 2) return false;
            var row = cells[0].Parent;
            if(row == null || cells.Any(c => c.Parent != row)) return false;
            var indexes = cells.Select(c => c.Index).OrderBy(i => i).ToList();
            return indexes.Last() - indexes.First() == indexes.Count - 1;
        }
    }
}

namespace DevExpress.XtraReports.UI {
    public partial class XRBarCode {
        /// <summary>The bar code's symbology (its generator and settings).</summary>
        public object Symbology { get; set; }
    }
}

namespace DevExpress.XtraReports.Native {
    public static class XRAccessor {
        /// <summary>The component's property of the given name, or null.</summary>
        public static System.ComponentModel.PropertyDescriptor GetPropertyDescriptor(object component, string propertyName) {
            return component == null ? null : System.ComponentModel.TypeDescriptor.GetProperties(component)[propertyName];
        }
    }
}

namespace DevExpress.XtraRichEdit.API.Native {
    public enum UnderlineType { None, Single }
    public enum StrikeoutType { None, Single }
    /// <summary>Character formatting of a rich text range (null: mixed or unset).</summary>
    public class CharacterProperties {
        public bool? Bold { get; set; }
        public bool? Italic { get; set; }
        public UnderlineType? Underline { get; set; }
        public StrikeoutType? Strikeout { get; set; }
        public string FontName { get; set; }
        public float? FontSize { get; set; }
    }
}

namespace DevExpress.XtraReports.UI {
    using DevExpress.XtraRichEdit.API.Native;
    /// <summary>The rich text's document: its character formatting, changed as a whole.</summary>
    public partial class XRRichTextDocument {
        readonly CharacterProperties characterProperties = new CharacterProperties();
        public CharacterProperties CharacterProperties { get { return characterProperties; } }
        /// <summary>Applies the change to the whole document's character formatting.</summary>
        public void PerformAction(Action<CharacterProperties> action) { action(characterProperties); }
    }
    public partial class XRRichText {
        readonly XRRichTextDocument document = new XRRichTextDocument();
        public XRRichTextDocument Document { get { return document; } }
    }
}

namespace DevExpress.XtraReports.UI {
    /// <summary>A control whose text may embed data fields ([FieldName]).</summary>
    public abstract class XRFieldEmbeddableControl : XRControl { }
}

namespace DevExpress.XtraRichEdit.Localization {
    public enum XtraRichEditStringId { FileDialogHTMLFiles, FileDialogMicrosoftWordDocuments, FileDialogRichTextFiles, FileDialogTextFiles }
    /// <summary>The rich text editor's strings; a string with no translation reads as the words of its id.</summary>
    public class XtraRichEditLocalizer : DevExpress.Utils.Localization.XtraLocalizer<XtraRichEditStringId> {
        public static XtraRichEditLocalizer Active { get; set; }
        public static string GetString(XtraRichEditStringId id) { return (Active ?? (Active = new XtraRichEditLocalizer())).GetLocalizedString(id); }
    }
}
