/*
 * Turns the report command tree built by the base behavior into menu items on the attached button.
 * A BarSplitButtonItem gets a fresh popup menu with nested sub-items and separators. An
 * AppBarButton gets a flat flyout in which each report becomes one item. The base calls
 * UpdateTarget on attach and whenever the service or its reports change, so each call rebuilds the
 * menu from scratch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.WindowsUI;

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
    /// <summary>
    /// Allows to implement various print preview buttons for the in-place printing support.
    /// </summary>
    [TargetType(typeof(BarSplitButtonItem))]
    public class ReportManagerBehavior : ReportManagerBehaviorBase<DependencyObject> {
        const string UnsupportedTargetMessage = "The ReportManagerBehavior can be used only with the BarSplitButtonItem and AppBarButton components.";
        protected override void OnAttached() {
            base.OnAttached();
            if(AssociatedObject is BarSplitButtonItem) return;
            if(AssociatedObject is AppBarButton) return;
            // Any other target type is rejected at attach time, before UpdateTarget could silently
            // do nothing for it.
            throw new InvalidOperationException(UnsupportedTargetMessage);
        }
        protected override void UpdateTarget(IEnumerable<ReportManagerBehaviorBase<DependencyObject>.ReportCommand> commands) {
            if(AssociatedObject is BarSplitButtonItem) { UpdateBarSplitButtonItem((BarSplitButtonItem)AssociatedObject, commands); return; }
			if(AssociatedObject is AppBarButton) { UpdateAppBarButton((AppBarButton)AssociatedObject, commands); return; }
        }
        void UpdateBarSplitButtonItem(BarSplitButtonItem target, IEnumerable<ReportCommand> commands) {
			PopupMenu popupMenu = new PopupMenu();
            // With no service or no reports, an empty popup menu is still assigned, replacing
            // whatever menu was there before.
            if(commands == null || commands.Count() == 0) {
                target.PopupControl = popupMenu;
				return;
			}				
            PopulateBarItemsHolder(popupMenu, commands);
			target.PopupControl = popupMenu;
        }
        void UpdateAppBarButton(AppBarButton target, IEnumerable<ReportCommand> commands) {
            if(commands == null || commands.Count() == 0) {
				// Unlike the split button, the app bar button loses its flyout entirely when there
				// are no commands.
				target.Flyout = null;
                return;
            }
            MenuFlyout menuFlyout = new MenuFlyout() { ShowIndicator = true };
            foreach(var item in PopulateMenuFlyout(commands))
                menuFlyout.Items.Add(item);
			target.Flyout = menuFlyout;
        }
        void PopulateBarItemsHolder(ILinksHolder barLinksHolder, IEnumerable<ReportCommand> commands) {
            foreach(var command in commands)
                if(command.IsSeparator)
                    barLinksHolder.Items.Add(new BarItemSeparator());
                else if(command.Commands.Count > 0) {
                    var subItem = new BarSubItem() { Content = command.Content };
                    barLinksHolder.Items.Add(subItem);
                    // The recursion mirrors the command tree, so a report entry becomes a submenu
                    // that holds its child commands, such as print and edit.
                    PopulateBarItemsHolder(subItem, command.Commands);
                }
                else
                    barLinksHolder.Items.Add(new BarButtonItem() { Content = command.Content, Glyph = command.Glyph, LargeGlyph = command.LargeGlyph, Command = command.Command });
        }
        IList<MenuFlyoutItem> PopulateMenuFlyout(IEnumerable<ReportCommand> commands) {
            var result = new List<MenuFlyoutItem>();
            foreach(var command in commands)
                if(!command.IsSeparator)
                    if(command.Commands.Count > 0) {
                        // The flyout is only one level deep. A report's child commands are
                        // dropped, and the report item itself runs the report's ShowCommand.
                        // Separators are skipped entirely.
                        result.Add(new MenuFlyoutItem() { Content = command.Content, Command = command.Report.ShowCommand });
                    } else {
                        result.Add(new MenuFlyoutItem() { Content = command.Content, Command = command.Command });
                    }
            return result;
        }
    }
}
