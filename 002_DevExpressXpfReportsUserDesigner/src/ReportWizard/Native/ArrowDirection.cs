/*
 * Gives each of four directions an explicit number in steps of 90, from Right as 0 through Bottom
 * and Left to Top.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
	/// <summary>
	/// The values are explicit, so reordering members never changes what a cast to int yields.
	/// </summary>
	public enum ArrowDirection {
		Top = 270,
		Right = 0,
		Left = 180,
		Bottom = 90,
	}
}
