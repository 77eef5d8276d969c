/*
 * Opens a context menu for a grid row whose inherited DataContext describes diagram items. When
 * the right mouse button is released, the row's items are selected in the diagram. A menu is then
 * built from the row's context-menu template plus the report designer's customization actions, and
 * it is shown at the mouse. The template menu only supplies items, which are handed to a new
 * DiagramMenu. When that menu closes, its handler is removed and its data contexts and item links
 * are cleared, so each click builds a fresh menu.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ContextMenuBehavior : Behavior<RowControl> {
		public static readonly DependencyProperty DataContextProperty;
		static ContextMenuBehavior() {
			// Registered with Inherits, so a value set on an ancestor element reaches the behavior
			// without an explicit binding.
			DependencyPropertyRegistrator<ContextMenuBehavior>.New().Register<XRDiagramContextMenuItemsData>(d => d.DataContext, out DataContextProperty, null, FrameworkPropertyMetadataOptions.Inherits);
		}
		public XRDiagramContextMenuItemsData DataContext {
			get { return (XRDiagramContextMenuItemsData)GetValue(DataContextProperty); }
			set { SetValue(DataContextProperty, value); }
		}
		protected override void OnAttached() {
			AssociatedObject.PreviewMouseRightButtonUp += OnPreviewMouseRightButtonUp;
			base.OnAttached();
		}
		protected override void OnDetaching() {
			AssociatedObject.PreviewMouseRightButtonUp -= OnPreviewMouseRightButtonUp;
			base.OnDetaching();
		}
		void OnPreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e) {
			if(DataContext != null && DataContext.Diagram != null && DataContext.DiagramItems != null) {
				// Selection runs only when the item list is non-empty, and any exception from
				// SelectItems is ignored so the menu still opens.
				DataContext.DiagramItems.If(x => x.Any())
					.Do(x => {
						try {
							DataContext.Diagram.SelectItems(x);
						} catch { }
					});
			}
			var popup = CreatePopupMenu();
			popup.Do(x => {
				x.Closed += OnContextMenuClosed;
				x.ShowPopup(AssociatedObject);
			});
		}
		DevExpress.Xpf.Bars.PopupMenu CreatePopupMenu() {
			var template = ReportExplorerHelper.GetContextMenuTemplate(AssociatedObject);
			var menu = template.CreateObjectFromTemplate<DevExpress.Xpf.Bars.PopupMenu>();
			if(menu == null) return null;
			var popupActions = menu.Items.Cast<IBarManagerControllerAction>().ToList();
			// menu.Name is read here, while menu is still the template menu, and becomes the
			// container name that customization actions are filtered by. The combined actions
			// sequence stays lazy.
			var actions = popupActions.Concat(ContextMenuCustomizationHelper.GetCustomizationActions(DataContext.Diagram, menu.Name));
			menu.Items.Clear();
			// The template menu's items are cleared first, and then the same action objects are
			// handed to a new DiagramMenu through this factory.
			menu = new DevExpress.Xpf.Diagram.DiagramMenu(() => actions);
			BarNameScope.SetIsScopeOwner(menu, true);
			SetDataContext(actions.OfType<FrameworkContentElement>(), DataContext);
			menu.PlacementTarget = AssociatedObject;
			menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Mouse;
			return menu;
		}
		void OnContextMenuClosed(object sender, EventArgs e) {
			DevExpress.Xpf.Bars.PopupMenu popup = (DevExpress.Xpf.Bars.PopupMenu)sender;
			popup.Closed -= OnContextMenuClosed;
			// Resets the data contexts of items, their sub-item children and links, then clears
			// the links, so the closed menu no longer holds the row's data.
			SetDataContext(popup.Items.OfType<BarItem>(), null);
			SetDataContext(popup.ItemLinks, null);
			popup.ItemLinks.Clear();
		}
		/// <summary>
		/// Recurses into BarSubItem children so nested menu entries get the same data context.
		/// </summary>
		void SetDataContext(IEnumerable<FrameworkContentElement> items, object dataContext) {
			foreach(var barItem in items) {
				barItem.DataContext = dataContext;
				var subItem = barItem as BarSubItem;
				if(subItem != null) {
					SetDataContext(subItem.Items.Cast<BarItem>(), dataContext);
				}
			}
		}
	}
}
