/*
 * Drives the expense entry tab: once the shared data is initialized it creates the entry view
 * model and binds it to the layout root, then carries out the focus requests that the view model
 * raises. It also opens and closes an alert popup through storyboards. Hovering or clicking the
 * alert image opens the popup, and leaving the image or any focus change in the root visual closes
 * it. Every handler attached in the constructor, plus the view model's focus handler, is detached
 * when the main view is disposed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    public partial class ExpenseTabItemControl : TabItemContentBase
    {
        #region Constructors
        public ExpenseTabItemControl()
        {
            InitializeComponent();

            // In design mode no handlers are attached, so the view model is never created.
            if(App.IsInDesignMode == false)
            {
                App.Data.Initialized += Data_Initialized;
                App.Current.ViewDisposed += App_ViewDisposed;

                alertImage.MouseEnter += AlertImage_MouseEnter;
                alertImage.MouseLeave += AlertImage_MouseLeave;
                alertImage.MouseLeftButtonUp += AlertImage_MouseLeftButtonUp;

                scrollViewerGrid.MouseLeftButtonDown += ScrollViewerGrid_MouseLeftButtonDown;

                // Both focus events share one handler, so any focus movement in the application
                // closes an open alert popup.
                App.Current.RootVisual.GotFocus += RootVisual_FocusChanged;
                App.Current.RootVisual.LostFocus += RootVisual_FocusChanged;
            }
        }
        #endregion

        #region Methods
        internal void Startup()
        {
            expenseEntryViewModel = new ExpenseEntryViewModel();
            // The view model is bound to the layout root, not to the control itself.
            layoutRoot.DataContext = expenseEntryViewModel;
            // The focus handler is attached here because the view model exists only after Startup
            // has run.
            expenseEntryViewModel.MoveFocus += ExpenseEntryViewModel_MoveFocus;
        }
        #endregion

        #region Event Handlers
        private void AlertImage_MouseEnter(object sender, MouseEventArgs e)
        {
            // The item list's binding is refreshed before the open storyboard runs, so the popup
            // lists the alerts as they are now.
            alertPopupItems.Rebind(ItemsControl.ItemsSourceProperty);
            alertPopupOpen.Begin();
        }

        private void AlertImage_MouseLeave(object sender, MouseEventArgs e)
        {
            alertPopupClose.Begin();
        }

        private void AlertImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A click toggles the popup: it closes the popup if open and otherwise refreshes and
            // opens it, as on hover.
            if (alertPopup.IsOpen == true)
            {
                alertPopupClose.Begin();
            }
            else
            {
                alertPopupItems.Rebind(ItemsControl.ItemsSourceProperty);
                alertPopupOpen.Begin();
            }
        }

        void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            if(e.View == Client.View.Main)
            {
                App.Data.Initialized -= Data_Initialized;
                App.Current.ViewDisposed -= App_ViewDisposed;
                
                alertImage.MouseEnter -= AlertImage_MouseEnter;
                alertImage.MouseLeave -= AlertImage_MouseLeave;
                alertImage.MouseLeftButtonUp -= AlertImage_MouseLeftButtonUp;

                scrollViewerGrid.MouseLeftButtonDown -= ScrollViewerGrid_MouseLeftButtonDown;

                App.Current.RootVisual.GotFocus -= RootVisual_FocusChanged;
                App.Current.RootVisual.LostFocus -= RootVisual_FocusChanged;

                // Startup may not have run before disposal, so the view model can still be null
                // here.
                if(expenseEntryViewModel != null)
                {
                    expenseEntryViewModel.MoveFocus -= ExpenseEntryViewModel_MoveFocus;
                }
            }
        }

        private void Data_Initialized(object sender, EventArgs e)
        {
            Startup();
        }

        /// <summary>
        /// Handles one of three requests: save the current focus, restore the saved focus, or move
        /// focus from the control for a named property to e.NextControl.
        /// </summary>
        void ExpenseEntryViewModel_MoveFocus(object sender, MoveFocusEventArgs e)
        {
            if (e.SaveFocus == true)
            {
                // The cast gives null when the focused element is not a Control.
                savedFocus = FocusManager.GetFocusedElement() as Control;

	            // A focused Calendar while the date picker's drop-down is open means focus is
	            // inside the picker's pop-up, so the drop-down is closed and focus is read again
	            // to record the element that holds it afterwards.
	            if (savedFocus is Calendar && transactionDateDatePicker.IsDropDownOpen)
	            {
		            transactionDateDatePicker.IsDropDownOpen = false;
		            savedFocus = FocusManager.GetFocusedElement() as Control;
	            }
	            // A focused ComboBoxItem is replaced by the ComboBox that owns it.
	            if (savedFocus is ComboBoxItem)
	            {
		            savedFocus = ItemsControl.ItemsControlFromItemContainer(savedFocus) as Control;
	            }
            }
            else if (e.RestoreFocus == true)
            {
                // Restoring with nothing saved does nothing.
                if(savedFocus != null)
                {
                    Action action = () =>
                        {
                            savedFocus.Focus();
                            savedFocus = null;
                        };
                    // Focus is set through the dispatcher so that it runs after the current event
                    // finishes, and savedFocus is cleared at that point, so a second restore
                    // request does nothing.
                    Dispatcher.BeginInvoke(action);
                }
            }
            else
            {
                // Each property name maps to the control that edits that field, and an unknown
                // name throws an ArgumentException.
                switch (e.PropertyName)
                {
                    case "CreditCard":
                        this.MoveFocus(creditCardComboBox, e.NextControl);
                        break;
                    case "Currency":
                        this.MoveFocus(currencyComboBox, e.NextControl);
                        break;
                    case "PayCode":
                        this.MoveFocus(payCodeComboBox, e.NextControl);
                        break;
                    case "ProjectId":
                        this.MoveFocus(projectIdTextBox, e.NextControl);
                        break;
                    case "PurchaseTax":
                        this.MoveFocus(purchaseTaxComboBox, e.NextControl);
                        break;
                    case "SubCostCategory":
                        this.MoveFocus(subCostCategoryComboBox, e.NextControl);
                        break;
                    case "TaskId":
                        this.MoveFocus(taskIdTextBox, e.NextControl);
                        break;
                    case "TransactionDate":
                        this.MoveFocus(transactionDateDatePicker, e.NextControl);
                        break;
                    default:
                        throw new ArgumentException(String.Format("Invalid Property Name: {0}", e.PropertyName));
                }
            }
        }

        void RootVisual_FocusChanged(object sender, RoutedEventArgs e)
        {
            if (alertPopup.IsOpen == true)
            {
                alertPopupClose.Begin();
            }
        }

        /// <summary>
        /// Marking the press as handled stops it from routing on to ancestor elements.
        /// </summary>
        void ScrollViewerGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
        #endregion

        #region Fields
        private ExpenseEntryViewModel expenseEntryViewModel;
        /// <summary>
        /// Holds the control recorded by a save request until a restore request focuses it and
        /// clears it back to null.
        /// </summary>
        private Control savedFocus;
        #endregion
    }
}
