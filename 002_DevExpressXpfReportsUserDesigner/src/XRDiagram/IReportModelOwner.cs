/*
 * Groups owner actions: showing properties, opening a subreport item, running the wizard, and
 * listing model registries.
 */
using System.Collections.Generic;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public interface IReportModelOwner {
		void ShowProperties();
		void OpenSubreport(XRSubreportDiagramItem subreportDiagramItem);
		void RunWizard();
		/// <summary>
		/// Typed as non-generic IModelRegistry, so registries for different factory types fit one
		/// sequence.
		/// </summary>
		IEnumerable<IModelRegistry> ModelRegistries { get; }
	}
}
