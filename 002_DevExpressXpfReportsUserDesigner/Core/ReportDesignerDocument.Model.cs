using System.Collections.Generic;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public partial class ReportDesignerDocument {
        // The report's item at the root of the document's design surface.
        public XtraReportDiagramItem ReportModel { get { return Diagram == null ? null : Diagram.RootItem; } }
        // Makes the document's design surface: its root item is the report's item, built from the report.
        internal XRDiagramControl CreateDiagram() {
            var diagram = new XRDiagramControl();
            diagram.RootItem.Initialize(Report, new DocumentReportModelOwner(this));
            return diagram;
        }
    }
    // What a document's report item asks of its owner (XtraReportDiagramItem.Initialize): the model registries and the subreports.
    sealed class DocumentReportModelOwner : IReportModelOwner {
        readonly ReportDesignerDocument document;
        IEnumerable<IModelRegistry> modelRegistries;
        public DocumentReportModelOwner(ReportDesignerDocument document) { this.document = document; }
        IEnumerable<IModelRegistry> IReportModelOwner.ModelRegistries { get { return modelRegistries ?? (modelRegistries = new StandardModelsRegistry().Yield()); } }
        // A subreport opens in a document of its own.
        void IReportModelOwner.OpenSubreport(XRSubreportDiagramItem subreportDiagramItem) {
            var source = subreportDiagramItem.XRObject.ReportSource;
            if(source != null && document.Designer != null)
                document.Designer.OpenDocument(source);
        }
        void IReportModelOwner.RunWizard() { }
        void IReportModelOwner.ShowProperties() { }
    }
}
