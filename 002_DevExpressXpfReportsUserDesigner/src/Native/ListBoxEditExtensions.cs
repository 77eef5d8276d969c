/*
 * Scrolls a list box editor so an item ends up at the top or in the middle of the view. The public
 * methods first let the editor bring the item into view, then post the final positioning to the
 * dispatcher. The core routine runs later, when the item has a container, and sets the offset on
 * the virtualizing panel in item units.
 */
using System.Linq;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Editors;
using System.Windows.Controls;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public static class ListBoxEditExtensions {
		public static void ScrollIntoViewCenter(this ListBoxEdit listBoxEdit, object item) {
			listBoxEdit.ScrollIntoView(item);
			listBoxEdit.Dispatcher.BeginInvoke(new System.Action(() => ScrollIntoViewCore((ListBox)listBoxEdit.EditCore, item, true)));
		}
		public static void ScrollIntoViewTop(this ListBoxEdit listBoxEdit, object item) {
			listBoxEdit.ScrollIntoView(item);
			listBoxEdit.Dispatcher.BeginInvoke(new System.Action(() => ScrollIntoViewCore((ListBox)listBoxEdit.EditCore, item, false)));
		}

		static void ScrollIntoViewCore(ListBox listBox, object item, bool center) {
			var owner = (ListBoxItem)listBox.ItemContainerGenerator.ContainerFromItem(item);
			var scrollViewer = LayoutTreeHelper.GetVisualParents(owner, listBox).OfType<Core.DXVirtualizingStackPanel>().FirstOrDefault();
			// Without a virtualizing panel among the item's visual parents, no further scrolling
			// is done.
			if (scrollViewer == null) return;
			double index = listBox.ItemContainerGenerator.IndexFromContainer(owner);
			if (center) {
				// The offset is measured in items. With a viewport of 11 rows and index 20, the
				// offset is 20 - 5 = 15, which puts the item in the middle row.
				index -= (scrollViewer.ViewportHeight - 1) / 2;
			}
			// Clamps the offset so items near the start stay at offset 0 and the offset never goes
			// past the extent.
			if (index < 0) {
				index = 0;
			} else if (index > scrollViewer.ExtentHeight) {
				index = scrollViewer.ExtentHeight;
			}
			scrollViewer.SetVerticalOffset(index);
		}
	}
}
