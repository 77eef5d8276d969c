/*
 * Builds the week tab's view model once app data finishes initializing, binds it as the data
 * context and scrolls the item list to the bottom when the model raises FocusNewRow. Handlers
 * attached here are detached when the main view is disposed.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    public partial class WeekTabItemControl : TabItemContentBase
    {
        #region Fields

        /// <summary>
        /// Stays null until Data_Initialized calls Startup, so cleanup must check for null.
        /// </summary>
        private WeekViewModel weekViewModel;

        #endregion

        #region Constructors

        public WeekTabItemControl()
        {
            InitializeComponent();
            CancelLoadFocus();

            // In the designer no data or app events exist, so no handlers are attached.
            if (App.IsInDesignMode) return;

            App.Data.Initialized += Data_Initialized;
            App.Current.ViewDisposed += App_ViewDisposed;

            scrollViewerGrid.MouseLeftButtonDown += ScrollViewerGrid_MouseLeftButtonDown;
        }

        internal void Startup()
        {
            weekViewModel = new WeekViewModel();
            weekViewModel.SelectedWeek = DateTime.Today.ToUnspecifiedKind();
            DataContext = weekViewModel;

            weekViewModel.FocusNewRow += WeekViewModel_FocusNewRow;
        }

        #endregion

        #region Non Public Methods

        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            // Disposal of any other view leaves every subscription in place.
            if (e.View != View.Main) return;

            App.Data.Initialized -= Data_Initialized;
            App.Current.ViewDisposed -= App_ViewDisposed;

            scrollViewerGrid.MouseLeftButtonDown -= ScrollViewerGrid_MouseLeftButtonDown;

            if (weekViewModel != null)
            {
                weekViewModel.FocusNewRow -= WeekViewModel_FocusNewRow;
            }
        }

        private void Data_Initialized(object sender, EventArgs e)
        {
            Startup();
        }

        private void ScrollViewerGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the press handled stops it from bubbling to parent elements.
            e.Handled = true;
        }

        private void WeekViewModel_FocusNewRow(object sender, EventArgs e)
        {
            Action action = () => itemsScrollViewer.ScrollToBottom();
            // The scroll is queued on the dispatcher rather than run inside the event handler.
            Dispatcher.BeginInvoke(action);
        }

        #endregion
    }
}
