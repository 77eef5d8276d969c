/*
 * Shows a series' point collection as a tree node that offers neither options nor properties and
 * reports its data kind as Points.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Mvvm.POCO;
    using DevExpress.Xpf.Reports.UserDesigner.Localization;
    using DevExpress.XtraCharts;

    [POCOViewModel]
    public class SeriesPointsNode : ChartElementNodeBase {
        public static SeriesPointsNode Create(ChartSeriesNode parent) {
            return ViewModelSource.Create(() => new SeriesPointsNode(parent));
        }
        /// <summary>
        /// The component is the parent series' Points collection, retyped by the new Component
        /// property below.
        /// </summary>
        protected SeriesPointsNode(ChartSeriesNode parent) : base(parent, parent.Component.Points) { }

        /// <summary>
        /// The header counts the points in the collection itself. For example, five points give the
        /// localized label followed by " (5)".
        /// </summary>
        public override string Header { get { return string.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_SeriesPointCollection), Component.Count); } }
        public new SeriesPointCollection Component { get { return (SeriesPointCollection)base.Component; } }
        public override bool HasOptions { get { return false; } }
        public override bool HasProperties { get { return false; } }
        internal override ChartElementNodeData Data => ChartElementNodeData.Points;
    }
}
