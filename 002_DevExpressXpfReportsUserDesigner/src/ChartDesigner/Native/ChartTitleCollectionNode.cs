/*
 * Tree node for the chart's titles collection. It builds a ChartTitleNode for each title, creates
 * new items as default ChartTitle instances, and reads the editable Titles collection through the
 * diagram's selection model.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class ChartTitleCollectionNode : ChartCollectionNode<ChartTitle> {
		public static ChartTitleCollectionNode Create(ChartNode parent) {
			return ViewModelSource.Create(() => new ChartTitleCollectionNode(parent));
		}
		protected ChartTitleCollectionNode(ChartNode parent)
			: base(parent, parent.Component.Titles) {
		}
		public override string Header {
			// The count comes from the child nodes rather than the Titles collection itself, so it
			// reflects the tree as currently built.
			get { return string.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_ChartTitleCollection), Children.Count); }
		}
		public override ImageSource Icon {
			get { return ReportDesignerImageLoader.GetImageSource("ChartDesigner/TitleCollection"); }
		}
		protected override ChartTitle CreateCollectionItem() {
			return new ChartTitle();
		}
		protected override ChartElementNodeBase CreateNode(ChartTitle component) {
			return ChartTitleNode.Create(this, component);
		}
		protected override object GetEditableCollectionCore() {
			return XRDiagram.SelectionModel.GetPropertyValueCore((XRChart x) => x.Titles);
		}
	}
}
