/*
 * Makes the chart designer's diagram draw ChartDesignerSelectionAdorner instead of the default
 * selection adorner. All other adorners come from the base factory.
 */
namespace DevExpress.Xpf.Reports.UserDesigner {
	using DevExpress.Diagram.Core;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters;
	using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
	class ChartDesignerAdornerFactory : DiagramControl.AdornerFactory {
		/// <summary>
		/// Kept because the override needs the diagram to create the wrapped adorner.
		/// </summary>
		readonly DiagramControl diagram;
		public ChartDesignerAdornerFactory(DiagramControl diagram)
			: base(diagram) {
			this.diagram = diagram;
		}
		/// <summary>
		/// The margin argument is passed through unchanged.
		/// </summary>
		internal override IAdorner<ISelectionAdorner> CreateSelectionAdorner(DefaultSelectionLayerHandler handler, double? multipleSelectionMargin) {
			return diagram.CreateAdornerEx<SelectionAdorner, ISelectionAdorner>(new ChartDesignerSelectionAdorner(handler, multipleSelectionMargin));
		}
	}
}
