/*
 * Represents one chart title as a node in the chart designer's tree. It is created through
 * ViewModelSource so the POCO view-model runtime can supply the generated subclass. Its visibility
 * toggle is written through the diagram's selection model inside DoWithRestoreSelection, not by
 * setting the title directly.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using System.Linq.Expressions;
    using DevExpress.Diagram.Core;
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Mvvm.POCO;
    using DevExpress.Utils;
    using DevExpress.Xpf.Reports.UserDesigner.Localization;
    using DevExpress.Xpf.Reports.UserDesigner.Native;
    using DevExpress.Xpf.Reports.UserDesigner.PropertiesProviders;
    using DevExpress.XtraCharts;

    [POCOViewModel]
    public class ChartTitleNode : ChartCollectionItemNode<ChartTitle> {
        public static ChartTitleNode Create(ChartTitleCollectionNode titlesNode, ChartTitle title) {
            return ViewModelSource.Create(() => new ChartTitleNode(titlesNode, title));
        }
        protected ChartTitleNode(ChartTitleCollectionNode titlesNode, ChartTitle title) : base(titlesNode, title) { }

        public override string Header { get { return ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_ChartTitle); } }
        public override bool CanChangeVisibility { get { return true; } }
        /// <summary>
        /// Default counts as visible, so only an explicit False hides the title in the tree. For
        /// example, a title left at Default reads as visible, and toggling it writes False.
        /// </summary>
        public override bool Visible {
            get {
                return Component.Visibility == DefaultBoolean.True || Component.Visibility == DefaultBoolean.Default;
            }
        }

        protected override void ChangeVisibilityCore() {
            DoWithRestoreSelection(() => {
                var model = ChartDiagramItem.GetDiagram().SelectionModel;
                // The write goes through the selection model's SetPropertyValueCore. Toggling a
                // hidden title stores an explicit True.
                model.SetPropertyValueCore<ChartTitle, DefaultBoolean>(x => x.Visibility, Visible ? DefaultBoolean.False : DefaultBoolean.True);
            });
        }
    }
}
