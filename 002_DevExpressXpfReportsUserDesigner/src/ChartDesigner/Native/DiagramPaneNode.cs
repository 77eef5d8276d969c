/*
 * Represents one additional pane of a 2D XY diagram as a named tree node.
 * DiagramPaneCollectionNode creates one of these for each pane component.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using System.Linq.Expressions;
    using DevExpress.Diagram.Core;
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Mvvm.POCO;
    using DevExpress.Xpf.Reports.UserDesigner.Localization;
    using DevExpress.Xpf.Reports.UserDesigner.Native;
    using DevExpress.XtraCharts;

    [POCOViewModel]
    public class DiagramPaneNode : ChartCollectionItemNamedNode<XYDiagramPane> {
        public static DiagramPaneNode Create(DiagramPaneCollectionNode panesNode, XYDiagramPane pane) {
            // Builds the node through ViewModelSource so the POCO runtime can produce its
            // generated subclass.
            return ViewModelSource.Create(() => new DiagramPaneNode(panesNode, pane));
        }

        protected DiagramPaneNode(DiagramPaneCollectionNode panesNode, XYDiagramPane pane) : base(panesNode, pane) { }

        public override bool CanChangeVisibility { get { return true; } }
        /// <summary>
        /// The getter returns true without reading the pane.
        /// </summary>
        public override bool Visible { get { return true; } }
        protected override void ChangeVisibilityCore() {
            DoWithRestoreSelection(() => {
                var model = ChartDiagramItem.GetDiagram().SelectionModel;
            });
        }
    }
}
