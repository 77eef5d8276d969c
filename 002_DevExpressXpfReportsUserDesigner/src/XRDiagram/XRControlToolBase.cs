/*
 * Base for toolbox tools that create report controls; it records the control type given to the
 * constructor and hands the diagram to XRToolBase, which rejects null.
 */
using DevExpress.Utils;
using System;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Xpf.Reports.UserDesigner.Toolbox;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class XRControlToolBase : XRToolBase {
		protected XRControlToolBase(Type type, XRDiagramControl diagram)
			: base(diagram) {
			XRObjectType = type;
		}
		public Type XRObjectType { get; private set; }
	}
}
