/*
 * Behavior for a grid inside a gallery item that builds a popup menu from the
 * GalleryItemContextMenuTemplate resource and sets it as the enclosing item's context menu.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SetGalleryItemContextMenuBehavior : Behavior<System.Windows.Controls.Grid> {
		protected override void OnAttached() {
			base.OnAttached();
			// Single requires exactly one GalleryItemControl among the visual parents; none or
			// several throw.
			var item = AssociatedObject.GetVisualParents().OfType<GalleryItemControl>().Single();
			var dataTemplate = AssociatedObject.TryFindResource("GalleryItemContextMenuTemplate");
			var m = XamlTemplateHelper.CreateObjectFromTemplate<PopupMenu>((DataTemplate)dataTemplate);
			BarManager.SetDXContextMenu(item, m);
		}

		protected override void OnDetaching() {
			base.OnDetaching();
		}
	}
}
