/*
 * Toolbox tool that creates chart items, sized by a fixed size or a size function, and marks each
 * item it creates as new.
 */
using System;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRChartTool : XRControlTool<XRChart> {
		/// <summary>
		/// This constructor ignores its type argument and passes no size function.
		/// </summary>
		protected XRChartTool(Type type, XRDiagramControl diagram)
			: base(diagram, null) {
		}
		public XRChartTool(XRDiagramControl diagram, System.Windows.Size size)
			: this(diagram, _ => size) {
		}
		public XRChartTool(XRDiagramControl diagram, Func<XRDiagramControl, System.Windows.Size> getSizeFunc)
			: base(diagram, getSizeFunc) {
		}
		protected override Xpf.Diagram.DiagramItem CreateItemOverride(XRDiagramControl diagram) {
			var item = base.CreateItemOverride(diagram) as XRChartDiagramItem;
			item.IsNew = true;
			return item;
		}
	}
}
