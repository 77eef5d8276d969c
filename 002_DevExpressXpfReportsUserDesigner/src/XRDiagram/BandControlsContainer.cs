/*
 * A SubBand that stands in for an owner Band set by Initialize. Its controls, report and height
 * all come from that owner. Height reads 0 and writes are dropped while no owner is set.
 */
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class BandControlsContainer : SubBand {
		internal Band Owner { get; set; }
		public XRControlCollection OwnerControls { get { return Owner.Controls; } }
		public void Initialize(Band ownerBand) {
			this.Owner = ownerBand;
		}
		public override XtraReportBase Report { get { return Owner.Report; } }
		public override float HeightF {
			get {
				if(Owner == null) return 0;
				return Owner.HeightF;
			}
			set {
				if(Owner != null) {
					Owner.HeightF = value;
				}
			}
		}
	}
}
