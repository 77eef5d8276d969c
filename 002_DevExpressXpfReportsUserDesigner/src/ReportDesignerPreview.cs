/*
 * An attached Document property for preview elements that also keeps the document's own Preview
 * link in step. When the property changes, the old document's Preview is cleared and the new
 * document's Preview is set to the element. The same document is then copied into
 * ReportDesignerDocumentView.Document on that element.
 */
using System.Windows;
using DevExpress.Mvvm.UI.Native;
namespace DevExpress.Xpf.Reports.UserDesigner {
	public abstract class ReportDesignerPreview {
		public static readonly DependencyProperty DocumentProperty;
		static ReportDesignerPreview() {
			DependencyPropertyRegistrator<ReportDesignerPreview>.New()
				.RegisterAttached<DependencyObject, ReportDesignerDocument>(
					d => GetDocument(d), out DocumentProperty, null, OnDocumentChanged);
		}
		public static ReportDesignerDocument GetDocument(DependencyObject preview) {
			return (ReportDesignerDocument)preview.GetValue(DocumentProperty);
		}
		public static void SetDocument(DependencyObject preview, ReportDesignerDocument document) {
			preview.SetValue(DocumentProperty, document);
		}
		static void OnDocumentChanged(DependencyObject preview, DependencyPropertyChangedEventArgs e) {
			var oldDocument = (ReportDesignerDocument)e.OldValue;
			var document = (ReportDesignerDocument)e.NewValue;
			// Preview is set through IReportDesignerDocument references rather than through the
			// ReportDesignerDocument type.
			IReportDesignerDocument nativeOldDocument = oldDocument;
			IReportDesignerDocument nativeDocument = document;
			if(oldDocument != null)
				nativeOldDocument.Preview = null;
			if(document != null)
				nativeDocument.Preview = preview;
			// This also runs when the new value is null, which clears the view's Document as well.
			ReportDesignerDocumentView.SetDocument(preview, document);
		}
	}
}
