using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
	// The report wizard's gallery of template pages. Checking a PageItem navigates here; navigating
	// marks the target page as the only checked one, without navigating again.
	public class TemplatesGallery : Control {
		public ObservableCollection<PageItem> Pages { get; } = new ObservableCollection<PageItem>();
		public int CurrentPageIndex { get; private set; }

		public void NavigateToPage(int pageIndex, bool animate, bool force) {
			if(pageIndex < 0 || pageIndex >= Pages.Count || (pageIndex == CurrentPageIndex && !force))
				return;
			CurrentPageIndex = pageIndex;
			for(int i = 0; i < Pages.Count; i++)
				Pages[i].SilentlyCheck(i == pageIndex);
		}
	}
}
