/*
 * Serves as the report-model owner for the chart designer. It supplies a single
 * ChartDesignerModelsRegistry, and its subreport, wizard and property actions do nothing.
 */
using System.Collections.Generic;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {

    sealed class ChartDesignerReportModelOwner : IReportModelOwner {
        IEnumerable<IModelRegistry> IReportModelOwner.ModelRegistries {
            // Created on first read and cached, so every later read returns the same one-element
            // sequence.
            get { return modelRegistries ?? (modelRegistries = new ChartDesignerModelsRegistry().Yield()); }
        }
        IEnumerable<IModelRegistry> modelRegistries;
        /// <summary>
        /// Empty body: opening a subreport, running the wizard and showing properties have no
        /// effect here.
        /// </summary>
        void IReportModelOwner.OpenSubreport(XRSubreportDiagramItem subreportDiagramItem) {
        }
        void IReportModelOwner.RunWizard() {
        }
        void IReportModelOwner.ShowProperties() {
        }
    }
}
