// The chart structure tree's nodes for one secondary X or Y axis of a diagram.
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    /// <summary>
    /// A structure-tree node for one secondary X axis of type T. Create builds it through
    /// ViewModelSource, which makes the POCO view model, so the protected constructor is not called
    /// directly.
    /// </summary>
    [POCOViewModel]
    public class DiagramSecondaryAxisXNode<T> : DiagramAxisCollectionItemNodeBase where T : DevExpress.XtraCharts.Axis2D, new() {
        public static DiagramSecondaryAxisXNode<T> Create(DiagramSecondaryAxesXCollectionNode<T> parent, T axis) {
            return ViewModelSource.Create(() => new DiagramSecondaryAxisXNode<T>(parent, axis));
        }
        /// <summary>
        /// Passes the parent collection node and the axis to the shared axis-item base unchanged.
        /// </summary>
        protected DiagramSecondaryAxisXNode(DiagramSecondaryAxesXCollectionNode<T> parent, T axis) : base(parent, axis) { }
    }
    /// <summary>
    /// Works like the X-axis node, but its parent is the secondary Y axes collection node.
    /// </summary>
    [POCOViewModel]
    public class DiagramSecondaryAxisYNode<T> : DiagramAxisCollectionItemNodeBase where T : DevExpress.XtraCharts.Axis2D, new() {
        public static DiagramSecondaryAxisYNode<T> Create(DiagramSecondaryAxesYCollectionNode<T> parent, T axis) {
            return ViewModelSource.Create(() => new DiagramSecondaryAxisYNode<T>(parent, axis));
        }
        protected DiagramSecondaryAxisYNode(DiagramSecondaryAxesYCollectionNode<T> parent, T axis) : base(parent, axis) { }
    }
}
