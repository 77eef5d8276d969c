/*
 * Registers an attached Document property with a null default and static accessors. It links any
 * DependencyObject view to a ReportDesignerDocument, and the abstract class serves only as the
 * owner of that property. ReportDesignerPreview sets this property on each preview it handles.
 */
using System.Windows;
using DevExpress.Mvvm.UI.Native;
namespace DevExpress.Xpf.Reports.UserDesigner {
	public abstract class ReportDesignerDocumentView {
		public static readonly DependencyProperty DocumentProperty;
		static ReportDesignerDocumentView() {
			DependencyPropertyRegistrator<ReportDesignerDocumentView>.New()
				.RegisterAttached(d => GetDocument(d), out DocumentProperty, (ReportDesignerDocument)null);
		}
		public static ReportDesignerDocument GetDocument(DependencyObject view) {
			return (ReportDesignerDocument)view.GetValue(DocumentProperty);
		}
		public static void SetDocument(DependencyObject view, ReportDesignerDocument document) {
			view.SetValue(DocumentProperty, document);
		}
	}
}
