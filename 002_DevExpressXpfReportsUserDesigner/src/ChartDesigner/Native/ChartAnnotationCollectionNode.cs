/*
 * Tree node that lists a chart's annotations, built over the chart component's annotation
 * repository. Its header shows a localized caption followed by the current child count. Each
 * annotation becomes an annotation node, and new items are text annotations. The editable
 * collection is the Annotations property of the selected XRChart, read through the diagram
 * selection model.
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
	public class ChartAnnotationCollectionNode : ChartCollectionNode<Annotation> {
		public static ChartAnnotationCollectionNode Create(ChartNode parent) {
			// Objects are created through ViewModelSource so the POCO view-model attribute takes
			// effect; the protected constructor leaves this factory as the way in.
			return ViewModelSource.Create(() => new ChartAnnotationCollectionNode(parent));
		}
		protected ChartAnnotationCollectionNode(ChartNode parent) : base(parent, parent.Component.AnnotationRepository) { }
		public override string Header {
			// With three child nodes the header reads as the caption followed by "(3)".
			get { return string.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_AnnotationCollection), Children.Count); }
		}
		public override ImageSource Icon {
			get { return ReportDesignerImageLoader.GetImageSource("ChartDesigner/AnnotationCollection"); }
		}
		public override bool UseDefaultAddAction { get { return false; } }
		protected override Annotation CreateCollectionItem() {
			return new TextAnnotation();
		}
		protected override ChartElementNodeBase CreateNode(Annotation component) {
			return ChartAnnotationNode.Create(this, component);
		}
		protected override object GetEditableCollectionCore() {
			return this.XRDiagram.SelectionModel.GetPropertyValueCore<XRChart, AnnotationCollection>(x => x.Annotations);
		}
	}
}
