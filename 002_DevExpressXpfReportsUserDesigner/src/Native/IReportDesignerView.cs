/*
 * Declares the window side that the report designer drives: it attaches a designer, shows the
 * window over an owner element, and opens, activates or destroys documents. OpenDocument reports
 * completion through its callback.
 */
using DevExpress.Xpf.Docking;
using System;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public interface IReportDesignerView {
		void AttachReportDesigner(ReportDesigner designer);
		void ShowWindow(FrameworkElement owner);
		void OpenDocument(ReportDesignerDocument document, Action<ReportDesignerDocument> onDocumentOpened);
		void DestroyDocument(ReportDesignerDocument document);
		void ActivateDocument(ReportDesignerDocument document);
	}
}
