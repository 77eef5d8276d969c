/*
 * Read-only names of four data members: argument, value, color and ToolTipHindDataMember.
 */
using DevExpress.XtraCharts;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	public interface ISeriesDataMembers {
		string ArgumentDataMember { get; }
		string ValueDataMember { get; }
		string ColorDataMember { get; }
		string ToolTipHindDataMember { get; }
	}
}
