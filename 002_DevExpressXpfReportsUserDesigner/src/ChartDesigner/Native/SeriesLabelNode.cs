/*
 * Represents a series' label settings as a tree node and toggles whether that series shows labels.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using System.Linq.Expressions;
    using DevExpress.Diagram.Core;
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Mvvm.POCO;
    using DevExpress.Utils;
    using DevExpress.Xpf.Diagram;
    using DevExpress.Xpf.Reports.UserDesigner.Localization;
    using DevExpress.Xpf.Reports.UserDesigner.Native;
    using DevExpress.XtraCharts;

    [POCOViewModel]
    public class SeriesLabelNode : ChartElementNodeBase {
        public static SeriesLabelNode Create(ChartElementNodeBase parent) {
            return ViewModelSource.Create(() => new SeriesLabelNode(parent));
        }
        /// <summary>
        /// The parent's component must be a SeriesBase; the node's own component is that series'
        /// Label.
        /// </summary>
        protected SeriesLabelNode(ChartElementNodeBase parent) : base(parent, ((SeriesBase)parent.Component).Label) { }

        public override string Header { get { return ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_SeriesLabel); } }
        public override bool CanChangeVisibility { get { return true; } }
        /// <summary>
        /// Reads the computed ActualLabelsVisibility of the parent series, while the toggle writes
        /// LabelsVisibility.
        /// </summary>
        public override bool Visible { get { return ((SeriesBase)this.Parent.Component).ActualLabelsVisibility; } }

        protected override void ChangeVisibilityCore() {
            DoWithRestoreSelection(() => {
                var diagram = ChartDiagramItem.GetDiagram();
                var series = (SeriesBase)Parent.Component;
                // The series itself is selected first, so the write below targets a SeriesBase,
                // which is where LabelsVisibility lives, rather than the label. A shown label
                // becomes an explicit False, and a hidden one becomes True.
                diagram.SelectItem(ChartDiagramItem.ItemFactory(series), ModifySelectionMode.ReplaceSelection);

                var model = diagram.SelectionModel;
                model.SetPropertyValueCore<SeriesBase, DefaultBoolean>(x => x.LabelsVisibility, Visible ? DefaultBoolean.False : DefaultBoolean.True);
            });
        }
    }
}
