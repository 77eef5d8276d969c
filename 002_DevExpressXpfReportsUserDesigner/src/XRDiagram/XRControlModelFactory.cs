/*
 * Builds diagram items for report components. The creator lambda passed to the base initializes
 * each new item with its component and the owning report item, and the factory then registers with
 * the owner's model registries.
 */
using System.ComponentModel;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRControlModelFactory : ModelFactory<IComponent, XRDiagramItem> {
		public XtraReportDiagramItem ReportItem { get; private set; }
		protected internal XRControlModelFactory(XtraReportDiagramItem owner)
			: base((item, control) => item.Initialize(control, owner)) {
			ReportItem = owner;
			Initialize(this, owner.ModelOwner.ModelRegistries);
		}
	}
}
