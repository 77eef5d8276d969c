/*
 * Two insert positions; Above is 0 and therefore the default value.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public enum RowInsertPosition {
		Above,
		Below
	}
}
