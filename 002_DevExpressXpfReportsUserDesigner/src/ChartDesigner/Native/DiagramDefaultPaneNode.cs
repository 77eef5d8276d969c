/*
 * Wraps the default pane of a 2D XY diagram as a named node in the chart designer's tree and
 * exposes it through a typed Component.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using System.Linq.Expressions;
    using DevExpress.Diagram.Core;
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Mvvm.POCO;
    using DevExpress.XtraCharts;

    [POCOViewModel]
    public class DiagramDefaultPaneNode : ChartElementNamedNode {
        public static DiagramDefaultPaneNode Create(ChartDiagramNode parent) {
            return ViewModelSource.Create(() => new DiagramDefaultPaneNode(parent));
        }

        /// <summary>
        /// The parent's component must be an XYDiagram2D. Any other diagram type makes this cast
        /// throw InvalidCastException.
        /// </summary>
        protected DiagramDefaultPaneNode(ChartDiagramNode parent) : base(parent, ((XYDiagram2D)parent.Component).DefaultPane) { }
        public override bool CanChangeVisibility { get { return true; } }
        public new XYDiagramDefaultPane Component { get { return (XYDiagramDefaultPane)base.Component; } }
        /// <summary>
        /// The getter returns true regardless of the pane's state.
        /// </summary>
        public override bool Visible { get { return true; } }
        protected override void ChangeVisibilityCore() {
            DoWithRestoreSelection(() => {
                var model = ChartDiagramItem.GetDiagram().SelectionModel;
            });
        }
    }
}
