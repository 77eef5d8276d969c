/*
 * Tree node for the chart's series template, the settings the chart applies to series it creates
 * by itself. Its children depend on the template: a label node when a label exists, an indicator
 * collection for XY 2D views and a title collection for simple-diagram views. Added indicators and
 * titles are sent to those collection children. Labels get a dedicated node, and other components
 * fall back to the base class.
 */
using System.Linq;
using System.Linq.Expressions;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class ChartAutoCreatedSeriesNode : ChartElementNodeBase {
		public static ChartAutoCreatedSeriesNode Create(ChartSeriesCollectionNode seriesNode) {
			return ViewModelSource.Create(() => new ChartAutoCreatedSeriesNode(seriesNode));
		}
		protected ChartAutoCreatedSeriesNode(ChartSeriesCollectionNode seriesNode)
			: base(seriesNode, ((XRChart)seriesNode.Parent.Component).SeriesTemplate) {
		}
		public override string Header { get { return ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_AutoCreatedSeries); } }
		public SeriesBase Component { get { return (SeriesBase)base.Component; } }
		protected override void InitializeChildren() {
			if (Component.Label != null)
				AddChild(SeriesLabelNode.Create(this));
			if (Component.View is XYDiagram2DSeriesViewBase)
				AddChild(SeriesIndicatorCollectionNode.Create(this));
			if (Component.View is SimpleDiagramSeriesViewBase)
				AddChild(SeriesTitleCollectionNode.Create(this));
		}
		internal override ChartElementNodeBase FindNodeToAdd(object component) {
			if (component is Indicator)
				return Children.First(x => x is SeriesIndicatorCollectionNode);
			if (component is SeriesTitle)
				return Children.First(x => x is SeriesTitleCollectionNode);
			return base.FindNodeToAdd(component);
		}
		internal override ChartElementNodeBase CreateNode(object component) {
			if (component is SeriesLabelBase)
				return SeriesLabelNode.Create(this);
			return base.CreateNode(component);
		}
	}
}
