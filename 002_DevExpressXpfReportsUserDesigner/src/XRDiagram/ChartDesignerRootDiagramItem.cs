/*
 * The root diagram item of the chart designer's report. It exposes only the report's bands as
 * child components, in designer order. It also skips the base band initialization.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System.Collections.Generic;
	using DevExpress.Mvvm.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Helpers;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.CustomXRControls;
	using DevExpress.XtraReports.UI;
	public class ChartDesignerRootDiagramItem : XtraReportDiagramItem {
		public ChartDesignerRootDiagramItem(XRDiagramControl diagram)
			: base(diagram) {
		}
		protected override IList<System.ComponentModel.IComponent> GetComponentsCollection() {
			// Sorts the report's bands with BandsOrderingHelper's index, so the children follow
			// designer order, not collection order.
			IList<Band> bands = ListAdapter<Band>.FromUnsortedList(ListAdapter<Band>.FromObjectList(((XtraReportBase)XRObject).Bands), x => BandsOrderingHelper.GetOrderedBandIndex(XRObject, x, true));
			// Combined with an empty second list, so bands are the only children.
			return ListAdapter<System.ComponentModel.IComponent>.FromTwoLists(bands, new List<System.ComponentModel.IComponent>(), x => true);
		}
		/// <summary>
		/// Left empty so the base band setup does not run for this root.
		/// </summary>
		protected override void InitializeBands() {
		}
	}
}
