using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner {
	public class ReportDesignerClassicView : ReportDesignerDocumentsViewBase {
		/// <summary>
		/// The only change is a default style key, so this view gets its own theme template.
		/// </summary>
		static ReportDesignerClassicView() {
			DependencyPropertyRegistrator<ReportDesignerClassicView>.New()
				.OverrideDefaultStyleKey();
		}
	}
}
