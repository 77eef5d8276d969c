/*
 * Tree node for a chart's built-in legend, shown with a localized header and the legend icon. Its
 * visibility is a three-state DefaultBoolean in which Default counts as visible. Toggling writes
 * an explicit True or False through the diagram selection model.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;
using System.Linq.Expressions;
using System.Windows.Media;
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class ChartDefaultLegendNode : ChartElementNamedNode {
		public static ChartDefaultLegendNode Create(ChartNode parent) {
			return ViewModelSource.Create(() => new ChartDefaultLegendNode(parent));
		}
		protected ChartDefaultLegendNode(ChartNode parent) : base(parent, parent.Component.Legend) { }
		public override bool CanChangeVisibility { get { return true; } }
		public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ChartDesigner/Legend"); } }
		public new Legend Component { get { return (Legend)base.Component; } }
		public override bool Visible { get {
			// Only False reports the legend as hidden; True and Default both count as shown.
			return Component.Visibility == DefaultBoolean.True || Component.Visibility == DefaultBoolean.Default;
		} }
		public override string Header { get { return ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_Legend); } }
		protected override void ChangeVisibilityCore() {
			// Toggling from Default therefore writes False and never returns to Default. The
			// legend is selected during the write, and the earlier selection is restored
			// afterwards.
			DoWithRestoreSelection(() => 
				ChartDiagramItem.GetDiagram().SelectionModel.SetPropertyValueCore<Legend, DefaultBoolean>(x =>
					x.Visibility, Visible ? DefaultBoolean.False : DefaultBoolean.True));
		}
	}
}
