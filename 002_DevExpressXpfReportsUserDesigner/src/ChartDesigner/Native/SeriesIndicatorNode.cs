/*
 * Represents one indicator of a series as a named tree node whose visibility follows the
 * indicator's own Visible flag.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using System.Linq.Expressions;
    using DevExpress.Diagram.Core;
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Mvvm.POCO;
    using DevExpress.Xpf.Diagram;
    using DevExpress.XtraCharts;

    [POCOViewModel]
    public class SeriesIndicatorNode : ChartCollectionItemNamedNode<Indicator> {
        /// <summary>
        /// Built through ViewModelSource so the POCO runtime supplies the generated view-model
        /// type.
        /// </summary>
        public static SeriesIndicatorNode Create(SeriesIndicatorCollectionNode collectionNode, Indicator indicator) {
            return ViewModelSource.Create(() => new SeriesIndicatorNode(collectionNode, indicator));
        }

        protected SeriesIndicatorNode(SeriesIndicatorCollectionNode collectionNode, Indicator indicator) : base(collectionNode, indicator) { }

        public override bool CanChangeVisibility { get { return true; } }
        public override bool Visible { get { return Component.Visible; } }
        /// <summary>
        /// Writes the negated flag through the selection model inside DoWithRestoreSelection.
        /// Toggling a visible indicator stores false, and toggling a hidden one stores true.
        /// </summary>
        protected override void ChangeVisibilityCore() {
            DoWithRestoreSelection(() => {
                var model = ChartDiagramItem.GetDiagram().SelectionModel;
                model.SetPropertyValueCore<Indicator, bool>(x => x.Visible, !Visible);
            });
        }
    }
}
