/*
 * Finds the innermost content of nested content hosts; the selector class adds no members to its
 * generic base.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ReportDesignerDocumentSelector : ReportDesignerDocumentSelectorBase<DependencyObject> {
	}
	public static class ReportDesignerDocumentViewSelectorHelper {
		public static object GetContent(object contentContainer) {
			// Unfold follows GetContentCore from each object to its content until it returns null,
			// and LastOrDefault keeps the deepest item reached.
			return contentContainer.Unfold(GetContentCore, x => x == null).LastOrDefault();
		}
		static object GetContentCore(object contentContainer) {
			ContentControl cc = contentContainer as ContentControl;
			if(cc != null) {
				return cc.Content;
			}
			ContentPresenter cp = contentContainer as ContentPresenter;
			if(cp != null) {
				return cp.Content;
			}
			// Any object other than a ContentControl or ContentPresenter ends the chain.
			return null;
		}
	}
}
