using System.Collections.Generic;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	/// <summary>
	/// Non-SubBand controls sort before a SubBand, a SubBand sorts after a non-SubBand,
	/// otherwise tab order decides.
	/// </summary>
	public class ControlComparer : IComparer<XRControl> {
		public int Compare(XRControl x, XRControl y) {
			SubBand xSubBand = x as SubBand;
			SubBand ySubBand = y as SubBand;
			if(xSubBand == null && ySubBand != null)
				return -1;
			if(xSubBand != null && ySubBand == null)
				return 1;
			return x.CompareTabOrder(y);
		}
	}
}
