/*
 * Code-behind for the review-approved tab, handling the alert popup next to the alert image in the
 * same way as the rejections tab. Hovering or clicking the image rebinds the popup list and starts
 * the open storyboard, while mouse leave, a focus change in the root visual, or a property change
 * on the ReviewApproved view model starts the close storyboard. The MainViewModel comes from the
 * layout root's DataContext and is released when the main view is disposed.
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
	public partial class ReviewApprovedTabItemControl : TabItemContentBase
	{
		/// <summary>
		/// Null until a MainViewModel is bound to the layout root, and set back to null when the
		/// main view is disposed.
		/// </summary>
		private MainViewModel mainViewModel;
		public ReviewApprovedTabItemControl()
		{
			InitializeComponent();
			// In the designer no handlers are attached, because they rely on App.Current and its
			// RootVisual.
			if (!App.IsInDesignMode)
			{
				alertImage.MouseEnter += AlertImage_MouseEnter;
                alertImage.MouseLeave += AlertImage_MouseLeave;
                alertImage.MouseLeftButtonUp += AlertImage_MouseLeftButtonUp;
				this.layoutRoot.DataContextChanged += LayoutRoot_DataContextChanged;
				App.Current.ViewDisposed += App_ViewDisposed;
                App.Current.RootVisual.GotFocus += RootVisual_FocusChanged;
                App.Current.RootVisual.LostFocus += RootVisual_FocusChanged;
			}
		}
		/// <summary>
		/// Relies on mainViewModel already being assigned, so it is only called from the
		/// DataContext handler, once for each MainViewModel bound.
		/// </summary>
		public void Startup()
		{
            this.mainViewModel.ReviewApproved.PropertyChanged += MainViewModel_ReviewApproved_PropertyChanged;
		}

        #region Event Handlers

        private void AlertImage_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Rebinding the list's ItemsSource before the open storyboard means the popup opens
            // over a freshly bound list.
            alertPopupItems.Rebind(ItemsControl.ItemsSourceProperty);
            alertPopupOpen.Begin();
        }

        private void AlertImage_MouseLeave(object sender, MouseEventArgs e)
        {
            alertPopupClose.Begin();
        }

        /// <summary>
        /// A click toggles the popup: it closes it if it is open, otherwise it rebinds and opens it
        /// as a hover does.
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
		/// Reacts only to the main view's disposal, detaching every handler the constructor
		/// attached, itself included, so App.Current and the root visual stop referencing this
		/// control.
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
                // Drops the reference to the view model as well once the main view is gone.
                this.mainViewModel = null;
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
        /// A change on the ReviewApproved view model closes an open popup rather than refreshing it
        /// in place.
        /// </summary>
        private void MainViewModel_ReviewApproved_PropertyChanged(object sender, PropertyChangedEventArgs e)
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
