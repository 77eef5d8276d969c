// Stand-in for DevExpress (XtraReports, XtraPrinting, DataAccess, fonts: the central designer cluster),
// written from 002's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraPrinting {
    /// <summary>How a character comb sizes its cells.</summary>
    public enum SizeMode { Custom, AutoWidth, AutoHeight, AutoSize }
}

namespace DevExpress.XtraReports.UI {
    using DevExpress.XtraPrinting;

    /// <summary>Which appearance values a control sets itself (rather than taking them from its parent).</summary>
    public partial class XRControlStyle {
        public bool IsSetBorders { get; set; }
        public bool IsSetFont { get; set; }
        public bool IsSetForeColor { get; set; }
        public bool IsSetTextAlignment { get; set; }
    }
    public partial class XRControl {
        readonly XRControlStyle innerStyle = new XRControlStyle();
        TextAlignment textAlignment = TextAlignment.TopLeft;
        /// <summary>The control's own appearance: which values it sets itself.</summary>
        public XRControlStyle InnerStyle { get { return innerStyle; } }
        public TextAlignment TextAlignment {
            get { return GetEffectiveTextAlignment(); }
            set { textAlignment = value; innerStyle.IsSetTextAlignment = true; }
        }
        /// <summary>The control's own alignment if set, else its parent's, else top-left.</summary>
        public TextAlignment GetEffectiveTextAlignment() {
            if(innerStyle.IsSetTextAlignment) return textAlignment;
            var parent = Parent;
            return parent != null ? parent.GetEffectiveTextAlignment() : TextAlignment.TopLeft;
        }
        public void ResetTextAlignment() {
            textAlignment = TextAlignment.TopLeft;
            innerStyle.IsSetTextAlignment = false;
        }
    }
    public partial class XRCharacterComb {
        public SizeMode CellSizeMode { get; set; } = SizeMode.Custom;
    }
    public abstract partial class Band {
        readonly List<SubBand> subBands = new List<SubBand>();
        /// <summary>The bands printed right after this one.</summary>
        public IList<SubBand> SubBands { get { return subBands; } }
    }
    public partial class XtraReport {
        /// <summary>The report's scripts (C# source text).</summary>
        public string ScriptsSource { get; set; }
        /// <summary>The page size in report units (hundredths of an inch).</summary>
        public int PageWidth { get; set; } = 850;
        public int PageHeight { get; set; } = 1100;
    }
}

namespace DevExpress.Utils.Internal {
    /// <summary>A font's parts, editable one by one and turned back into a font.</summary>
    public class FontSurrogate {
        public string Name { get; set; }
        public float Size { get; set; }
        public GraphicsUnit Unit { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public bool Strikeout { get; set; }
        public static FontSurrogate FromFont(Font font) {
            if(font == null) return null;
            return new FontSurrogate {
                Name = font.Name, Size = font.Size, Unit = font.Unit,
                Bold = font.Bold, Italic = font.Italic, Underline = font.Underline, Strikeout = font.Strikeout
            };
        }
        public static Font ToFont(FontSurrogate surrogate) {
            if(surrogate == null) return null;
            var style = (surrogate.Bold ? FontStyle.Bold : 0) | (surrogate.Italic ? FontStyle.Italic : 0)
                | (surrogate.Underline ? FontStyle.Underline : 0) | (surrogate.Strikeout ? FontStyle.Strikeout : 0);
            return new Font(surrogate.Name, surrogate.Size, style, surrogate.Unit);
        }
    }
}

namespace DevExpress.DataAccess.Excel {
    /// <summary>How an Excel source is read.</summary>
    public abstract class ExcelSourceOptionsBase {
        public bool SkipHiddenColumns { get; set; }
        public bool SkipHiddenRows { get; set; }
        public bool SkipEmptyRows { get; set; } = true;
        public bool UseFirstRowAsHeader { get; set; } = true;
    }
    public class ExcelSourceOptions : ExcelSourceOptionsBase { }
    /// <summary>A data source read from an Excel (or CSV) file.</summary>
    public class ExcelDataSource : DevExpress.DataAccess.DataComponentBase {
        public string FileName { get; set; }
        public ExcelSourceOptionsBase SourceOptions { get; set; } = new ExcelSourceOptions();
    }
}

namespace DevExpress.DataAccess.Sql {
    /// <summary>A master-detail relation between two queries of the source.</summary>
    public class MasterDetailInfo {
        public string MasterQueryName { get; set; }
        public string DetailQueryName { get; set; }
        public string Name { get; set; }
    }
    public class MasterDetailInfoCollection : List<MasterDetailInfo> { }
    public partial class SqlDataSource {
        readonly MasterDetailInfoCollection relations = new MasterDetailInfoCollection();
        public MasterDetailInfoCollection Relations { get { return relations; } }
    }
}

namespace DevExpress.DataAccess.Native.Sql.MasterDetail {
    /// <summary>A copy of a source's relations, kept to put them back later.</summary>
    public class MasterDetailModel : List<DevExpress.DataAccess.Sql.MasterDetailInfo> {
        public MasterDetailModel(IEnumerable<DevExpress.DataAccess.Sql.MasterDetailInfo> relations) : base(relations) { }
    }
}

namespace DevExpress.XtraReports.Native.ExpressionEditor {
    /// <summary>What the expression editor edits: the result type, the event and item it is for.</summary>
    public class ExpressionEditorSettings {
        public Type ResultType { get; private set; }
        public bool ParseDevExpressSumOnly { get; private set; }
        public string PropertyName { get; private set; }
        public string EventName { get; private set; }
        public object EditedItem { get; private set; }
        public DevExpress.XtraReports.UI.DataBindingMode DataBindingMode { get; private set; }
        public static ExpressionEditorSettings CreateForExpressionBinding(Type resultType, bool parseDevExpressSumOnly, string propertyName, string eventName, object editedItem, DevExpress.XtraReports.UI.DataBindingMode mode) {
            return new ExpressionEditorSettings { ResultType = resultType, ParseDevExpressSumOnly = parseDevExpressSumOnly, PropertyName = propertyName, EventName = eventName, EditedItem = editedItem, DataBindingMode = mode };
        }
        public static ExpressionEditorSettings CreateForCalculatedField() { return new ExpressionEditorSettings { ResultType = typeof(object) }; }
        public static ExpressionEditorSettings CreateForFormattingRule() { return new ExpressionEditorSettings { ResultType = typeof(bool) }; }
    }
}
