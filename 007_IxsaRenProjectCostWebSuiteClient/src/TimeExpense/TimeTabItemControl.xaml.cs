/*
 * Hosts the time entry tab. Once the app data layer raises Initialized, it builds a
 * TimeEntryViewModel for layoutRoot. It runs an alert popup through open and close storyboards,
 * driven by hovering and clicking the alert image and by any focus change in the root visual. It
 * also serves the view model's MoveFocus requests: it saves the focused control, restores it
 * later, or sends focus onward from a field named by property. Every subscription is removed when
 * the main view is disposed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    public partial class TimeTabItemControl : TabItemContentBase
    {
        #region Instance Fields

        private TimeEntryViewModel timeEntryViewModel;

        /// <summary>
        /// Set on a SaveFocus request, then focused and cleared on RestoreFocus. It stays null when
        /// the focused element is not a Control.
        /// </summary>
        private Control savedFocus;

        #endregion


        #region Constructors
        public TimeTabItemControl()
        {
            InitializeComponent();

            if (App.IsInDesignMode)
                return;

            // Hook events
            App.Data.Initialized += Data_Initialized;
            App.Current.ViewDisposed += App_ViewDisposed;
            alertImage.MouseEnter += AlertImage_MouseEnter;
            alertImage.MouseLeave += AlertImage_MouseLeave;
            alertImage.MouseLeftButtonUp += AlertImage_MouseLeftButtonUp;
            scrollViewerGrid.MouseLeftButtonDown += ScrollViewerGrid_MouseLeftButtonDown;
            // Any focus gain or loss inside the root visual closes an open alert popup.
            App.Current.RootVisual.GotFocus += RootVisual_FocusChanged;
            App.Current.RootVisual.LostFocus += RootVisual_FocusChanged;
        }

        #endregion


        #region Functions

        internal void Startup()
        {
            // Create the screen view model
            timeEntryViewModel = new TimeEntryViewModel();
            // The view model is bound on layoutRoot, not on the control itself.
            layoutRoot.DataContext = timeEntryViewModel;

            // Hook events
            timeEntryViewModel.MoveFocus += TimeEntryViewModel_MoveFocus;
        }

        #endregion


        #region Event Handlers

        private void AlertImage_MouseEnter(object sender, MouseEventArgs e)
        {
            // Ensure the checklist is updated
            alertPopupItems.Rebind(ItemsControl.ItemsSourceProperty);

            // Start the popup open animation
            alertPopupOpen.Begin();
        }

        private void AlertImage_MouseLeave(object sender, MouseEventArgs e)
        {
            // Start the popup close animation
            alertPopupClose.Begin();
        }

        /// <summary>
        /// A click toggles the popup. When it is open, the close animation plays and the method
        /// returns. Otherwise it behaves like the hover.
        /// </summary>
        private void AlertImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Mouse click closes popup
            if (alertPopup.IsOpen)
            {
                alertPopupClose.Begin();
                return;
            }

            // Ensure the checklist is updated and start the popup open animation
            alertPopupItems.Rebind(ItemsControl.ItemsSourceProperty);
            alertPopupOpen.Begin();
        }

        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            if (e.View == View.Main)
            {
                App.Data.Initialized -= Data_Initialized;
                App.Current.ViewDisposed -= App_ViewDisposed;
                alertImage.MouseEnter -= AlertImage_MouseEnter;
                alertImage.MouseLeave -= AlertImage_MouseLeave;
                alertImage.MouseLeftButtonUp -= AlertImage_MouseLeftButtonUp;
                scrollViewerGrid.MouseLeftButtonDown -= ScrollViewerGrid_MouseLeftButtonDown;
                App.Current.RootVisual.GotFocus -= RootVisual_FocusChanged;
                App.Current.RootVisual.LostFocus -= RootVisual_FocusChanged;

                // The view model is null if Initialized never fired before the main view was
                // disposed.
                if (timeEntryViewModel != null)
                    timeEntryViewModel.MoveFocus -= TimeEntryViewModel_MoveFocus;
            }
        }

        private void Data_Initialized(object sender, EventArgs e)
        {
            Startup();
        }

        private void RootVisual_FocusChanged(object sender, RoutedEventArgs e)
        {
            if (alertPopup.IsOpen)
                alertPopupClose.Begin();
        }

        private void ScrollViewerGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true; // Prevents closing of popup when alert message is clicked
        }

        private void TimeEntryViewModel_MoveFocus(object sender, MoveFocusEventArgs e)
        {
            if (e.SaveFocus)
            {
                savedFocus = FocusManager.GetFocusedElement() as Control;

                // When focus sits in the date picker's dropdown calendar, the dropdown is closed
                // and the focused element is read again. This keeps the saved control from being
                // the calendar.
                if (savedFocus is Calendar && transactionDateDatePicker.IsDropDownOpen)
                {
                    transactionDateDatePicker.IsDropDownOpen = false;

                    savedFocus = FocusManager.GetFocusedElement() as Control;
                }

                if (savedFocus is ComboBoxItem)
                {
                    // You can't save the focus to an item in the comboboox,
                    // save the focus to the parent combobox instead
                    savedFocus = ItemsControl.ItemsControlFromItemContainer(savedFocus);
                }
            }
            else if (e.RestoreFocus)
            {
                if (savedFocus != null)
                {
                    // Focus is restored later through the dispatcher, not inside this handler.
                    // Clearing savedFocus afterwards makes a later RestoreFocus with no new
                    // SaveFocus do nothing.
                    Action a = () =>
                    {
                        savedFocus.Focus();
                        savedFocus = null;
                    };
                    Dispatcher.BeginInvoke(a);
                }
            }
            else
            {
                // With neither flag set, PropertyName chooses the source field. For example,
                // "TaskId" passes taskIdTextBox together with e.NextControl to the MoveFocus
                // extension.
                switch (e.PropertyName)
                {
                    case "PayCode":
                        this.MoveFocus(payCodeComboBox, e.NextControl);
                        break;

                    case "ProjectId":
                        this.MoveFocus(projectIdTextBox, e.NextControl);
                        break;

                    case "SubCostCategory":
                        this.MoveFocus(subCostCategoryComboBox, e.NextControl);
                        break;

                    case "TaskId":
                        this.MoveFocus(taskIdTextBox, e.NextControl);
                        break;

                    default:
                        // Any other property name throws, so each new property that raises
                        // MoveFocus needs its own case here.
                        throw new System.ArgumentException(string.Format("Invalid Property Name: {0}", e.PropertyName));
                }
            }
        }

        #endregion
    }
}
