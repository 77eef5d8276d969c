using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Application-specific UserControl base class for content in tabs
    /// </summary>
    [DebuggerStepThrough]
    public class TabItemContentBase : UserControl
    {
        #region Fields

        /// <summary>
        /// The control that last lost focus while enabled and a tab stop. Its handler is attached
        /// to this control, so the field is set by events that bubble up from inside the tab.
        /// </summary>
        private Control lastFocusedControl;
        /// <summary>
        /// Stays false until the first Loaded event. Until then RestoreFocus does nothing, because
        /// the visual tree may not exist yet.
        /// </summary>
        private bool loaded;

        /// <summary>
        /// Set if data needed to be cleared or refreshed, which triggered a tab change, and we want to avoid changing focus
        /// </summary>
        private bool cancelLoadFocus;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructor, which attaches LostFocus event handler to capture control with focus, so that focus can be returned after returning to tab (as needed)
        /// </summary>
        public TabItemContentBase()
        {
            // No handlers are attached in the designer, so focus is never tracked or restored
            // there.
            if (!App.IsInDesignMode)
            {
                this.LostFocus += TabItemContentBase_LostFocus;
                this.Loaded += TabItemContentBase_Loaded;
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Cancels the load focus.
        /// </summary>
        internal void CancelLoadFocus()
        {
            // This applies only to the next Loaded event, which resets the flag whether or not it
            // was used.
            this.cancelLoadFocus = true;
        }

        /// <summary>
        /// Put focus on the first Control on a tab, or the control that last had focus in this tab
        /// </summary>
        internal void RestoreFocus()
        {
            if (!this.loaded)
            {
                return;
            }

            // need to check "valid" parent UIElement for focus, otherwise will get an exceptions if parent is disabled
            var focusedElement = FocusManager.GetFocusedElement() as Control;
            // Focus that is already on a control able to take it is left alone, so returning to
            // the tab never takes focus from where the user placed it.
            if (focusedElement?.GetCanReceiveFocus() == true)
            {
                // if we already have focus on a valid control do nothing
                return;
            }

            // A remembered control that has since been disabled is skipped, and focus falls back
            // to the first focusable child. BeginInvoke defers the call until the current event
            // and layout pass have finished.
            if (this.lastFocusedControl?.IsEnabled == true)
            {
                //Focus last focused control in this tab
                Dispatcher.BeginInvoke(() => lastFocusedControl.Focus());
            }
            else
            {
                //Focus first control on this tab
                FocusFirstChild();
            }
        }

        /// <summary>
        /// Focuses the first child control.
        /// </summary>
        private void FocusFirstChild()
        {
            // This assumes Content is a FrameworkElement, and the cast throws otherwise. A
            // ContentControl wrapper is unwrapped one level so the search starts at the real page
            // content.
            FrameworkElement childControl = (FrameworkElement)this.Content;
            if (childControl is ContentControl childContentControl)
            {
                childControl = (FrameworkElement)childContentControl.Content;
            }

            // The matches are in the order GetChildrenByType returns them, and element 0 is taken
            // as the "first" control. An empty result leaves focus unchanged.
            var editableControlsInTabItem = childControl.GetChildrenByType<Control>(c => c.GetCanReceiveFocus());

            //Focus first control on this tab
            if (editableControlsInTabItem.Count > 0)
            {
                Dispatcher.BeginInvoke(() => editableControlsInTabItem[0].Focus());
            }
        }


        /// <summary>
        /// Marks the TabItemContentBase as loaded, so that RestoreFocus will do something
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItemContentBase_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again each time the tab is shown, so focus is restored on every
            // visit unless CancelLoadFocus was called just before.
            this.loaded = true;
            if (!this.cancelLoadFocus)
            {
                RestoreFocus();
            }
            this.cancelLoadFocus = false;
        }

        /// <summary>
        /// Save the last Control to receive focus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItemContentBase_LostFocus(object sender, RoutedEventArgs e)
        {
            // remember focus
            try
            {
                // OriginalSource is the inner element that lost focus, which may not be a Control.
                // Any exception while reading it is ignored so focus tracking never disrupts the
                // UI.
                var control = e.OriginalSource as Control;
                if (control?.IsEnabled == true
                    && control?.IsTabStop == true)
                {
                    this.lastFocusedControl = control;
                }
            }
            catch { }
        }

        #endregion Methods
    }
}
