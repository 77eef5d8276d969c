/*
 * Code-behind for the rejections tab that shows and hides the alert popup next to the alert image
 * by starting its open or close storyboard. It opens on hover, toggles on click, and closes on
 * mouse leave, on any focus change in the application's root visual, and whenever the Rejections
 * view model raises a property change. The MainViewModel arrives through the layout root's
 * DataContext, and only then does Startup subscribe to its Rejections object. The handlers
 * attached in the constructor are detached when the main view is disposed.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using IxsaRen.RSA;

namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{
    public partial class RejectionsTabItemControl : TabItemContentBase
    {
        /// <summary>
        /// Set only from the layout root's DataContext, so it stays null until a MainViewModel is
        /// bound there.
        /// </summary>
        private MainViewModel mainViewModel;

        public RejectionsTabItemControl()
        {
            InitializeComponent();
            // Wiring is skipped in the designer, where App.Current and its RootVisual cannot be
            // relied on.
            if (!App.IsInDesignMode)
            {
                alertImage.MouseEnter += AlertImage_MouseEnter;
                alertImage.MouseLeave += AlertImage_MouseLeave;
                alertImage.MouseLeftButtonUp += AlertImage_MouseLeftButtonUp;
                this.layoutRoot.DataContextChanged += LayoutRoot_DataContextChanged;
                App.Current.ViewDisposed += App_ViewDisposed;
                // Both focus events share one handler, so focus moving anywhere in the root visual
                // closes an open popup.
                App.Current.RootVisual.GotFocus += RootVisual_FocusChanged;
                App.Current.RootVisual.LostFocus += RootVisual_FocusChanged;
            }
        }
        /// <summary>
        /// Needs mainViewModel to be set first, which is why it is called only from
        /// LayoutRoot_DataContextChanged after the assignment. It runs again each time the
        /// DataContext becomes a MainViewModel.
        /// </summary>
        public void Startup()
        {
            this.mainViewModel.Rejections.PropertyChanged += MainViewModel_Rejections_PropertyChanged;
        }

        #region Event Handlers

        private void AlertImage_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The ItemsSource binding of the popup list is rebound before the open storyboard
            // starts, so the popup opens over a freshly bound list.
            alertPopupItems.Rebind(ItemsControl.ItemsSourceProperty);
            alertPopupOpen.Begin();
        }

        private void AlertImage_MouseLeave(object sender, MouseEventArgs e)
        {
            alertPopupClose.Begin();
        }

        /// <summary>
        /// A click toggles the popup: it closes it when open, otherwise it rebinds and opens it the
        /// same way a hover does.
        /// </summary>
        private void AlertImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (alertPopup.IsOpen)
            {
                alertPopupClose.Begin();
            }
            else
            {
                alertPopupItems.Rebind(ItemsControl.ItemsSourceProperty);
                alertPopupOpen.Begin();
            }
        }

        /// <summary>
        /// Only disposal of the main view matters here. The constructor's handlers, including this
        /// one, are removed so that App.Current and its root visual no longer hold references to
        /// this control.
        /// </summary>
        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            if (e.View == View.Main)
            {
                alertImage.MouseEnter -= AlertImage_MouseEnter;
                alertImage.MouseLeave -= AlertImage_MouseLeave;
                alertImage.MouseLeftButtonUp -= AlertImage_MouseLeftButtonUp;
                this.layoutRoot.DataContextChanged -= LayoutRoot_DataContextChanged;
                App.Current.ViewDisposed -= App_ViewDisposed;
                App.Current.RootVisual.GotFocus -= RootVisual_FocusChanged;
                App.Current.RootVisual.LostFocus -= RootVisual_FocusChanged;
            }
        }
        private void LayoutRoot_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is MainViewModel)
            {
                this.mainViewModel = e.NewValue as MainViewModel;
                this.Startup();
            }
        }

        /// <summary>
        /// Any property change on the Rejections view model closes an open popup rather than
        /// leaving it over data that has changed.
        /// </summary>
        private void MainViewModel_Rejections_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (alertPopup.IsOpen)
            {
                alertPopupClose.Begin();
            }
        }

        private void RootVisual_FocusChanged(object sender, RoutedEventArgs e)
        {
            if (alertPopup.IsOpen)
            {
                alertPopupClose.Begin();
            }
        }

        #endregion
    }
}
