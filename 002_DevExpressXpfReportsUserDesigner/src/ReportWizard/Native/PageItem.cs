/*
 * Holds the checked state of one page indicator in a TemplatesGallery. Setting IsChecked to true
 * navigates the gallery to this item's position in Pages, while SilentlyCheck changes the state
 * without navigating.
 */
using System;
using System.Linq;
using DevExpress.Mvvm;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {

	public class PageItem : BindableBase {
		bool isChecked;
		TemplatesGallery carousel;
		public void SilentlyCheck(bool value) {
			SetProperty(ref this.isChecked, value, () => this.IsChecked);
		}
		public bool IsChecked {
			get { return isChecked; }
			set {
				SetProperty(ref this.isChecked, value, () => this.IsChecked, () => {
					if(value) {
						// The target index is this item's position in the gallery's Pages.
						carousel.NavigateToPage(carousel.Pages.ToList().IndexOf(this), true, false);
					}
				});
			}
		}
		public PageItem(TemplatesGallery carousel) {
			this.carousel = carousel;
		}
	}
}
