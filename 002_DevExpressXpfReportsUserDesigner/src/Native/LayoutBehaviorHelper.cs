/*
 * Recomputes the diagram bounds of each cross-band control in a report model from its underlying
 * report object. An item without a parent only takes its layout width. An item missing a start or
 * end band keeps its current diagram bounds. Otherwise the band, point and width properties are
 * copied from the object onto the diagram item. The rectangle then runs from the start point in
 * the start band down to the end point in the end band, with sizes converted at the report's DPI.
 */
using System.Linq;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public static class LayoutBehaviorHelper {
		public static void UpdateCrossBands(XtraReportDiagramItem reportModel) {
			if (reportModel == null) {
				return;
			} 
			float dpi = XRDiagramItemBase.GetDpi(reportModel);
			foreach(var crossBandModel in reportModel.NestedItems.OfType<XRCrossBandControlDiagramItem>()) {
				if(crossBandModel.ParentItem() == null) {
					crossBandModel.Width = crossBandModel.LayoutProperties.Width;
					continue;
				}
				if(crossBandModel.LayoutProperties.StartBand == null || crossBandModel.LayoutProperties.EndBand == null) {
					crossBandModel.SetBounds(crossBandModel.DiagramBounds());
					continue;
				}
				XRDiagramItemProperties.StartBandProperty.SetValue(crossBandModel, crossBandModel.XRObject.StartBand);
				XRDiagramItemProperties.EndBandProperty.SetValue(crossBandModel, crossBandModel.XRObject.EndBand);
				XRDiagramItemProperties.StartPointFProperty.SetValue(crossBandModel, new PointFloat(crossBandModel.XRObject.StartPointF));
				XRDiagramItemProperties.EndPointFProperty.SetValue(crossBandModel, new PointFloat(crossBandModel.XRObject.EndPointF));
				XRDiagramItemProperties.WidthFProperty.SetValue(crossBandModel, crossBandModel.XRObject.WidthF);
				var band = (BandDiagramItemBase)reportModel.Factory.GetModel(crossBandModel.XRObject.StartBand);
				var start = band.GetDiagramPoint(BoundsConverter.ToPoint(crossBandModel.XRObject.StartPointF, dpi));
				var endBand = (BandDiagramItemBase)reportModel.Factory.GetModel(crossBandModel.XRObject.EndBand);
				double width = BoundsConverter.ToDouble(crossBandModel.XRObject.Width, dpi);
				// The height is the vertical gap between the two points in diagram space; for
				// example, a start at Y 40 and an end at Y 190 give 150.
				double height = endBand.GetDiagramPoint(BoundsConverter.ToPoint(crossBandModel.XRObject.EndPointF, dpi)).Y - start.Y;
				crossBandModel.SetBounds(new System.Windows.Rect(start, new System.Windows.Size(width, height)));
			}
		}
		
	}
}
