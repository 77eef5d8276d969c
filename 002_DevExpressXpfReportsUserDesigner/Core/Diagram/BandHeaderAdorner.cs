/*
 * A WPF control that shows a band's header on the design surface. It carries the band's name,
 * kind, nesting level and layout widths as dependency properties for its default style to bind to,
 * and derives its indent from them. The constructor stores the diagram item and the diagram and
 * registers the control with the diagram's render-layer root adorner element.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    /// <summary>
    /// The header beside a band on the vertical ruler: the band's name, indented by its nesting
    /// level (HeaderLevelWidth per level) out of MaxBandNestingLevel levels.
    /// </summary>
    public class BandHeaderAdorner : Control {
        /// <summary>
        /// The defaults are an empty name, level 0 and zero widths, so Indent is 0 until the
        /// properties are set.
        /// </summary>
        public static readonly DependencyProperty BandNameProperty = DependencyProperty.Register("BandName", typeof(string), typeof(BandHeaderAdorner), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty BandKindProperty = DependencyProperty.Register("BandKind", typeof(BandKind), typeof(BandHeaderAdorner), new PropertyMetadata(default(BandKind)));
        public static readonly DependencyProperty BandNestingLevelProperty = DependencyProperty.Register("BandNestingLevel", typeof(int), typeof(BandHeaderAdorner), new PropertyMetadata(0));
        public static readonly DependencyProperty MaxBandNestingLevelProperty = DependencyProperty.Register("MaxBandNestingLevel", typeof(int), typeof(BandHeaderAdorner), new PropertyMetadata(0));
        public static readonly DependencyProperty HeaderLevelWidthProperty = DependencyProperty.Register("HeaderLevelWidth", typeof(double), typeof(BandHeaderAdorner), new PropertyMetadata(0d));
        public static readonly DependencyProperty BandPanelGapProperty = DependencyProperty.Register("BandPanelGap", typeof(double), typeof(BandHeaderAdorner), new PropertyMetadata(0d));
        public static readonly DependencyProperty RulerScaleOffsetProperty = DependencyProperty.Register("RulerScaleOffset", typeof(double), typeof(BandHeaderAdorner), new PropertyMetadata(0d));
        /// <summary>
        /// Overriding the default style key makes WPF look up the style keyed by this type instead
        /// of the base Control style.
        /// </summary>
        static BandHeaderAdorner() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BandHeaderAdorner), new FrameworkPropertyMetadata(typeof(BandHeaderAdorner)));
        }
        public BandHeaderAdorner(DiagramItem item, XRDiagramControl diagram) {
            Item = item;
            Diagram = diagram;
            // This registration is done at construction, so each header is bound to the diagram it
            // was created for.
            diagram.BindRenderLayerRootAdornerElement(this);
        }
        public DiagramItem Item { get; private set; }
        public XRDiagramControl Diagram { get; private set; }
        public string BandName { get { return (string)GetValue(BandNameProperty); } set { SetValue(BandNameProperty, value); } }
        public BandKind BandKind { get { return (BandKind)GetValue(BandKindProperty); } set { SetValue(BandKindProperty, value); } }
        public int BandNestingLevel { get { return (int)GetValue(BandNestingLevelProperty); } set { SetValue(BandNestingLevelProperty, value); } }
        public int MaxBandNestingLevel { get { return (int)GetValue(MaxBandNestingLevelProperty); } set { SetValue(MaxBandNestingLevelProperty, value); } }
        public double HeaderLevelWidth { get { return (double)GetValue(HeaderLevelWidthProperty); } set { SetValue(HeaderLevelWidthProperty, value); } }
        public double BandPanelGap { get { return (double)GetValue(BandPanelGapProperty); } set { SetValue(BandPanelGapProperty, value); } }
        /// <summary>
        /// Added after the per-level part of Indent; for example, width 12, level 2 and offset 4
        /// give 12 × 2 + 4 = 28. MaxBandNestingLevel and BandPanelGap take no part in Indent.
        /// </summary>
        public double RulerScaleOffset { get { return (double)GetValue(RulerScaleOffsetProperty); } set { SetValue(RulerScaleOffsetProperty, value); } }
        /// <summary>The header's indent: one level width per nesting level.</summary>
        public double Indent { get { return HeaderLevelWidth * BandNestingLevel + RulerScaleOffset; } }
    }
}
