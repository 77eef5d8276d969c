/*
 * Makes a preview copy of a report. Inside the design-site scope it clones the report, merges the
 * original's events into the clone and copies the data properties. It then carries over several
 * printing-system services from the original, and finally passes both reports to the optional
 * callback.
 */
using System;
using System.ComponentModel;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Entity.ProjectModel;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Serialization;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner {
	internal static class XtraReportExtensions {
		public static XtraReport CloneForPreview(this XtraReport report, Func<IComponent, DiagramItem> getDiagramItem, Action<XtraReport, XtraReport> callback = null) {
			Guard.ArgumentNotNull(report, "report");
			XtraReport clone = null;
			DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions.DesignSite.DoWithDesignMode(report, x => {
				clone = x.CloneReport();
				new EventCombinator().MergeEvents(report, clone);
				clone.CopyDataProperties(x);
			}, getDiagramItem);

			// clone is set inside the lambda, so DoWithDesignMode must run it before returning, or
			// this line dereferences null.
			clone.PrintingSystem.OptionalReplaceService<IApplicationPathService>(report.PrintingSystem);
			clone.PrintingSystem.OptionalReplaceService<IConnectionProviderService>(report.PrintingSystem);
			clone.PrintingSystem.OptionalReplaceService<ISolutionTypesProvider>(report.PrintingSystem);
			clone.PrintingSystem.OptionalReplaceService<GdiPlusImageRenderHook>(report.PrintingSystem);
			callback.Do(x => x(report, clone));
			return clone;
		}
	}
}
