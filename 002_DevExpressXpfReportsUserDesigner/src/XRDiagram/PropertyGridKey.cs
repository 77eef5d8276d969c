/*
 * Flags enum where Common and None are both 0 and the two hide bits are 1 and 2, so
 * HideInChartDesigner equals 3.
 */
using System;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	[Flags]
	public enum PropertyGridKey {
		Common = 0,
		None = Common,
		HideInChartDesignerPropertiesTab = 1 << 0,
		HideInChartDesignerOptionsTab = 1 << 1,
		/// <summary>
		/// Because this is 1 | 2, HasFlag on it is true for either single bit; HasFlag(Common) is
		/// true for any value.
		/// </summary>
		HideInChartDesigner = HideInChartDesignerPropertiesTab | HideInChartDesignerOptionsTab
	}
}
