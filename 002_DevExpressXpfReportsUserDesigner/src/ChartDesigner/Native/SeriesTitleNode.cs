/*
 * Represents one title of a series as a tree node whose visibility is toggled through the
 * diagram's selection model inside DoWithRestoreSelection.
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
    public class SeriesTitleNode : ChartCollectionItemNode<SeriesTitle> {
        /// <summary>
        /// Built via ViewModelSource so the POCO runtime supplies the generated type.
        /// SeriesTitleCollectionNode.CreateNode calls this factory.
        /// </summary>
        public static SeriesTitleNode Create(SeriesTitleCollectionNode collectionNode, SeriesTitle seriesTitle) {
            return ViewModelSource.Create(() => new SeriesTitleNode(collectionNode, seriesTitle));
        }
        protected SeriesTitleNode(SeriesTitleCollectionNode collectionNode, SeriesTitle seriesTitle) : base(collectionNode, seriesTitle) { }

        public override string Header { get { return ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_SeriesTitle); } }
        public override bool CanChangeVisibility { get { return true; } }
        /// <summary>
        /// Default counts as visible, so only an explicit False hides the title.
        /// </summary>
        public override bool Visible {
            get {
                return Component.Visibility == DefaultBoolean.True || Component.Visibility == DefaultBoolean.Default;
            }
        }

        protected override void ChangeVisibilityCore() {
            DoWithRestoreSelection(() => {
                var model = ChartDiagramItem.GetDiagram().SelectionModel;
                // Turns the tri-state value into an explicit one. A visible title, whether True or
                // Default, becomes False, and a hidden one becomes True, so Default is never
                // written back.
                model.SetPropertyValueCore<SeriesTitle, DefaultBoolean>(x => x.Visibility, Visible ? DefaultBoolean.False : DefaultBoolean.True);
            });
        }
    }
}
