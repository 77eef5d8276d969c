/*
 * Lists the additional panes of a 2D XY diagram as a collection node whose children are
 * DiagramPaneNode items. The collection is supplied for editing through the diagram's selection
 * model.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Mvvm.POCO;
    using DevExpress.Xpf.Reports.UserDesigner.Localization;
    using DevExpress.XtraCharts;

    [POCOViewModel]
    public class DiagramPaneCollectionNode : ChartCollectionNode<XYDiagramPane> {
        public static DiagramPaneCollectionNode Create(ChartDiagramNode parent) {
            return ViewModelSource.Create(() => new DiagramPaneCollectionNode(parent));
        }

        /// <summary>
        /// The parent's component must be an XYDiagram2D; otherwise the cast throws.
        /// </summary>
        protected DiagramPaneCollectionNode(ChartDiagramNode parent) : base(parent, ((XYDiagram2D)parent.Component).Panes) { }

        /// <summary>
        /// The header shows the child count. For example, two panes give the localized label
        /// followed by " (2)".
        /// </summary>
        public override string Header { get { return string.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_AdditionalPaneCollection), Children.Count); } }

        protected override XYDiagramPane CreateCollectionItem() {
            return new XYDiagramPane();
        }

        protected override ChartElementNodeBase CreateNode(XYDiagramPane component) {
            return DiagramPaneNode.Create(this, component);
        }
        protected override object GetEditableCollectionCore() {
            // Reads Panes through the selection model rather than from the component captured at
            // construction.
            return XRDiagram.SelectionModel.GetPropertyValueCore<XYDiagram2D, XYDiagramPaneCollection>(x => x.Panes);
        }
    }
}
