/*
 * Model factory that builds the root diagram item for an XtraReport. The base receives an
 * initializer that calls Initialize on each created item with the report and the owner. The
 * constructor then registers the owner's model registries with this factory.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Layout;
using DevExpress.Diagram.Core.Localization;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.Serialization;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	public sealed class XtraReportModelFactory : ModelFactory<XtraReport, XtraReportDiagramItem> {
		/// <summary>
		/// The owner is captured by the initializer lambda and reused for every item this factory
		/// later creates.
		/// </summary>
		internal XtraReportModelFactory(IReportModelOwner owner) : base((item, report) => item.Initialize(report, owner)) {
			Initialize(this, owner.ModelRegistries);
		}
	}
}
