/*
 * Internal extension of the series data member names with one more string, SeriesDataMember.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	interface IChartDataMembers : ISeriesDataMembers {
		string SeriesDataMember { get; }
	}
}
