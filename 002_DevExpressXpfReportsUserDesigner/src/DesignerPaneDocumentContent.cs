/*
 * Wraps a ReportDesignerDocument so that a DevExpress MVVM document host can show and close it.
 * The title is read from the document each time it is asked for, and the document's TitleChanged
 * event is turned into a property-change notification for Title. Close and destroy calls from the
 * host go to the document's closing and closed handlers.
 */
using System.ComponentModel;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner {
    internal sealed class DesignerPaneDocumentContent : BindableBase, IDocumentContent {
        /// <summary>
        /// The name comes from an expression on IDocumentContent.Title, so the notification raised
        /// for TitleChanged matches the interface property that hosts bind to.
        /// </summary>
        static readonly string nameofTitle = ExpressionHelper.GetPropertyName<IDocumentContent, object>(x => x.Title);
        public DesignerPaneDocumentContent(ReportDesignerDocument document) {
            Guard.ArgumentNotNull(document, "document");
            Document = document;
            document.TitleChanged += (s, e) => RaisePropertyChanged(nameofTitle);
        }
        public ReportDesignerDocument Document { get; private set; }
        IDocumentOwner IDocumentContent.DocumentOwner { get; set; }
        object IDocumentContent.Title { get { return Document.Title; } }
        void IDocumentContent.OnClose(CancelEventArgs e) {
            ((IReportDesignerDocument)Document).OnClosing(e);
        }
        void IDocumentContent.OnDestroy() {
            ((IReportDesignerDocument)Document).OnClosed();
        }
    }
}
