/*
 * An IDiagramItem that also exposes ReportElementLayoutProperties as read-only layout data.
 */
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public interface IReportElementDiagramItem : IDiagramItem {
		ReportElementLayoutProperties LayoutProperties { get; }
	}
}
