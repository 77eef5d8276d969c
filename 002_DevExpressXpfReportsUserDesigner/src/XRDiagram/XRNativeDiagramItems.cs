/*
 * Diagram containers for two chart parts. Each exposes its child chart elements as a list: the X
 * and Y axes of a radar diagram, and the indicators of an XY 2D series view.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Mvvm.Native;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.XtraCharts;
	using DevExpress.XtraReports.UI;
	public class RadarDiagramDiagramItem : XRChartElementDiagramContainer {
		internal override IList<ChartElement> CreateElements() {
			// Joins two single-element lists, X axis first and then Y axis, each read through a
			// getter. The second delegate of each list throws NotSupportedException.
			var elements = ListAdapter<ChartElement>.FromTwoLists(
				ListAdapter<RadarAxisX>.FromObject(
					() => XRObject.AxisX,
					_ => { throw new NotSupportedException(); },
					null
					),
				ListAdapter<RadarAxisY>.FromObject(
					() => XRObject.AxisY,
					_ => { throw new NotSupportedException(); },
					null
					)
				);
			return elements;
		}
		public new RadarDiagram XRObject {
			get {
				// The cast is unchecked, so the wrapped object must be a RadarDiagram.
				return (RadarDiagram)base.XRObject;
			}
		}
	}
	public class XYDiagram2DSeriesViewBaseDiagramItem : XRChartElementDiagramContainer {
		public new XYDiagram2DSeriesViewBase XRObject { get { return (XYDiagram2DSeriesViewBase)base.XRObject; } }
		internal override IList<ChartElement> CreateElements() {
			// Wraps the view's Indicators collection as the container's element list.
			var elements = ListAdapter<ChartElement>.FromObjectList(XRObject.Indicators);
			return elements;
		}
	}
}
