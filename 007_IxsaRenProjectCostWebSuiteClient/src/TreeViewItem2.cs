/*
 * Tree item that stays out of the Tab order except during its own key handling, so Tab moves past
 * the tree instead of through every item, while other keys can still move between items.
 */
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public class TreeViewItem2 : TreeViewItem
    {
        public TreeViewItem2()
        {
            IsTabStop = false;
        }

        public void ForceFocus()
        {
            // The tab stop is enabled only around Focus, so the item can take focus and then drop
            // out of the Tab order again.
            IsTabStop = true;
            IsSelected = true;
            Focus();
            IsTabStop = false;
        }

        #region Methods

        #region Event Methods

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TreeViewItem2();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Selects and focuses the item before the base click handling runs.
            ForceFocus();
            base.OnMouseLeftButtonDown(e);
        }

        /// <summary>
        /// Tab disables every item's tab stop so that focus leaves the tree, and with Shift alone
        /// focus goes to the tree itself. Any other key enables the tab stops during the base
        /// handling, and they are always disabled again afterwards.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e != null)
            {
                if (e.Key == Key.Tab)
                {
                    SetTabStops(false);
                    if (System.Windows.Input.Keyboard.Modifiers == ModifierKeys.Shift)
                    {
                        ((TreeView2) this.GetParentTreeView()).ForceFocus();
                    }
                }
                else
                {
                    SetTabStops(true);
                }
            }
            base.OnKeyDown(e);
            SetTabStops(false);
        }

        #endregion

        private void SetTabStops(bool treeViewItemTabStopEnabled)
        {
            var tv = this.GetParentTreeView();
            if (tv != null)
            {
                var containers = tv.GetDescendantContainers();
                foreach (var item in containers)
                {
                    item.IsTabStop = treeViewItemTabStopEnabled;
                }
            }
        }

        #endregion
    }
}
