/*
 * Three mouse states for a band header; Normal is 0 and the default.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public enum BandHeaderMouseState {
		Normal,
		Hover,
		Focused
	}
}
