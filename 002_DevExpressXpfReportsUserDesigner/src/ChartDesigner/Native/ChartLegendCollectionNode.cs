/*
 * Tree node that lists a chart's additional legends, built over the chart component's Legends
 * collection. Its header shows a localized caption with the current child count. Each legend
 * becomes a legend node, and new items are plain Legend instances. The editable collection is the
 * Legends property of the selected XRChart, read through the diagram selection model.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Media;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.XRDesignItems;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class ChartLegendCollectionNode : ChartCollectionNode<Legend> {
		public static ChartLegendCollectionNode Create(ChartNode parent) {
			return ViewModelSource.Create(() => new ChartLegendCollectionNode(parent));
		}
		protected ChartLegendCollectionNode(ChartNode parent) : base(parent, parent.Component.Legends) { }
		public override string Header {
			// With two additional legends the header reads as the caption followed by "(2)".
			get { return string.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_AdditionalLegendCollection), Children.Count); }
		}
		public override ImageSource Icon {
			get { return ReportDesignerImageLoader.GetImageSource("ChartDesigner/LegendCollection"); }
		}
		protected override Legend CreateCollectionItem() {
			return new Legend();
		}
		protected override ChartElementNodeBase CreateNode(Legend component) {
			return ChartLegendNode.Create(this, component);
		}
		protected override object GetEditableCollectionCore() {
			// The collection is read from the chart currently selected in the diagram, not from
			// the collection passed to the constructor.
			return this.XRDiagram.SelectionModel.GetPropertyValueCore<XRChart, LegendCollection>(x => x.Legends);
		}
	}
}
