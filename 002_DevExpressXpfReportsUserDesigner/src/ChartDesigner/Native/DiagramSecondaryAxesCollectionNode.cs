/*
 * Tree nodes for the secondary X and Y axis collections of XY and swift plot diagrams. Each fixes
 * the axis element type for its generic base, is built through ViewModelSource.Create, and titles
 * itself with a localized label plus the current child count.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using DevExpress.Mvvm.DataAnnotations;
	using DevExpress.Mvvm.POCO;
	using DevExpress.XtraCharts;
	using DevExpress.Xpf.Diagram;
	using DevExpress.XtraReports.UI;

	[POCOViewModel]
	public class XYDiagramAxisXCollectionNode : DiagramSecondaryAxesXCollectionNode<SecondaryAxisX> {
		/// <summary>
		/// The constructor is protected, so this factory is the way in; ViewModelSource makes the
		/// POCO runtime subclass instance.
		/// </summary>
		public static XYDiagramAxisXCollectionNode Create(ChartDiagramNode parent) {
			return ViewModelSource.Create(() => new XYDiagramAxisXCollectionNode(parent));
		}
		protected XYDiagramAxisXCollectionNode(ChartDiagramNode parent) : base(parent) { }
		/// <summary>
		/// Example: with three secondary axes as children the header is the localized label
		/// followed by " (3)"; the count is read on each access.
		/// </summary>
		public override string Header => $"{Localization.ReportDesignerLocalizer.GetString(Localization.ReportDesignerStringId.ChartDesigner_Tree_XYDiagramSecondaryAxisXCollection)} ({Children.Count})";
	}
	[POCOViewModel]
	public class XYDiagramAxisYCollectionNode : DiagramSecondaryAxesYCollectionNode<SecondaryAxisY> {
		public static XYDiagramAxisYCollectionNode Create(ChartDiagramNode parent) {
			return ViewModelSource.Create(() => new XYDiagramAxisYCollectionNode(parent));
		}
		protected XYDiagramAxisYCollectionNode(ChartDiagramNode parent) : base(parent) { }
		/// <summary>
		/// Same header pattern as the X collection, with the Y label.
		/// </summary>
		public override string Header => $"{Localization.ReportDesignerLocalizer.GetString(Localization.ReportDesignerStringId.ChartDesigner_Tree_XYDiagramSecondaryAxisYCollection)} ({Children.Count})";
	}
	[POCOViewModel]
	public class SwiftPlotDiagramAxisXCollectionNode : DiagramSecondaryAxesXCollectionNode<SwiftPlotDiagramSecondaryAxisX> {
		public static SwiftPlotDiagramAxisXCollectionNode Create(ChartDiagramNode parent) {
			return ViewModelSource.Create(() => new SwiftPlotDiagramAxisXCollectionNode(parent));
		}
		protected SwiftPlotDiagramAxisXCollectionNode(ChartDiagramNode parent) : base(parent) { }
		/// <summary>
		/// Swift plot variant, with its own label; same count suffix.
		/// </summary>
		public override string Header => $"{Localization.ReportDesignerLocalizer.GetString(Localization.ReportDesignerStringId.ChartDesigner_Tree_SwiftPlotSecondaryAxisXCollection)} ({Children.Count})";
	}
	[POCOViewModel]
	public class SwiftPlotDiagramAxisYCollectionNode : DiagramSecondaryAxesYCollectionNode<SwiftPlotDiagramSecondaryAxisY> {
		public static SwiftPlotDiagramAxisYCollectionNode Create(ChartDiagramNode parent) {
			return ViewModelSource.Create(() => new SwiftPlotDiagramAxisYCollectionNode(parent));
		}
		protected SwiftPlotDiagramAxisYCollectionNode(ChartDiagramNode parent) : base(parent) { }
		/// <summary>
		/// Swift plot Y variant, again suffixed with the child count.
		/// </summary>
		public override string Header => $"{Localization.ReportDesignerLocalizer.GetString(Localization.ReportDesignerStringId.ChartDesigner_Tree_SwiftPlotSecondaryAxisYCollection)} ({Children.Count})";
	}
}
