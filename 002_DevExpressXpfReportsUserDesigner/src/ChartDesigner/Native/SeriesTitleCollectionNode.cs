/*
 * Lists the titles of a series whose view is a simple-diagram series view. Each title gets a
 * SeriesTitleNode, and new items are plain SeriesTitle objects. Reading the editable collection
 * goes through the selection model, so the series' view must be selected while it is read.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using DevExpress.Diagram.Core;
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Mvvm.POCO;
    using DevExpress.Xpf.Diagram;
    using DevExpress.Xpf.Reports.UserDesigner.Localization;
    using DevExpress.XtraCharts;

    [POCOViewModel]
    public class SeriesTitleCollectionNode : ChartCollectionNode<SeriesTitle> {
        public static SeriesTitleCollectionNode Create(ChartElementNodeBase parent) {
            return ViewModelSource.Create(() => new SeriesTitleCollectionNode(parent));
        }
        /// <summary>
        /// The cast throws unless the parent's component is a SeriesBase with a
        /// SimpleDiagramSeriesViewBase view.
        /// </summary>
        protected SeriesTitleCollectionNode(ChartElementNodeBase parent) : base(parent, ((SimpleDiagramSeriesViewBase)((SeriesBase)parent.Component).View).Titles) { }
        public override string Header { get { return string.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_SeriesTitleCollection), Children.Count); } }
        /// <summary>
        /// Saves the primary selection and selects the series' view so GetEditableCollectionCore
        /// can read Titles from a SimpleDiagramSeriesViewBase. It then reselects the saved item.
        /// The order matters because the read resolves against whatever is currently selected.
        /// </summary>
        public override object GetEditableCollection() {
            var curSel = this.XRDiagram.PrimarySelection;
            var series = (SeriesBase)Parent.Component;
            var newSel = ChartDiagramItem.ItemFactory(series.View);
            this.XRDiagram.SelectItem(newSel, ModifySelectionMode.ReplaceSelection);
            var col = GetEditableCollectionCore();
            this.XRDiagram.SelectItem(curSel, ModifySelectionMode.ReplaceSelection);
            return col;
        }

        protected override SeriesTitle CreateCollectionItem() {
            return new SeriesTitle();
        }
        protected override ChartElementNodeBase CreateNode(SeriesTitle component) {
            return SeriesTitleNode.Create(this, component);
        }
        protected override object GetEditableCollectionCore() {
            return XRDiagram.SelectionModel.GetPropertyValueCore<SimpleDiagramSeriesViewBase, SeriesTitleCollection>(x => x.Titles);
        }
    }
}
