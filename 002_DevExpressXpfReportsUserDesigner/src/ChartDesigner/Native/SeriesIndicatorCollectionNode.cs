/*
 * Presents the indicators of a series with an XY 2D view as a collection node in the chart
 * designer's tree. A new item starts as a Fibonacci arcs indicator and is named from its indicator
 * name, and each item gets a SeriesIndicatorNode. Both the diagram item and the editable
 * collection come from the series' view rather than the series itself.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using DevExpress.Diagram.Core;
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Mvvm.POCO;
    using DevExpress.Xpf.Diagram;
    using DevExpress.Xpf.Reports.UserDesigner.Localization;
    using DevExpress.XtraCharts;

    [POCOViewModel]
    public class SeriesIndicatorCollectionNode : ChartCollectionNode<Indicator> {
        public static SeriesIndicatorCollectionNode Create(ChartElementNodeBase parent) {
            return ViewModelSource.Create(() => new SeriesIndicatorCollectionNode(parent));
        }

        /// <summary>
        /// The parent's component must be a SeriesBase whose View is an XYDiagram2DSeriesViewBase;
        /// any other view makes the cast throw.
        /// </summary>
        protected SeriesIndicatorCollectionNode(ChartElementNodeBase parent)
            : base(parent, ((XYDiagram2DSeriesViewBase)((SeriesBase)parent.Component).View).Indicators) { }

        public override string Header { get { return string.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_IndicatorCollection), Children.Count); } }
        public override bool UseDefaultAddAction { get { return false; } }
        
        /// <summary>
        /// The argument is ignored. The item is built for the parent series' view, the same view
        /// type GetEditableCollectionCore reads Indicators from.
        /// </summary>
        internal override DiagramItem GetDiagramItem(object chartComponent = null) {
            return ChartDiagramItem.ItemFactory(((SeriesBase)this.Parent.Component).View);
        }
        protected override void GenerateName(Indicator item) {
            // The prefix handed to the owning collection's GenerateName is the indicator name
            // followed by a space.
            item.Name = ((ChartElementNamedCollection)Component).GenerateName(item.IndicatorName + " ");
        }
        protected override Indicator CreateCollectionItem() {
            return new FibonacciIndicator(FibonacciIndicatorKind.FibonacciArcs);
        }

        protected override ChartElementNodeBase CreateNode(Indicator component) {
            return SeriesIndicatorNode.Create(this, component);
        }
        protected override object GetEditableCollectionCore() {
            return XRDiagram.SelectionModel.GetPropertyValueCore<XYDiagram2DSeriesViewBase, IndicatorCollection>(x => x.Indicators);
        }
    }
}
