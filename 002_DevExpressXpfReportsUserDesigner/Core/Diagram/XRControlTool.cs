/*
 * A toolbox tool that creates a new T through the surface's item factory. It gets its default size
 * from an optional rule: a fixed size becomes a rule that returns that size, and with no rule the
 * size is null, which leaves the choice to the base tool.
 */
using System;
using System.Windows;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Toolbox;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    /// <summary>The toolbox tool that drops a new report control of type T, sized by the given size rule.</summary>
    public class XRControlTool<T> : XRToolBase where T : XRControl, new() {
        readonly Func<XRDiagramControl, Size> getSizeFunc;
        public XRControlTool(XRDiagramControl diagram) : this(diagram, (Func<XRDiagramControl, Size>)null) { }
        public XRControlTool(XRDiagramControl diagram, Size size) : this(diagram, _ => size) { }
        public XRControlTool(XRDiagramControl diagram, Func<XRDiagramControl, Size> getSizeFunc) : base(diagram) {
            this.getSizeFunc = getSizeFunc;
        }
        protected override Size? DefaultItemSize {
            // The rule runs on every read, so its result can follow the surface's current state.
            get { return getSizeFunc == null ? (Size?)null : getSizeFunc(((IXRTool)this).Diagram); }
        }
        protected override DiagramItem CreateItemOverride(XRDiagramControl diagram) {
            return diagram.ItemFactory(new T());
        }
    }
}
