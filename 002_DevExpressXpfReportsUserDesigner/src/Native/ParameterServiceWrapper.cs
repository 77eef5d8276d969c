/*
 * Report designer parameter service that adds new parameters through the diagram, as actions on
 * the transaction it was given.
 */
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Parameters;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class ParameterServiceWrapper : ReportDesignerParameterService {
		readonly XtraReportDiagramItem reportDiagramItem;
		readonly ITransaction transaction;
		public ParameterServiceWrapper(XtraReportDiagramItem reportDiagramItem, ITransaction transaction) :base(reportDiagramItem) {
			this.reportDiagramItem = reportDiagramItem;
			this.transaction = transaction;
		}
		/// <summary>
		/// Gets the parameter's diagram model from the report item's factory and adds it under the
		/// report diagram item within the stored transaction.
		/// </summary>
		internal override void AddParameterCore(Parameter parameter) {
			XRDiagramItem parameterModel = reportDiagramItem.Factory.GetModel(parameter);
			AddRemoveDiagramItemActions.AddItem(transaction, parameterModel, reportDiagramItem);
		}
	}
}
