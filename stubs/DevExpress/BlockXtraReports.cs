// Stand-in for DevExpress (XtraReports, Core area), written from 002's calls.
using System;

namespace DevExpress.XtraReports.UI {
    [Flags]
    public enum VerticalAnchorStyles { None = 0, Top = 1, Bottom = 2, Both = Top | Bottom }
    [Flags]
    public enum HorizontalAnchorStyles { None = 0, Left = 1, Right = 2, Both = Left | Right }
}
namespace DevExpress.XtraReports.UI {
    /// <summary>Whether a detail band prints in several columns, sized by count or by width.</summary>
    public enum MultiColumnMode { None, UseColumnCount, UseColumnWidth }
    public enum ColumnLayout { DownThenAcross, AcrossThenDown }
    public class MultiColumn {
        public MultiColumnMode Mode { get; set; }
        public ColumnLayout Layout { get; set; }
        public int ColumnCount { get; set; }
        public float ColumnWidth { get; set; }
        public float ColumnSpacing { get; set; }
        /// <summary>The width of one column at the given zoom: the set width, or the band width shared among the columns.</summary>
        public float GetUsefulColumnWidth(float bandWidth, float zoomFactor) {
            if(Mode == MultiColumnMode.UseColumnWidth && ColumnWidth > 0)
                return ColumnWidth * zoomFactor;
            if(Mode == MultiColumnMode.UseColumnCount && ColumnCount > 1)
                return (bandWidth - (ColumnCount - 1) * ColumnSpacing * zoomFactor) / ColumnCount;
            return bandWidth;
        }
        public float GetColumnSpacing(float dpi) { return ColumnSpacing; }
    }
    public partial class DetailBand {
        readonly MultiColumn multiColumn = new MultiColumn();
        public MultiColumn MultiColumn { get { return multiColumn; } }
    }
}
namespace DevExpress.XtraReports.UI {
    /// <summary>A level (or the title) of a table of contents.</summary>
    public abstract partial class XRTableOfContentsLevelBase { }
    public partial class XRTableOfContentsLevel : XRTableOfContentsLevelBase { }
    public partial class XRTableOfContentsTitle : XRTableOfContentsLevelBase { }
    /// <summary>The band that a group's sorting applies to.</summary>
    public class SortingOptions {
        public Band TargetBand { get; set; }
    }
    public abstract partial class Band {
        /// <summary>The band's bounds; rotated bands swap width and height.</summary>
        internal virtual System.Drawing.RectangleF GetBounds(Band band, bool rotate) {
            return rotate ? new System.Drawing.RectangleF(band.LeftF, band.TopF, band.HeightF, band.WidthF) : new System.Drawing.RectangleF(band.LeftF, band.TopF, band.WidthF, band.HeightF);
        }
        /// <summary>The weight that orders bands in the report: by band kind.</summary>
        protected internal override int GetWeightingFactor() { return (int)BandKind * 100; }
    }
}
namespace DevExpress.XtraReports.Design {
    public class XRTableOfContentsLevelBaseConverter : System.ComponentModel.TypeConverter { }
}
namespace DevExpress.XtraReports.Design.View {
    /// <summary>The laid-out view of a band ready to paint.</summary>
    public interface IBandViewInfoEx { }
    /// <summary>A multi-column band's view: the part of the band outside the first column.</summary>
    public interface IColumnBandViewInfo {
        System.Drawing.RectangleF GetNonColumnBounds();
    }
    /// <summary>What a band's view paints: its controls and the warnings shown on them.</summary>
    public interface IBandControlsProvider {
        System.Collections.IList BandControls { get; }
        System.Collections.Generic.Dictionary<DevExpress.XtraReports.UI.XRControl, XRControlWarning> ControlsInfo { get; }
        System.Collections.Generic.Dictionary<DevExpress.XtraReports.UI.XRControl, XRControlWarning> XBandControlsInfo { get; }
    }
    /// <summary>A warning drawn on a control (overlapping, outside the page...).</summary>
    public class XRControlWarning { }
    /// <summary>Builds a band's view for painting; the stand-in lays out nothing (the designer's GDI renderer is not rebuilt).</summary>
    public class BandViewInfoBuilder {
        public BandViewInfoBuilder(DevExpress.XtraReports.UI.XtraReport report) { Report = report; }
        public DevExpress.XtraReports.UI.XtraReport Report { get; private set; }
        public IBandViewInfoEx Build(DevExpress.XtraReports.UI.Band band, float zoom, System.Drawing.RectangleF viewPort) { return null; }
    }
}
namespace DevExpress.XtraPrinting {
    /// <summary>A printing-system service that prepares a GDI+ graphics before images render into it.</summary>
    public class GdiPlusImageRenderHook {
        public virtual void BeforeRender(System.Drawing.Graphics graphics) { }
    }
}
namespace DevExpress.XtraPrinting.Shape.Native {
    /// <summary>A shape with its rotation, edited as one value.</summary>
    public partial class RotatedShape {
        public RotatedShape(DevExpress.XtraPrinting.Shape.ShapeBase shape) { Shape = shape; }
        public DevExpress.XtraPrinting.Shape.ShapeBase Shape { get; private set; }
    }
    public class RotatedShapeTypeConverter : System.ComponentModel.ExpandableObjectConverter { }
}
namespace DevExpress.XtraPivotGrid {
    public class PivotGridFieldSortCondition {
        public object Field { get; set; }
    }
}
namespace DevExpress.XtraReports.UI {
    public partial class XRControl {
        /// <summary>The control's client area, in its own coordinates.</summary>
        public System.Drawing.RectangleF ClientRectangleF { get { return new System.Drawing.RectangleF(0, 0, WidthF, HeightF); } }
    }
}
namespace DevExpress.XtraPrinting.Native {
    public static partial class RectHelper {
        /// <summary>The rectangle with its sides moved in by the given amounts.</summary>
        public static System.Drawing.RectangleF DeflateRect(System.Drawing.RectangleF rect, float left, float top, float right, float bottom) {
            return new System.Drawing.RectangleF(rect.X + left, rect.Y + top, rect.Width - left - right, rect.Height - top - bottom);
        }
    }
}
namespace DevExpress.XtraPrinting {
    /// <summary>A printed brick.</summary>
    public class Brick {
        public System.Drawing.RectangleF Rect { get; set; }
        public object Value { get; set; }
    }
    /// <summary>A brick that holds other bricks.</summary>
    public class PanelBrick : Brick {
        readonly System.Collections.Generic.List<Brick> bricks = new System.Collections.Generic.List<Brick>();
        public System.Collections.Generic.IList<Brick> Bricks { get { return bricks; } }
    }
}
namespace DevExpress.XtraReports.UI {
    /// <summary>The levels of a table of contents, in order.</summary>
    public partial class XRTableOfContentsLevelCollection : System.Collections.ObjectModel.Collection<XRTableOfContentsLevel> { }
}
namespace DevExpress.XtraPrinting {
    public static partial class GraphicsUnitConverter {
        public static System.Drawing.Size Convert(System.Drawing.Size value, float fromDpi, float toDpi) {
            return new System.Drawing.Size((int)System.Math.Round(Convert((float)value.Width, fromDpi, toDpi)), (int)System.Math.Round(Convert((float)value.Height, fromDpi, toDpi)));
        }
    }
}
namespace DevExpress.XtraPrinting.Native {
    /// <summary>Paper sizes: the standard kinds, or a printer's named paper (in hundredths of an inch, converted to the dpi asked).</summary>
    public static class PageSizeInfo {
        static readonly System.Collections.Generic.Dictionary<System.Drawing.Printing.PaperKind, System.Drawing.Size> sizes = new System.Collections.Generic.Dictionary<System.Drawing.Printing.PaperKind, System.Drawing.Size> {
            { System.Drawing.Printing.PaperKind.Letter, new System.Drawing.Size(850, 1100) },
            { System.Drawing.Printing.PaperKind.Legal, new System.Drawing.Size(850, 1400) },
            { System.Drawing.Printing.PaperKind.Executive, new System.Drawing.Size(725, 1050) },
            { System.Drawing.Printing.PaperKind.A3, new System.Drawing.Size(1169, 1654) },
            { System.Drawing.Printing.PaperKind.A4, new System.Drawing.Size(827, 1169) },
            { System.Drawing.Printing.PaperKind.A5, new System.Drawing.Size(583, 827) },
        };
        public static System.Drawing.Size GetPageSize(System.Drawing.Printing.PaperKind paperKind, float dpi) {
            System.Drawing.Size size;
            if(!sizes.TryGetValue(paperKind, out size))
                size = sizes[System.Drawing.Printing.PaperKind.Letter];
            return GraphicsUnitConverter.Convert(size, 100f, dpi);
        }
        public static System.Drawing.Size GetPageSize(string paperName, string printerName, System.Drawing.Size defaultSize) {
            try {
                var settings = new System.Drawing.Printing.PrinterSettings();
                if(!string.IsNullOrEmpty(printerName))
                    settings.PrinterName = printerName;
                foreach(System.Drawing.Printing.PaperSize paper in settings.PaperSizes)
                    if(paper.PaperName == paperName)
                        return new System.Drawing.Size(paper.Width, paper.Height);
            } catch(System.Exception) {
            }
            return defaultSize;
        }
    }
}
namespace DevExpress.XtraReports.UI {
    public partial class XtraReport {
        /// <summary>The page size of a new report: Letter, in hundredths of an inch.</summary>
        public static readonly System.Drawing.Size DefaultPageSize = new System.Drawing.Size(850, 1100);
    }
}
