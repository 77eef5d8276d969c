/*
 * Extends the tree view so that focus landing on the tree itself is passed to an item, the mouse
 * wheel scrolls by a fixed step, and a bound command can veto each selection change. Items are
 * created as TreeViewItem2, whose ForceFocus is used both for the focus redirect and for restoring
 * a vetoed selection. ForceFocus on the tree sets a flag that suppresses the redirect, which lets
 * Shift+Tab from an item land on the tree. The scroll host is looked up on layout passes until it
 * is found.
 */
using System.Windows.Input;
using System;
using System.Windows.Controls;

using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

using DependencyObject = System.Windows.DependencyObject;
using DependencyProperty = System.Windows.DependencyProperty;
using DependencyPropertyChangedEventArgs = System.Windows.DependencyPropertyChangedEventArgs;
using PropertyMetadata = System.Windows.PropertyMetadata;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using Key = System.Windows.Input.Key;
using MouseButtonEventArgs = System.Windows.Input.MouseButtonEventArgs;
using FocusManager = System.Windows.Input.FocusManager;
using ModifierKeys = System.Windows.Input.ModifierKeys;
using Keyboard = System.Windows.Input.Keyboard;
using RoutedEventArgs = System.Windows.RoutedEventArgs;
using RoutedPropertyChangedEventArgs = System.Windows.RoutedPropertyChangedEventArgs<object>;
using MouseWheelEventArgs = System.Windows.Input.MouseWheelEventArgs;
using ScrollViewer = System.Windows.Controls.ScrollViewer;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public class TreeView2 : System.Windows.Controls.TreeView
    {
        public TreeView2()
        {
            // Outside the designer, layout passes are watched to find the scroll host that
            // OnMouseWheel uses.
            if (!App.IsInDesignMode)
            {
                LayoutUpdated += TreeView_LayoutUpdated;
            }
        }

        #region Properties

        public DelegateCommand<object> SelectedItemChangedCommand
        {
            get => (DelegateCommand<object>) GetValue(SelectedItemChangedCommandProperty);
            set => SetValue(SelectedItemChangedCommandProperty, value);
        }

        public static readonly DependencyProperty SelectedItemChangedCommandProperty =
            DependencyProperty.Register(nameof(SelectedItemChangedCommand), typeof(DelegateCommand<object>),
                typeof(TreeView2), new PropertyMetadata(OnSelectedItemChangedCommandChanged));

        #endregion

        #region Methods

        public bool ForceFocus()
        {
            // The flag is set only for the duration of Focus, so OnGotFocus leaves focus on the
            // tree instead of moving it to an item.
            forceFocus = true;
            var focused = Focus();
            forceFocus = false;
            return focused;
        }

        /// <summary>
        /// Every generated item is a TreeViewItem2, which the focus redirect and the tab handling
        /// rely on.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TreeViewItem2();
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            if (forceFocus) return;
            var focusedElement = FocusManager.GetFocusedElement();
            var focusedTreeView = focusedElement as System.Windows.Controls.TreeView;
            // Only focus on the tree control itself is redirected, to the selected item's
            // container or, with no selection, to the first item's container; focus arriving on an
            // item passes through.
            if (focusedElement == this)
            {
                if (focusedTreeView.SelectedItem != null)
                {
                    (this.GetContainerFromItem(focusedTreeView.SelectedItem) as TreeViewItem2)?.ForceFocus();
                }
                else if (focusedTreeView.Items.Count > 0)
                {
                    (this.GetContainerFromItem(focusedTreeView.Items[0]) as TreeViewItem2)?.ForceFocus();
                }
            }
            base.OnGotFocus(e);
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            if (e == null) return;
            // Only the sign of Delta is used: each wheel event moves 50 units, upward for a
            // positive Delta and downward for a negative one.
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + Math.Sign(e.Delta)*-50);
        }

        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs e)
        {
            base.OnSelectedItemChanged(e);
            // The command is skipped while a vetoed selection is being put back, so restoring it
            // does not run the command again.
            if (resettingSelected) return;
            var parameter = new SelectedItemChangedCommandParameter(e);
            // With no command bound, selection changes are neither checked nor recorded.
            if (SelectedItemChangedCommand != null)
            {
                if (SelectedItemChangedCommand.CanExecute(parameter))
                {
                    // The container is remembered only when the command accepts, so a veto returns
                    // to the last accepted selection.
                    previousSelectedContainer = this.GetSelectedContainer() as TreeViewItem2;
                    SelectedItemChangedCommand.Execute(parameter);
                }
                else
                {
                    // On a veto, the previous container is selected and focused again under the
                    // resettingSelected guard.
                    resettingSelected = true;
                    this.SetSelectedContainer(previousSelectedContainer);
                    previousSelectedContainer?.ForceFocus();
                    resettingSelected = false;
                }
            }
        }

        private static void OnSelectedItemChangedCommandChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
        }

        private void TreeView_LayoutUpdated(object sender, EventArgs e)
        {
            if (scrollViewer == null)
            {
                scrollViewer = this.GetScrollHost();
                if (scrollViewer != null)
                {
                    // Unsubscribes once the host is found, so the lookup stops running on later
                    // layout passes.
                    LayoutUpdated -= TreeView_LayoutUpdated;
                }
            }
        }

        #endregion

        #region Member Variables

        private bool forceFocus;
        private TreeViewItem2 previousSelectedContainer;
        private bool resettingSelected;
        private ScrollViewer scrollViewer;

        #endregion
    }
}
