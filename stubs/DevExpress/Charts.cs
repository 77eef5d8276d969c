// Stand-in for DevExpress (XtraCharts chart model: elements, series, points, views, annotations, indicators, diagrams,
// axes, palettes), written from 002's calls. The model holds the objects the designer edits and knows their owners;
// nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts {
    public enum ViewType {
        Bar, StackedBar, FullStackedBar, SideBySideStackedBar, SideBySideFullStackedBar, Pie, Doughnut, NestedDoughnut, Funnel,
        Point, Bubble, Line, StackedLine, FullStackedLine, StepLine, Spline, ScatterLine, SwiftPlot, Area, StepArea, SplineArea,
        StackedArea, StackedStepArea, StackedSplineArea, FullStackedArea, FullStackedStepArea, FullStackedSplineArea, RangeArea,
        RadarPoint, RadarLine, ScatterRadarLine, RadarArea, RadarRangeArea, PolarPoint, PolarLine, ScatterPolarLine, PolarArea,
        PolarRangeArea, Stock, CandleStick, SideBySideRangeBar, RangeBar, SideBySideGantt, Gantt, Bar3D, StackedBar3D,
        FullStackedBar3D, ManhattanBar, SideBySideStackedBar3D, SideBySideFullStackedBar3D, Pie3D, Doughnut3D, Funnel3D, Line3D,
        StackedLine3D, FullStackedLine3D, StepLine3D, Area3D, StackedArea3D, FullStackedArea3D, StepArea3D, Spline3D, SplineArea3D,
        StackedSplineArea3D, FullStackedSplineArea3D, RangeArea3D,
    }
    public enum ScaleType { Qualitative, Numerical, DateTime, Auto }
    public enum FibonacciIndicatorKind { FibonacciArcs, FibonacciFans, FibonacciRetracement }
    public enum ConjunctionTypes { And, Or }

    // Any part of a chart; it knows the element that owns it, up to the chart.
    public abstract partial class ChartElement : ICloneable, IOwnedElement {
        public ChartElement Owner { get; internal set; }
        IOwnedElement IOwnedElement.Owner { get { return Owner; } }
        IChartContainer IOwnedElement.ChartContainer { get { var chart = FindOwnerChart(); return chart == null ? null : chart.Container; } }
        public Chart FindOwnerChart() {
            for(var e = this; e != null; e = e.Owner)
                if(e is Chart)
                    return (Chart)e;
            return null;
        }
        /// <summary>
        /// MemberwiseClone copies reference fields as they are, so a clone made here shares its
        /// collections (points, indicators, titles, annotations) and sub-elements with the
        /// original. XtraCharts instead builds a new element and copies the settings into it.
        /// </summary>
        protected virtual ChartElement CreateObjectForClone() { return (ChartElement)MemberwiseClone(); }
        public virtual object Clone() {
            var clone = CreateObjectForClone();
            clone.Owner = null;
            return clone;
        }
    }
    public abstract class ChartElementNamed : ChartElement {
        protected ChartElementNamed() { }
        protected ChartElementNamed(string name) { Name = name; }
        public string Name { get; set; }
        public override string ToString() { return Name ?? string.Empty; }
    }

    // A list of chart elements; each added element gets the list's owner.
    public abstract class ChartCollectionBase : CollectionBase {
        protected ChartCollectionBase() { }
        protected ChartCollectionBase(ChartElement owner) { Owner = owner; }
        public ChartElement Owner { get; internal set; }
        public int IndexOf(ChartElement element) { return List.IndexOf(element); }
        public bool Contains(ChartElement element) { return List.Contains(element); }
        protected override void OnInsertComplete(int index, object value) {
            base.OnInsertComplete(index, value);
            ((ChartElement)value).Owner = Owner;
        }
        protected override void OnRemoveComplete(int index, object value) {
            base.OnRemoveComplete(index, value);
            ((ChartElement)value).Owner = null;
        }
        protected override void OnValidate(object value) {
            if(!(value is ChartElement)) throw new ArgumentException("value");
        }
        public void Swap(int index1, int index2) {
            var first = InnerList[index1];
            InnerList[index1] = InnerList[index2];
            InnerList[index2] = first;
        }
    }
    public abstract class ChartElementNamedCollection : ChartCollectionBase {
        protected ChartElementNamedCollection() { }
        protected ChartElementNamedCollection(ChartElement owner) : base(owner) { }
        // A new element's name: the element kind followed by a number.
        public string GenerateName() { return GenerateName(NamePrefix); }
        protected abstract string NamePrefix { get; }
        // The prefix followed by the first number that no element's name uses yet.
        public string GenerateName(string prefix) {
            var names = new HashSet<string>(InnerList.OfType<ChartElementNamed>().Select(x => x.Name));
            for(int i = 1; ; i++)
                if(!names.Contains(prefix + i))
                    return prefix + i;
        }
    }
    // A typed list of chart elements.
    public abstract class ChartElementCollection<T> : ChartElementNamedCollection, IEnumerable<T> where T : ChartElement {
        protected ChartElementCollection() { }
        protected ChartElementCollection(ChartElement owner) : base(owner) { }
        public T this[int index] { get { return (T)List[index]; } }
        protected override string NamePrefix { get { return typeof(T).Name + " "; } }
        public int Add(T item) { return List.Add(item); }
        public void AddRange(T[] items) { foreach(var item in items) Add(item); }
        public void Insert(int index, T item) { List.Insert(index, item); }
        public void Remove(T item) { List.Remove(item); }
        public T[] ToArray() { return InnerList.Cast<T>().ToArray(); }
        IEnumerator<T> IEnumerable<T>.GetEnumerator() { return InnerList.Cast<T>().GetEnumerator(); }
    }

    // Series views: each kind belongs to one kind of diagram.
    public abstract partial class SeriesViewBase : ChartElement {
        internal ViewType ViewType { get; set; }
        public abstract Type DiagramType { get; }
        // How many values a point of this view holds, and what each is called.
        public int ValuesCount { get { return ValueCaptions.Length; } }
        public string GetValueCaption(int index) { return ValueCaptions[index]; }
        string[] ValueCaptions {
            get {
                if(ViewType == ViewType.Stock || ViewType == ViewType.CandleStick) return new[] { "Low", "High", "Open", "Close" };
                if(ViewType == ViewType.Bubble) return new[] { "Value", "Weight" };
                var name = ViewType.ToString();
                if(name.Contains("Range") || name.Contains("Gantt")) return new[] { "Value 1", "Value 2" };
                return new[] { "Value" };
            }
        }
    }
    public abstract class XYDiagram2DSeriesViewBase : SeriesViewBase {
        protected XYDiagram2DSeriesViewBase() { Indicators = new IndicatorCollection(this); }
        public IndicatorCollection Indicators { get; private set; }
    }
    public abstract class SwiftPlotSeriesViewBase : SeriesViewBase {
        public override Type DiagramType { get { return typeof(SwiftPlotDiagram); } }
    }
    public abstract class SimpleDiagramSeriesViewBase : SeriesViewBase {
        protected SimpleDiagramSeriesViewBase() { Titles = new SeriesTitleCollection(this); }
        public SeriesTitleCollection Titles { get; private set; }
    }
    public abstract class SeriesView3DBase : SeriesViewBase { }
    public abstract class RadarSeriesViewBase : SeriesViewBase { }
    public class XYSeriesView : XYDiagram2DSeriesViewBase {
        public override Type DiagramType { get { return ViewType == ViewType.Gantt || ViewType == ViewType.SideBySideGantt ? typeof(GanttDiagram) : typeof(XYDiagram); } }
    }
    public class SwiftPlotSeriesView : SwiftPlotSeriesViewBase { }
    public class SimpleSeriesView : SimpleDiagramSeriesViewBase {
        public override Type DiagramType {
            get { return ViewType == ViewType.Funnel3D ? typeof(FunnelDiagram3D) : ViewType == ViewType.Pie3D || ViewType == ViewType.Doughnut3D ? typeof(SimpleDiagram3D) : typeof(SimpleDiagram); }
        }
    }
    public class XYSeriesView3D : SeriesView3DBase {
        public override Type DiagramType { get { return typeof(XYDiagram3D); } }
    }
    public class RadarSeriesView : RadarSeriesViewBase {
        public override Type DiagramType { get { return ViewType.ToString().Contains("Polar") ? typeof(PolarDiagram) : typeof(RadarDiagram); } }
    }

    public abstract class SeriesLabelBase : ChartElement { }
    public class SeriesLabel : SeriesLabelBase { }

    public class SeriesBase : ChartElementNamed {
        SeriesViewBase view;
        SeriesLabelBase label;
        public SeriesBase() {
            View = SeriesViewFactory.CreateInstance(SeriesViewFactory.DefaultViewType);
            Label = new SeriesLabel();
        }
        public SeriesViewBase View {
            get { return view; }
            set { view = value; if(value != null) value.Owner = this; }
        }
        public SeriesLabelBase Label {
            get { return label; }
            set { label = value; if(value != null) value.Owner = this; }
        }
        public DefaultBoolean LabelsVisibility { get; set; } = DefaultBoolean.Default;
        public bool ActualLabelsVisibility { get { return LabelsVisibility == DefaultBoolean.True; } }
        public bool Visible { get; set; } = true;
        public ScaleType ArgumentScaleType { get; set; } = ScaleType.Auto;
        // Auto reads the arguments as they come: as text.
        public ScaleType ActualArgumentScaleType { get { return ArgumentScaleType == ScaleType.Auto ? ScaleType.Qualitative : ArgumentScaleType; } }
        public ScaleType ValueScaleType { get; set; } = ScaleType.Numerical;
        public string ArgumentDataMember { get; set; }
        public ValueDataMemberCollection ValueDataMembers { get; } = new ValueDataMemberCollection();
        public string ColorDataMember { get; set; }
        public string ToolTipHintDataMember { get; set; }
        public string SummaryFunction { get; set; }
        public IColorizer Colorizer { get; set; }
        public bool ShowInLegend { get; set; } = true;
        public DataFilterCollection DataFilters { get { return dataFilters ?? (dataFilters = new DataFilterCollection(this)); } }
        DataFilterCollection dataFilters;
    }
    // A condition a series' data rows must meet: a column compared with a value.
    public partial class DataFilter : ChartElement {
        public string ColumnName { get; set; }
        public object Value { get; set; }
    }
    public class XRDataFilter : DataFilter { }
    public partial class DataFilterCollection : ChartElementCollection<DataFilter> {
        public DataFilterCollection(ChartElement owner) : base(owner) { }
        public ConjunctionTypes ConjunctionMode { get; set; }
    }
    public class ValueDataMemberCollection : System.Collections.ObjectModel.Collection<string> {
        public void AddRange(string[] members) { foreach(var m in members) Add(m); }
    }
    public class SeriesTemplate : SeriesBase { }
    public class Series : SeriesBase {
        public Series() : this(string.Empty, SeriesViewFactory.DefaultViewType) { }
        public Series(string name, ViewType viewType) {
            Name = name;
            View = SeriesViewFactory.CreateInstance(viewType);
            Points = new SeriesPointCollection(this);
        }
        public object DataSource { get; set; }
        public bool IsAutoCreated { get; internal set; }
        public SeriesPointCollection Points { get; private set; }
    }
    public partial class SeriesPoint : ChartElement {
        public SeriesPoint() { Values = new double[0]; Annotations = new AnnotationCollection(this); }
        public SeriesPoint(object argument, params double[] values) : this() {
            Argument = argument == null ? null : Convert.ToString(argument, System.Globalization.CultureInfo.InvariantCulture);
            Values = values ?? new double[0];
        }
        public string Argument { get; set; }
        public double[] Values { get { return values; } set { values = value; isEmpty = false; } }
        double[] values;
        public DateTime[] DateTimeValues {
            get { return Values.Select(DateTime.FromOADate).ToArray(); }
            set { Values = value.Select(x => x.ToOADate()).ToArray(); }
        }
        // Empty: the point shows no value (it keeps its value slots); setting values makes it non-empty again.
        public bool IsEmpty { get { return isEmpty || Values.Length == 0; } set { isEmpty = value; } }
        bool isEmpty;
        public Color Color { get; set; }
        public string ToolTipHint { get; set; }
        public object Tag { get; set; }
        public AnnotationCollection Annotations { get; private set; }
    }
    public partial class SeriesPointCollection : ChartElementCollection<SeriesPoint> {
        public SeriesPointCollection(Series owner) : base(owner) { }
    }
    public class SeriesCollection : ChartElementCollection<Series> {
        public SeriesCollection(ChartElement owner) : base(owner) { }
        public bool IsBlocked { get; set; }
    }

    public class Legend : ChartElementNamed {
        public Legend() { }
        public Legend(string name) : base(name) { }
        public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
    }
    public class LegendCollection : ChartElementCollection<Legend> {
        public LegendCollection(ChartElement owner) : base(owner) { }
    }
    public abstract class Title : ChartElement {
        public string Text { get; set; }
        public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
        public override string ToString() { return Text ?? string.Empty; }
    }
    public class ChartTitle : Title { }
    public class SeriesTitle : Title { }
    public partial class ChartTitleCollection : ChartElementCollection<ChartTitle> {
        public ChartTitleCollection(ChartElement owner) : base(owner) { }
    }
    public class SeriesTitleCollection : ChartElementCollection<SeriesTitle> {
        public SeriesTitleCollection(ChartElement owner) : base(owner) { }
    }

    public abstract class AnnotationAnchorPoint : ChartElement { }
    public class ChartAnchorPoint : AnnotationAnchorPoint { }
    public class PaneAnchorPoint : AnnotationAnchorPoint {
        public XYDiagramPaneBase Pane { get; set; }
    }
    public class SeriesPointAnchorPoint : AnnotationAnchorPoint {
        public SeriesPoint SeriesPoint { get; set; }
    }
    public abstract class AnnotationShapePosition : ChartElement { }
    public class RelativePosition : AnnotationShapePosition { }
    public abstract partial class Annotation : ChartElementNamed {
        AnnotationAnchorPoint anchorPoint;
        protected Annotation() { AnchorPoint = new ChartAnchorPoint(); ShapePosition = new RelativePosition(); }
        protected Annotation(string name) : this() { Name = name; }
        public bool Visible { get; set; } = true;
        public AnnotationAnchorPoint AnchorPoint {
            get { return anchorPoint; }
            set { anchorPoint = value; if(value != null) value.Owner = this; }
        }
        public AnnotationShapePosition ShapePosition { get; set; }
    }
    public class TextAnnotation : Annotation {
        public TextAnnotation() { }
        public TextAnnotation(string name) : base(name) { }
        public string Text { get; set; }
    }
    public class ImageAnnotation : Annotation {
        public ImageAnnotation() { }
        public ImageAnnotation(string name) : base(name) { }
        public Image Image { get; set; }
    }
    public class AnnotationCollection : ChartElementCollection<Annotation>, IAnnotationCollection {
        public AnnotationCollection(ChartElement owner) : base(owner) { }
        Annotation IAnnotationCollection.this[int index] { get { return this[index]; } }
        void IAnnotationCollection.Add(Annotation annotation) { Add(annotation); }
        void IAnnotationCollection.Remove(Annotation annotation) { Remove(annotation); }
    }
    // All annotations of a chart, wherever they are anchored.
    public class AnnotationRepository : ChartElementCollection<Annotation> {
        public AnnotationRepository(ChartElement owner) : base(owner) { }
    }

    public abstract class Indicator : ChartElementNamed {
        public bool Visible { get; set; } = true;
        public string IndicatorName { get { return GetType().Name; } }
    }
    public class FibonacciIndicator : Indicator {
        public FibonacciIndicator() { }
        public FibonacciIndicator(FibonacciIndicatorKind kind) { Kind = kind; }
        public FibonacciIndicatorKind Kind { get; set; }
    }
    public class IndicatorCollection : ChartElementCollection<Indicator> {
        public IndicatorCollection(ChartElement owner) : base(owner) { }
    }

    public class ConstantLine : ChartElementNamed {
        public bool Visible { get; set; } = true;
    }
    public class Strip : ChartElementNamed {
        public bool Visible { get; set; } = true;
    }
    public class ScaleBreak : ChartElementNamed {
        public bool Visible { get; set; } = true;
    }
    public class ConstantLineCollection : ChartElementCollection<ConstantLine> {
        public ConstantLineCollection(ChartElement owner) : base(owner) { }
    }
    public partial class StripCollection : ChartElementCollection<Strip> {
        public StripCollection(ChartElement owner) : base(owner) { }
    }
    public partial class ScaleBreakCollection : ChartElementCollection<ScaleBreak> {
        public ScaleBreakCollection(ChartElement owner) : base(owner) { }
    }

    public abstract partial class Axis2D : ChartElementNamed {
        protected Axis2D() { ConstantLines = new ConstantLineCollection(this); Strips = new StripCollection(this); }
        public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
        public ConstantLineCollection ConstantLines { get; private set; }
        public StripCollection Strips { get; private set; }
    }
    public abstract class Axis : Axis2D {
        protected Axis() { ScaleBreaks = new ScaleBreakCollection(this); }
        public ScaleBreakCollection ScaleBreaks { get; private set; }
    }
    public class AxisX : Axis { }
    public class AxisY : Axis { }
    public class SecondaryAxisX : AxisX { }
    public class SecondaryAxisY : AxisY { }
    public abstract class SwiftPlotDiagramAxis : Axis2D { }
    public partial class SwiftPlotDiagramAxisX : SwiftPlotDiagramAxis { }
    public partial class SwiftPlotDiagramAxisY : SwiftPlotDiagramAxis { }
    public class SwiftPlotDiagramSecondaryAxisX : SwiftPlotDiagramAxisX {
        public SwiftPlotDiagramSecondaryAxisX() { }
        public SwiftPlotDiagramSecondaryAxisX(string name) { Name = name; }
    }
    public class SwiftPlotDiagramSecondaryAxisY : SwiftPlotDiagramAxisY {
        public SwiftPlotDiagramSecondaryAxisY() { }
        public SwiftPlotDiagramSecondaryAxisY(string name) { Name = name; }
    }
    public class RadarAxisX : ChartElementNamed { }
    public class RadarAxisY : ChartElementNamed {
        public bool Visible { get; set; } = true;
    }
    public class Axis3D : ChartElementNamed { }
    public class AxisX3D : Axis3D { }
    public class AxisY3D : Axis3D { }
    public partial class SecondaryAxisXCollection : ChartElementCollection<SecondaryAxisX> {
        public SecondaryAxisXCollection(ChartElement owner) : base(owner) { }
    }
    public partial class SecondaryAxisYCollection : ChartElementCollection<SecondaryAxisY> {
        public SecondaryAxisYCollection(ChartElement owner) : base(owner) { }
    }
    public class SwiftPlotDiagramSecondaryAxisXCollection : ChartElementCollection<SwiftPlotDiagramSecondaryAxisX> {
        public SwiftPlotDiagramSecondaryAxisXCollection(ChartElement owner) : base(owner) { }
    }
    public class SwiftPlotDiagramSecondaryAxisYCollection : ChartElementCollection<SwiftPlotDiagramSecondaryAxisY> {
        public SwiftPlotDiagramSecondaryAxisYCollection(ChartElement owner) : base(owner) { }
    }

    public abstract class XYDiagramPaneBase : ChartElementNamed {
        protected XYDiagramPaneBase() { Annotations = new AnnotationCollection(this); }
        public bool Visible { get; set; } = true;
        public AnnotationCollection Annotations { get; private set; }
    }
    public class XYDiagramPane : XYDiagramPaneBase {
        public XYDiagramPane() { }
        public XYDiagramPane(string name) { Name = name; }
    }
    public class XYDiagramDefaultPane : XYDiagramPaneBase { }
    public partial class XYDiagramPaneCollection : ChartElementCollection<XYDiagramPane> {
        public XYDiagramPaneCollection(ChartElement owner) : base(owner) { }
    }

    // Diagrams: the plot area a chart draws its series on.
    public abstract class Diagram : ChartElement {
        protected virtual bool Contains(object obj) { return false; }
        protected virtual INativeGraphics CreateNativeGraphics(Graphics gr, IntPtr hDC, Rectangle bounds, Rectangle windowsBounds) { return null; }
    }
    public interface IXYDiagram2D {
        Axis2D AxisX { get; }
        Axis2D AxisY { get; }
        ChartCollectionBase SecondaryAxesX { get; }
        ChartCollectionBase SecondaryAxesY { get; }
    }
    public abstract class XYDiagram2D : Diagram, IXYDiagram2D {
        protected XYDiagram2D() {
            DefaultPane = new XYDiagramDefaultPane { Owner = this };
            Panes = new XYDiagramPaneCollection(this);
        }
        public XYDiagramDefaultPane DefaultPane { get; private set; }
        public XYDiagramPaneCollection Panes { get; private set; }
        protected abstract Axis2D AxisX2D { get; }
        protected abstract Axis2D AxisY2D { get; }
        protected abstract ChartCollectionBase SecondaryAxesX2D { get; }
        protected abstract ChartCollectionBase SecondaryAxesY2D { get; }
        Axis2D IXYDiagram2D.AxisX { get { return AxisX2D; } }
        Axis2D IXYDiagram2D.AxisY { get { return AxisY2D; } }
        ChartCollectionBase IXYDiagram2D.SecondaryAxesX { get { return SecondaryAxesX2D; } }
        ChartCollectionBase IXYDiagram2D.SecondaryAxesY { get { return SecondaryAxesY2D; } }
    }
    public class XYDiagram : XYDiagram2D {
        public XYDiagram() {
            AxisX = new AxisX { Owner = this };
            AxisY = new AxisY { Owner = this };
            SecondaryAxesX = new SecondaryAxisXCollection(this);
            SecondaryAxesY = new SecondaryAxisYCollection(this);
        }
        public AxisX AxisX { get; private set; }
        public AxisY AxisY { get; private set; }
        public SecondaryAxisXCollection SecondaryAxesX { get; private set; }
        public SecondaryAxisYCollection SecondaryAxesY { get; private set; }
        protected override Axis2D AxisX2D { get { return AxisX; } }
        protected override Axis2D AxisY2D { get { return AxisY; } }
        protected override ChartCollectionBase SecondaryAxesX2D { get { return SecondaryAxesX; } }
        protected override ChartCollectionBase SecondaryAxesY2D { get { return SecondaryAxesY; } }
    }
    public class GanttDiagram : XYDiagram { }
    public class SwiftPlotDiagram : XYDiagram2D {
        public SwiftPlotDiagram() {
            AxisX = new SwiftPlotDiagramAxisX { Owner = this };
            AxisY = new SwiftPlotDiagramAxisY { Owner = this };
            SecondaryAxesX = new SwiftPlotDiagramSecondaryAxisXCollection(this);
            SecondaryAxesY = new SwiftPlotDiagramSecondaryAxisYCollection(this);
        }
        public SwiftPlotDiagramAxisX AxisX { get; private set; }
        public SwiftPlotDiagramAxisY AxisY { get; private set; }
        public SwiftPlotDiagramSecondaryAxisXCollection SecondaryAxesX { get; private set; }
        public SwiftPlotDiagramSecondaryAxisYCollection SecondaryAxesY { get; private set; }
        protected override Axis2D AxisX2D { get { return AxisX; } }
        protected override Axis2D AxisY2D { get { return AxisY; } }
        protected override ChartCollectionBase SecondaryAxesX2D { get { return SecondaryAxesX; } }
        protected override ChartCollectionBase SecondaryAxesY2D { get { return SecondaryAxesY; } }
    }
    public abstract class Diagram3D : Diagram { }
    public class XYDiagram3D : Diagram3D {
        public XYDiagram3D() { AxisX = new AxisX3D { Owner = this }; AxisY = new AxisY3D { Owner = this }; }
        public AxisX3D AxisX { get; private set; }
        public AxisY3D AxisY { get; private set; }
    }
    public class SimpleDiagram : Diagram { }
    public class SimpleDiagram3D : Diagram3D { }
    public class FunnelDiagram3D : SimpleDiagram3D { }
    public class RadarDiagram : Diagram {
        public RadarDiagram() { AxisX = new RadarAxisX { Owner = this }; AxisY = new RadarAxisY { Owner = this }; }
        public RadarAxisX AxisX { get; private set; }
        public RadarAxisY AxisY { get; private set; }
    }
    public class PolarDiagram : RadarDiagram { }

    // The chart's palettes by name: the predefined ones first, then the user's.
    // The palettes a chart can use: the predefined ones first, then the user's own, kept sorted by name (the sorted list
    // holds the user's palettes only).
    public class PaletteRepository : SortedList, IPaletteRepository, IEnumerable<Palette> {
        readonly List<Palette> predefined = new List<Palette>();
        public PaletteRepository() { }
        public PaletteRepository(IEnumerable<Palette> predefinedPalettes) { predefined.AddRange(predefinedPalettes); }
        public int PredefinedCount { get { return predefined.Count; } }
        IEnumerable<Palette> All { get { return predefined.Concat(Values.Cast<Palette>()); } }
        public string[] PaletteNames { get { return All.Select(x => x.Name).ToArray(); } }
        public Palette this[string name] { get { return predefined.FirstOrDefault(x => x.Name == name) ?? (Palette)base[name]; } }
        public bool ContainsKey(string name) { return this[name] != null; }
        public bool ContainsValue(Palette palette) { return All.Contains(palette); }
        // Indices count the user's palettes only.
        public int IndexOfKey(string name) { return base.IndexOfKey(name); }
        public int IndexOfValue(Palette palette) { return All.ToList().IndexOf(palette); }
        public void RegisterPalette(Palette palette) {
            if(ContainsKey(palette.Name)) throw new ArgumentException("A palette named " + palette.Name + " already exists.");
            Add(palette.Name, palette);
        }
        public void Remove(Palette palette) { base.RemoveAt(base.IndexOfValue(palette)); }
        public void CopyTo(Palette[] array, int arrayIndex) { All.ToList().CopyTo(array, arrayIndex); }
        public new IEnumerator<Palette> GetEnumerator() { return All.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    // A named list of colours; predefined palettes cannot be edited.
    public class PaletteEntry : ICloneable {
        public PaletteEntry() { }
        public PaletteEntry(Color color) { Color = color; }
        public Color Color { get; set; }
        public object Clone() { return new PaletteEntry(Color); }
        public Func<PaletteEntry> StoreValue() { var copy = (PaletteEntry)Clone(); return () => copy; }
    }
    public interface IPalette : IList {
        string Name { get; }
        void SetName(string name);
        void SetDisplayName(string displayName);
        void AddDefaultColorIfEmpty();
    }
    public class Palette : CollectionBase, IPalette, ICloneable {
        public static readonly Color EmptyPaletteColor = Color.Empty;
        public Palette(string name) : this(name, false) { }
        public Palette(string name, bool predefined) { Name = name; Predefined = predefined; }
        public string Name { get; internal set; }
        public string DisplayName { get { return displayName ?? Name; } }
        string displayName;
        void IPalette.SetName(string name) { Name = name; }
        void IPalette.SetDisplayName(string value) { displayName = value; }
        public bool Predefined { get; private set; }
        public bool IsEmpty { get { return Count == 0; } }
        public PaletteEntry this[int index] { get { return (PaletteEntry)List[index]; } }
        public int Add(PaletteEntry entry) { return List.Add(entry); }
        public void AddDefaultColorIfEmpty() {
            if(IsEmpty) Add(new PaletteEntry(EmptyPaletteColor));
        }
        protected override void OnValidate(object value) {
            if(!(value is PaletteEntry)) throw new ArgumentException("value");
        }
        public object Clone() {
            var palette = new Palette(Name);
            foreach(PaletteEntry entry in this) palette.Add((PaletteEntry)entry.Clone());
            return palette;
        }
        public override string ToString() { return Name; }
    }
}

namespace DevExpress.XtraCharts.Native {
    using DevExpress.XtraCharts;

    public interface IOwnedElement {
        IOwnedElement Owner { get; }
        IChartContainer ChartContainer { get; }
    }
    // What holds a chart: the report's chart control.
    public interface IChartContainer {
        Chart Chart { get; }
    }
    public interface IAnnotationCollection {
        ChartElement Owner { get; }
        Annotation this[int index] { get; }
        void Add(Annotation annotation);
        void Remove(Annotation annotation);
        void Swap(int index1, int index2);
    }
    // An element the user drags to move an annotation.
    public interface IAnnotationDragElement { }
    public interface INativeGraphics { }

    // The chart itself: series, diagram, legends, titles, annotations and palettes.
    public partial class Chart : ChartElement {
        Diagram diagram;
        public Chart(IChartContainer container) {
            Container = container;
            Series = new SeriesCollection(this);
            SeriesTemplate = new SeriesTemplate { Owner = this };
            Legend = new Legend { Owner = this, Name = "Default Legend" };
            Legends = new LegendCollection(this);
            Titles = new ChartTitleCollection(this);
            Annotations = new AnnotationCollection(this);
            AnnotationRepository = new AnnotationRepository(this);
            // Both palette repositories start with no predefined palettes here, so PredefinedCount
            // is 0 and a name lookup finds only palettes registered later. In XtraCharts the
            // chart's palette repository comes filled with its built-in palettes.
            PaletteRepository = new PaletteRepository();
            IndicatorsPaletteRepository = new PaletteRepository();
            Diagram = new XYDiagram();
            HitTestController = new HitTestController();
            ViewController = new ChartViewController();
        }
        public IChartContainer Container { get; private set; }
        public Diagram Diagram {
            get { return diagram; }
            set { diagram = value; if(value != null) value.Owner = this; }
        }
        public SeriesCollection Series { get; private set; }
        public SeriesTemplate SeriesTemplate { get; private set; }
        public Legend Legend { get; private set; }
        public LegendCollection Legends { get; private set; }
        public ChartTitleCollection Titles { get; private set; }
        public AnnotationCollection Annotations { get; private set; }
        public AnnotationRepository AnnotationRepository { get; private set; }
        public PaletteRepository PaletteRepository { get; private set; }
        public PaletteRepository IndicatorsPaletteRepository { get; private set; }
        public string PaletteName { get; set; }
        public string IndicatorsPaletteName { get; set; }
        public int PaletteBaseColorNumber { get; set; }
        public string AppearanceName { get; set; }
        public SummaryFunctionsStorage SummaryFunctions { get; } = new SummaryFunctionsStorage();
        public HitTestController HitTestController { get; private set; }
        public ChartViewController ViewController { get; private set; }
        public ChartDataContainer DataContainer { get; } = new ChartDataContainer();
        public AnnotationNavigation AnnotationNavigation { get; } = new AnnotationNavigation();
        /// <summary>
        /// Always false, because this stub never animates. The XtraCharts chart reports true while
        /// a series animation runs.
        /// </summary>
        public bool AnimationInProgress { get { return false; } }
        IHitTest hotHitElement;
        // The element drawn as hot-tracked (null: none).
        public void HotHitElement(IHitTest element) { hotHitElement = element; }
        // Nothing is drawn here, so no point of the surface holds a chart element, and the chart neither zooms nor scrolls.
        public void HighlightObjectsAt(Point point) { hotHitElement = null; }
        public void SelectObjectsAt(Point point) { }
        /// <summary>
        /// Selection by element is ignored as well, so no element becomes selected here, unlike the
        /// XtraCharts chart, which selects the element it is given.
        /// </summary>
        public void SelectHitTestable(ChartElement element) { }
        public bool CanZoom(Point point) { return false; }
        public bool CanDrag(Point point, System.Windows.Forms.MouseButtons button) { return false; }
        public void Zoom(int delta, DevExpress.Charts.Native.ZoomingKind kind, object focusedElement) { }
        public void PerformZoomIn(Point point) { }
        public void PerformZoomOut(Point point) { }
        public void PerformDragging(int x, int y, int dx, int dy, ChartScrollEventType eventType, IAnnotationDragElement annotation) { }
    }
    public enum ChartScrollEventType { LeftButtonMouseDrag, MiddleMouseDrag }
    // Where a chart takes its data from, including a pivot grid's.
    public class ChartDataContainer {
        public PivotGridDataSourceOptions PivotGridDataSourceOptions { get; } = new PivotGridDataSourceOptions();
    }
    public class PivotGridDataSourceOptions {
        public bool AutoBindingSettingsEnabled { get; set; } = true;
    }
    public static class PivotGridDataSourceUtils {
        // A series takes its bindings from the pivot grid only while the chart binds automatically and the series is one it made.
        public static bool IsAutoBindingSettingsUsed(PivotGridDataSourceOptions options, SeriesBase series) {
            return options != null && options.AutoBindingSettingsEnabled && (series is SeriesTemplate || (series as Series)?.IsAutoCreated == true);
        }
    }
    // Picks the annotation the user drags; nothing is drawn here, so there is no pick to show.
    public class AnnotationNavigation {
        public void DoSelect(IAnnotationDragElement element, object chartControl) { }
    }
    public class ChartViewController {
        public void Update() { }
        public void OnEndLoading() { }
    }
    public class ChartCursorArea {
        public ChartCursorArea(object element) { Element = element; }
        public object Element { get; private set; }
    }
    public class HitTestController {
        // Nothing is drawn, so no area of the surface belongs to an element.
        public ChartCursorArea FindSpecificCursorArea(Point point) { return null; }
    }
    // A summary function a series can apply to its points: its name in the series' SummaryFunction text, its caption,
    // and how many data members it takes.
    public class SummaryFunctionDescription {
        public SummaryFunctionDescription(string name, string displayName, int argumentCount) { Name = name; DisplayName = displayName; ArgumentCount = argumentCount; }
        public string Name { get; private set; }
        public string DisplayName { get; private set; }
        public int ArgumentCount { get; private set; }
    }
    public class SummaryFunctionsStorage : IEnumerable<SummaryFunctionDescription> {
        readonly List<SummaryFunctionDescription> functions = new List<SummaryFunctionDescription> {
            new SummaryFunctionDescription("SUM", "Sum", 1), new SummaryFunctionDescription("MIN", "Min", 1),
            new SummaryFunctionDescription("MAX", "Max", 1), new SummaryFunctionDescription("AVERAGE", "Average", 1),
            new SummaryFunctionDescription("COUNT", "Count", 0),
        };
        public SummaryFunctionDescription this[string name] { get { return functions.FirstOrDefault(x => x.Name == name); } }
        public IEnumerator<SummaryFunctionDescription> GetEnumerator() { return functions.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    // Reads and writes a series' summary function text: NAME([Member1],[Member2]).
    public class SummaryFunctionParser {
        public SummaryFunctionParser(object summaryFunction) {
            var text = Convert.ToString(summaryFunction) ?? string.Empty;
            int open = text.IndexOf('(');
            FunctionName = (open < 0 ? text : text.Substring(0, open)).Trim();
            var args = new List<string>();
            if(open >= 0) {
                var inner = text.Substring(open + 1).TrimEnd(' ', ')');
                if(inner.Trim().Length > 0)
                    args.AddRange(inner.Split(',').Select(x => x.Trim().TrimStart('[').TrimEnd(']')));
            }
            Arguments = args;
        }
        public string FunctionName { get; private set; }
        public List<string> Arguments { get; private set; }
        public void AddNewArgument() { Arguments.Add(string.Empty); }
        public void RemoveArgument(int index) { Arguments.RemoveAt(index); }
        // A known function keeps as many arguments as it takes; an unknown (custom) one keeps its own.
        public void UpdateFunctionName(string name, SummaryFunctionsStorage functions) {
            FunctionName = name ?? string.Empty;
            var function = functions == null ? null : functions[FunctionName];
            if(function == null) return;
            while(Arguments.Count > function.ArgumentCount) Arguments.RemoveAt(Arguments.Count - 1);
            while(Arguments.Count < function.ArgumentCount) Arguments.Add(string.Empty);
        }
        public string GetSummaryFunction() {
            return FunctionName + "(" + string.Join(",", Arguments.Select(x => "[" + x + "]")) + ")";
        }
    }
    public static class CommonUtils {
        public static IChartContainer FindChartContainer(ChartElement element) {
            var chart = element == null ? null : element.FindOwnerChart();
            return chart == null ? null : chart.Container;
        }
        public static SummaryFunctionsStorage GetSummaryFunctions(Chart chart) { return chart.SummaryFunctions; }
        public static Chart FindOwnerChart(ChartElement element) { return element == null ? null : element.FindOwnerChart(); }
        // A new view of a series keeps what the old one held that the new kind can hold too.
        public static void CopySettings(SeriesViewBase target, SeriesViewBase source) {
            var targetXY = target as XYDiagram2DSeriesViewBase;
            var sourceXY = source as XYDiagram2DSeriesViewBase;
            if(targetXY != null && sourceXY != null)
                foreach(var indicator in sourceXY.Indicators.ToArray()) targetXY.Indicators.Add((Indicator)indicator.Clone());
            var targetSimple = target as SimpleDiagramSeriesViewBase;
            var sourceSimple = source as SimpleDiagramSeriesViewBase;
            if(targetSimple != null && sourceSimple != null)
                foreach(var title in sourceSimple.Titles.ToArray()) targetSimple.Titles.Add((SeriesTitle)title.Clone());
        }
        // For each series, why it cannot be drawn with the chart: its view needs another kind of diagram.
        public static Dictionary<Series, List<string>> GetSeriesIncompatibilityStatistics(Chart chart) {
            var statistics = new Dictionary<Series, List<string>>();
            foreach(Series series in chart.Series) {
                var reasons = new List<string>();
                if(chart.Diagram != null && series.View != null && series.View.DiagramType != chart.Diagram.GetType())
                    reasons.Add(series.Name + ": " + SeriesViewFactory.GetStringID(series.View.ViewType) + " needs a " + series.View.DiagramType.Name);
                statistics[series] = reasons;
            }
            return statistics;
        }
    }

    public interface IPaletteRepository {
        int PredefinedCount { get; }
    }
    public enum SeriesViewImageType { Small, Large }
    public enum AnnotationType { TextAnnotation, ImageAnnotation }

    // The kinds of series view: their order, captions, classes and gallery images (blank: the stand-in ships no pictures).
    public static class SeriesViewFactory {
        public const ViewType DefaultViewType = ViewType.Bar;
        public static readonly ViewType[] ViewTypes = (ViewType[])Enum.GetValues(typeof(ViewType));
        public static readonly Image[] SeriesViewImages = ViewTypes.Select(x => (Image)new Bitmap(1, 1)).ToArray();
        public static string GetStringID(ViewType viewType) { return DevExpress.Utils.Localization.XtraLocalizer<ViewType>.WordsOf(viewType.ToString()); }
        /// <summary>
        /// This stub maps every kind onto five generic view classes; XtraCharts has a separate view
        /// class for each kind, such as one for bars and one for pies. The checks run in order, so
        /// the order decides ties: Doughnut3D contains "Doughnut" and gets a SimpleSeriesView
        /// before the "3D" test is reached, and that view's DiagramType then reports
        /// SimpleDiagram3D. ManhattanBar has no "3D" in its name and is matched by value instead.
        /// </summary>
        public static SeriesViewBase CreateInstance(ViewType viewType) {
            SeriesViewBase view;
            var name = viewType.ToString();
            if(viewType == ViewType.SwiftPlot) view = new SwiftPlotSeriesView();
            else if(name.Contains("Pie") || name.Contains("Doughnut") || name.Contains("Funnel")) view = new SimpleSeriesView();
            else if(name.Contains("Radar") || name.Contains("Polar")) view = new RadarSeriesView();
            else if(name.EndsWith("3D") || viewType == ViewType.ManhattanBar) view = new XYSeriesView3D();
            else view = new XYSeriesView();
            view.ViewType = viewType;
            return view;
        }
        public static ViewType GetViewType(SeriesViewBase view) { return view == null ? DefaultViewType : view.ViewType; }
    }
    public static class SeriesIncompatibilityHelper {
        public static string ConstructMessage(List<string> reasons) { return "\r\n" + string.Join("\r\n", reasons); }
    }
    // The gallery images of chart elements. The stand-in ships no pictures: each image is blank.
    public static class ImageResourcesUtils {
        public static Image GetImageFromResources(SeriesViewBase view, SeriesViewImageType imageType) {
            return SeriesViewFactory.SeriesViewImages[Array.IndexOf(SeriesViewFactory.ViewTypes, SeriesViewFactory.GetViewType(view))];
        }
        public static Image GetImageFromResources(object element) { return new Bitmap(1, 1); }
        public static Image GetImageFromResources(object element, bool enabled) { return new Bitmap(1, 1); }
    }
    // The caption of an anchor point or shape position kind: the words of its class name.
    public static class StringResourcesUtils {
        public static string GetStringId(object element) {
            return element == null ? null : DevExpress.Utils.Localization.XtraLocalizer<ViewType>.WordsOf(element.GetType().Name);
        }
    }
    // Where a series takes its data from: its own data source, else its chart's.
    public static class SeriesDataBindingUtils {
        public static object GetDataSource(SeriesBase series) {
            var own = series as Series;
            if(own != null && own.DataSource != null)
                return own.DataSource;
            var chart = CommonUtils.FindChartContainer(series) as DevExpress.XtraReports.UI.XRChart;
            return chart == null ? null : chart.DataSource;
        }
        public static string GetDataMember(SeriesBase series) {
            var chart = CommonUtils.FindChartContainer(series) as DevExpress.XtraReports.UI.XRChart;
            return chart == null ? null : chart.DataMember;
        }
    }
    // Reads and writes a palette file (.xcp): the palette's name and its colours, as XML.
    public static class PaletteSerializer {
        public static void SaveToStream(Palette palette, System.IO.Stream stream) {
            var root = new System.Xml.Linq.XElement("Palette", new System.Xml.Linq.XAttribute("Name", palette.Name ?? string.Empty));
            foreach(PaletteEntry entry in palette)
                root.Add(new System.Xml.Linq.XElement("Entry", new System.Xml.Linq.XAttribute("Color", entry.Color.ToArgb().ToString("X8"))));
            root.Save(stream);
        }
        // Null when the stream holds no palette.
        public static Palette LoadFromStream(object owner, System.IO.Stream stream) {
            System.Xml.Linq.XElement root;
            try {
                root = System.Xml.Linq.XElement.Load(stream);
            } catch(System.Xml.XmlException) {
                return null;
            }
            if(root.Name != "Palette")
                return null;
            var palette = new Palette((string)root.Attribute("Name") ?? string.Empty);
            foreach(var entry in root.Elements("Entry"))
                palette.Add(new PaletteEntry(Color.FromArgb(int.Parse((string)entry.Attribute("Color"), System.Globalization.NumberStyles.HexNumber))));
            return palette;
        }
        public static void SetPaletteName(Palette palette, string name) { palette.Name = name; }
    }
}

namespace DevExpress.Charts.Native {
    public enum ZoomingKind { MouseWheel, ZoomIn, ZoomOut, Keyboard }
    public static class NameGenerator {
        // The base name followed by the first number no existing name uses; without numbering, the base name itself when free.
        public static string UniqueName(string baseName, System.Collections.Generic.IEnumerable<string> existingNames, bool numbered) {
            var names = new System.Collections.Generic.HashSet<string>(existingNames);
            if(!numbered && !names.Contains(baseName))
                return baseName;
            for(int i = 1; ; i++)
                if(!names.Contains(baseName + " " + i))
                    return baseName + " " + i;
        }
    }
}

namespace DevExpress.XtraCharts.Designer { static class NamespaceHolder { } }
namespace DevExpress.XtraCharts.Designer.Native { static class NamespaceHolder { } }
namespace DevExpress.XtraCharts.Wizard { static class NamespaceHolder { } }
namespace DevExpress.XtraCharts.Dialogs { static class NamespaceHolder { } }
