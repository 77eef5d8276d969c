// Stand-in for DevExpress (XtraCharts: indicators, custom labels and legend items, annotation positions and anchors,
// axis visibility per pane, copying a chart's settings, saving and loading its layout, appearances), written from
// 002's calls. Nothing is drawn except the small appearance previews.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts {
    // Paints a series' points by some rule (a colour per value range, per key, ...).
    public interface IColorizer { }

    public abstract partial class ChartElement : IHitTest {
        // Copies the settings (public read-write properties) that this element shares with the given one; child elements
        // stay with their owners.
        public virtual void Assign(ChartElement obj) {
            if(obj == null)
                return;
            var type = obj.GetType().IsAssignableFrom(GetType()) ? obj.GetType() : GetType().IsAssignableFrom(obj.GetType()) ? GetType() : null;
            if(type == null)
                return;
            foreach(var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if(property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0 && property.GetSetMethod() != null
                    && !typeof(ChartElement).IsAssignableFrom(property.PropertyType))
                    property.SetValue(this, property.GetValue(obj, null), null);
        }
    }
    public abstract partial class SeriesViewBase : IViewArgumentValueOptions {
        int IViewArgumentValueOptions.PointDimension { get { return ValuesCount; } }
    }
    public partial class SeriesPoint {
        // The value of the given dimension as the series shows it: a date on a date-time value scale, else a number.
        public string GetValueString(int dimension) {
            if(IsEmpty || dimension < 0 || dimension >= Values.Length)
                return string.Empty;
            var series = Owner as SeriesBase;
            if(series != null && series.ValueScaleType == ScaleType.DateTime)
                return DateTimeValues[dimension].ToString();
            return Values[dimension].ToString(System.Globalization.CultureInfo.CurrentCulture);
        }
    }
    public partial class DataFilter {
        // The type of the filter's value: as set, else the type of its column in the series' data source.
        public Type DataType {
            get {
                if(dataType != null)
                    return dataType;
                var series = Owner as Series;
                var column = series == null || series.DataSource == null || string.IsNullOrEmpty(ColumnName) ? null
                    : new DevExpress.Data.Browsing.DataContext().GetListItemProperties(series.DataSource, string.Empty).Find(ColumnName, true);
                return column == null ? typeof(string) : column.PropertyType;
            }
            set { dataType = value; }
        }
        Type dataType;
    }
    public partial class SeriesPointCollection {
        public new Series Owner { get { return (Series)base.Owner; } }
    }
    public abstract partial class Annotation : INamedElement {
        string INamedElement.NamePrefix { get { return "Annotation"; } }
    }
    // The shape of an annotation placed at fixed coordinates on the chart.
    public class FreePosition : AnnotationShapePosition { }

    // An axis can be hidden in some panes of its diagram.
    public abstract partial class Axis2D {
        readonly Dictionary<XYDiagramPaneBase, bool> visibilityInPanes = new Dictionary<XYDiagramPaneBase, bool>();
        // Every pane of the axis' diagram with whether the axis shows in it (shown unless set otherwise).
        public IDictionary VisibilityInPanes {
            get {
                var result = new Hashtable();
                var diagram = Owner as XYDiagram2D;
                if(diagram != null)
                    foreach(var pane in new XYDiagramPaneBase[] { diagram.DefaultPane }.Concat(diagram.Panes))
                        result[pane] = !visibilityInPanes.ContainsKey(pane) || visibilityInPanes[pane];
                return result;
            }
        }
        public void SetVisibilityInPane(bool visible, XYDiagramPaneBase pane) { visibilityInPanes[pane] = visible; }
    }

    public class CustomAxisLabel : ChartElementNamed {
        public CustomAxisLabel() { }
        public CustomAxisLabel(string name) : base(name) { }
    }
    public class CustomLegendItem : ChartElementNamed {
        public CustomLegendItem() { }
        public CustomLegendItem(string name) : base(name) { }
    }
    // The border drawn around a rectangular chart element.
    public class RectangularBorder : ChartElement {
        public DevExpress.Utils.DefaultBoolean Visibility { get; set; } = DevExpress.Utils.DefaultBoolean.Default;
        public Color Color { get; set; }
        public int Thickness { get; set; } = 1;
    }
    // How a chart is printed or exported.
    public class ChartOptionsPrint : ChartElement { }
    // A named look of a chart: the palette it paints with (empty: the chart's own).
    public class ChartAppearance {
        public ChartAppearance(string name, string paletteName) { Name = name; PaletteName = paletteName; }
        public string Name { get; private set; }
        public string PaletteName { get; private set; }
        public string DisplayName { get { return Name; } }
    }

    // The small preview of an appearance: bars in the palette's colours (all in one colour when a colour number is given).
    public static class AppearanceImageHelper {
        public static Image CreateImage(ViewType viewType, ChartAppearance appearance, Palette palette, int colorIndex) {
            var bmp = new Bitmap(77, 47);
            using(var g = Graphics.FromImage(bmp)) {
                g.Clear(Color.White);
                int count = Math.Max(1, palette == null ? 0 : palette.Count);
                int bars = 4, width = 77 / (bars * 2 + 1);
                for(int i = 0; i < bars; i++) {
                    int entry = colorIndex > 0 ? colorIndex - 1 : i;
                    var color = palette == null || palette.Count == 0 ? Color.Gray : palette[entry % count].Color;
                    int height = 10 + 8 * (i + 1);
                    using(var brush = new SolidBrush(color))
                        g.FillRectangle(brush, width * (2 * i + 1), 47 - height, width, height);
                }
            }
            return bmp;
        }
    }

    // The series points editor edits the points of a series that holds its own points (one not bound to data).
    public class SeriesEditorIsEnabledConverter : System.Windows.Data.IValueConverter {
        internal static bool HoldsOwnPoints(object value) {
            var series = value as Series;
            return series != null && series.DataSource == null && string.IsNullOrEmpty(series.ArgumentDataMember);
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) { return HoldsOwnPoints(value); }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) { throw new NotSupportedException(); }
    }
    // Where the points grid shows its new-item row: at the bottom while the series holds its own points, else none.
    public class SeriesEditorAddNewItemPositionConverter : System.Windows.Data.IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            var position = SeriesEditorIsEnabledConverter.HoldsOwnPoints(value) ? "Bottom" : "None";
            return targetType != null && targetType.IsEnum ? Enum.Parse(targetType, position) : position;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) { throw new NotSupportedException(); }
    }
    // Indicators a series can show: trend lines, price lines, moving averages, oscillators, trend indicators, error bars.
    public class TrendLine : Indicator { }
    public class RegressionLine : Indicator { }
    public class MedianPrice : Indicator { }
    public class TypicalPrice : Indicator { }
    public class WeightedClose : Indicator { }
    public class SimpleMovingAverage : Indicator { }
    public class ExponentialMovingAverage : Indicator { }
    public class TriangularMovingAverage : Indicator { }
    public class WeightedMovingAverage : Indicator { }
    public class TripleExponentialMovingAverageTema : Indicator { }
    public class AverageTrueRange : Indicator { }
    public class ChaikinsVolatility : Indicator { }
    public class CommodityChannelIndex : Indicator { }
    public class DetrendedPriceOscillator : Indicator { }
    public class MovingAverageConvergenceDivergence : Indicator { }
    public class RateOfChange : Indicator { }
    public class RelativeStrengthIndex : Indicator { }
    public class WilliamsR : Indicator { }
    public class BollingerBands : Indicator { }
    public class MassIndex : Indicator { }
    public class StandardDeviation : Indicator { }
    public class FixedValueErrorBars : Indicator { }
    public class PercentageErrorBars : Indicator { }
    public class StandardDeviationErrorBars : Indicator { }
    public class StandardErrorBars : Indicator { }
    public class DataSourceBasedErrorBars : Indicator { }
}

namespace DevExpress.XtraCharts.Native {
    // An element the chart can hot-track.
    public interface IHitTest { }
    public interface INamedElement {
        string NamePrefix { get; }
    }
    public interface IViewArgumentValueOptions {
        // How many values a point of the view holds.
        int PointDimension { get; }
    }
    // A series point chosen as an annotation's anchor.
    public class AnchorPointSeriesPointItem {
        public AnchorPointSeriesPointItem(SeriesPoint point) { Point = point; }
        public SeriesPoint Point { get; private set; }
    }

    // Whether a data field suits a scale: numbers for a numerical scale, dates for a date-time one, anything for a
    // qualitative or automatic one. The member is "List.Field" (or "Field"); a field the source lacks is accepted only
    // when acceptUnknownMember is set.
    public static class BindingHelper {
        public static bool CheckDataMember(DevExpress.Data.Browsing.DataContext dataContext, object dataSource, string dataMember, ScaleType scaleType, bool acceptUnknownMember) {
            if(scaleType == ScaleType.Auto || scaleType == ScaleType.Qualitative)
                return true;
            var member = dataMember ?? string.Empty;
            int dot = member.LastIndexOf('.');
            var property = dataContext == null ? null : dataContext.GetListItemProperties(dataSource, dot < 0 ? string.Empty : member.Substring(0, dot)).Find(member.Substring(dot + 1), false);
            if(property == null)
                return acceptUnknownMember;
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            if(scaleType == ScaleType.DateTime)
                return type == typeof(DateTime) || type == typeof(DateTimeOffset);
            switch(Type.GetTypeCode(type)) {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16: case TypeCode.Int32: case TypeCode.UInt32:
                case TypeCode.Int64: case TypeCode.UInt64: case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }
    }

    // The shape positions and anchor points an annotation can take.
    public static class AnnotationHelper {
        public static AnnotationShapePosition CreateFreePosition(Annotation annotation, Chart chart) { return new FreePosition { Owner = annotation }; }
        public static AnnotationShapePosition CreateRelativePosition(Annotation annotation) { return new RelativePosition { Owner = annotation }; }
        public static AnnotationAnchorPoint CreateChartAnchorPoint(Annotation annotation, Chart chart) { return new ChartAnchorPoint { Owner = annotation }; }
        // Anchored to the first pane of the chart's diagram (the default one).
        public static AnnotationAnchorPoint CreatePaneAnchorPoint(Annotation annotation, Chart chart) {
            var diagram = chart == null ? null : chart.Diagram as XYDiagram2D;
            return new PaneAnchorPoint { Owner = annotation, Pane = diagram == null ? null : diagram.DefaultPane };
        }
        // Panes exist on XY diagrams only; a series point exists only in an annotation that a chart holds.
        public static bool IsPaneAnchorPointSupported(Annotation annotation) {
            var chart = annotation == null ? null : annotation.FindOwnerChart();
            return chart != null && chart.Diagram is XYDiagram2D;
        }
        public static bool IsSeriesPointAnchorPointSupported(Annotation annotation) {
            return annotation != null && annotation.FindOwnerChart() != null;
        }
    }

    public partial class Chart {
        public ChartOptionsPrint OptionsPrint { get { return optionsPrint ?? (optionsPrint = new ChartOptionsPrint { Owner = this }); } }
        ChartOptionsPrint optionsPrint;
        // Copies the other chart's settings, its series, titles and diagram.
        public override void Assign(ChartElement obj) {
            base.Assign(obj);
            var chart = obj as Chart;
            if(chart == null)
                return;
            Series.Clear();
            foreach(Series series in chart.Series)
                Series.Add((Series)series.Clone());
            Titles.Clear();
            foreach(ChartTitle title in chart.Titles)
                Titles.Add((ChartTitle)title.Clone());
            Diagram = chart.Diagram == null ? null : (Diagram)chart.Diagram.Clone();
        }
        // The layout: the chart's look and its series (name and view kind), as XML.
        public void SaveLayout(Stream stream) {
            new XElement("Chart",
                new XAttribute("AppearanceName", AppearanceName ?? string.Empty),
                new XAttribute("PaletteName", PaletteName ?? string.Empty),
                Series.Cast<Series>().Select(s => new XElement("Series", new XAttribute("Name", s.Name ?? string.Empty), new XAttribute("View", SeriesViewFactory.GetViewType(s.View)))))
                .Save(stream);
        }
        public void LoadLayout(Stream stream) {
            var root = XElement.Load(stream);
            AppearanceName = (string)root.Attribute("AppearanceName");
            PaletteName = (string)root.Attribute("PaletteName");
            Series.Clear();
            foreach(var s in root.Elements("Series"))
                Series.Add(new Series((string)s.Attribute("Name"), (ViewType)Enum.Parse(typeof(ViewType), (string)s.Attribute("View"))));
        }
    }
}

namespace DevExpress.XtraReports.UI {
    using DevExpress.XtraCharts;
    public partial class XRChart {
        public string AppearanceName { get { return Chart.AppearanceName; } set { Chart.AppearanceName = value; } }
        // The appearances the chart can take.
        public IEnumerable<ChartAppearance> AppearanceRepository { get { return new[] { new ChartAppearance("Default", string.Empty) }; } }
        // Makes the chart behave as on a design surface though it belongs to no designer.
        public bool EnableFakeDesignMode { get; set; }
    }
}
