/*
 * Hosts the reports tab. After the app's data is initialized, it creates a ReportsViewModel, binds
 * it to the layout root and listens for its MoveFocus requests to focus the project id box. Left
 * mouse presses on the scroll viewer grid are marked handled. When the main view is disposed, it
 * removes every handler it added, including the view model's if one was created.
 */
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System;
using System.Windows.Controls;
using System.Windows.Input;


namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    public partial class ReportsTabItemControl : TabItemContentBase
    {
        private ReportsViewModel reportsViewModel;

        #region Constructor

        public ReportsTabItemControl()
        {
            InitializeComponent();

            if (!App.IsInDesignMode)
            {
                App.Data.Initialized += Data_Initialized;
                App.Current.ViewDisposed += App_ViewDisposed;
                // Marking these presses handled keeps them from reaching the tab strip.
                scrollViewerGrid.MouseLeftButtonDown += ScrollViewerGrid_MouseLeftButtonDown;
            }
        }

        #endregion

        #region Methods

        internal void Startup()
        {
            reportsViewModel = new ReportsViewModel();

            layoutRoot.DataContext = reportsViewModel;
            // Each Startup call subscribes the new view model. Only the model held in
            // reportsViewModel at disposal time is unsubscribed.
            reportsViewModel.MoveFocus += ReportsViewModel_MoveFocus;
        }

        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            // do the cleanup that the constructor set up
            if (e.View == View.Main)
            {
                App.Data.Initialized -= Data_Initialized;
                App.Current.ViewDisposed -= App_ViewDisposed;
                scrollViewerGrid.MouseLeftButtonDown -= ScrollViewerGrid_MouseLeftButtonDown;

                // Still null if the data was never initialized before the main view went away.
                if (reportsViewModel != null)
                {
                    reportsViewModel.MoveFocus -= ReportsViewModel_MoveFocus;
                }
            }
        }

        private void Data_Initialized(object sender, EventArgs e)
        {
            Startup();
        }

        private void ReportsViewModel_MoveFocus(object sender, MoveFocusEventArgs e)
        {
            // only plain focus moves are handled here
            if (!e.SaveFocus && !e.RestoreFocus)
            {
                // "ProjectId" is the only mapped name and any other name throws, so a new focus
                // request raised by the view model needs a case here.
                switch (e.PropertyName)
                {
                    case "ProjectId":
                        // Passes the project id text box and the request's NextControl flag to the
                        // MoveFocus helper.
                        this.MoveFocus(projectIdTextBox, e.NextControl);
                        break;

                    default:
                        throw new ArgumentException(string.Format("Invalid Property Name: {0}", e.PropertyName));
                }
            }
        }

        private void ScrollViewerGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // prevent drag & drop of TabItems
            e.Handled = true;
        }

        #endregion
    }
}
