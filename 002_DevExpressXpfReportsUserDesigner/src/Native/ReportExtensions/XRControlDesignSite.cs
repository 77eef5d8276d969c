/*
 * Sealed design site for report controls that passes its component, new-component flag, designer
 * host and diagram-item lookup straight to DesignSite.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using DevExpress.Xpf.Diagram;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions {
    public sealed class XRControlDesignSite : DesignSite {
        public XRControlDesignSite(IComponent component, bool componentIsNew, DesignerHost designerHost, Func<IComponent, DiagramItem> getDiagramItem) : base(component, componentIsNew, designerHost, getDiagramItem) {
        }
    }
}
