/*
 * Toolbox tool that creates pivot grid items, sized by a fixed size or an optional size function.
 */
using System.Windows;
using DevExpress.XtraReports.UI;
using System;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRPivotGridTool : XRControlTool<XRPivotGrid> {
		public XRPivotGridTool(XRDiagramControl diagram, Size size)
			: base(diagram, size) {
		}
		public XRPivotGridTool(XRDiagramControl diagram, Func<XRDiagramControl, Size> getSizeFunc = null)
			: base(diagram, getSizeFunc) {
		}
		protected override Xpf.Diagram.DiagramItem CreateItemOverride(XRDiagramControl diagram) {
			XRPivotGrid instance = new XRPivotGrid();
			// Filter headers are switched off before the control reaches the diagram's item
			// factory, so new pivot grids are created without printed filter headers.
			instance.OptionsPrint.PrintFilterHeaders = DevExpress.Utils.DefaultBoolean.False;
			return diagram.ItemFactory(instance);
		}
	}
}
