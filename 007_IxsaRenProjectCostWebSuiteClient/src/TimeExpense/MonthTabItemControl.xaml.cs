/*
 * Hosts the month tab's content. It waits for the app data layer's Initialized event, then builds
 * a MonthViewModel, makes it the DataContext and selects today's date. Its app-level handlers stay
 * attached until the main view is disposed.
 */
using System;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    public partial class MonthTabItemControl : TabItemContentBase
    {
        #region Instance Fields

        private MonthViewModel monthViewModel;

        #endregion


        #region Constructors
        public MonthTabItemControl()
        {
            InitializeComponent();

            // In the designer the constructor returns before subscribing, so design mode never
            // touches App.Data or App.Current events.
            if (App.IsInDesignMode)
                return;

            // Hook events
            App.Data.Initialized += Data_Initialized;
            App.Current.ViewDisposed += App_ViewDisposed;
        }

        #endregion


        #region Functions

        /// <summary>
        /// Each Initialized raise runs this again, replacing the view model and the DataContext.
        /// </summary>
        internal void Startup()
        {
            // Create the screen view model
            monthViewModel = new MonthViewModel();
            DataContext = monthViewModel;

            // Start with the current month selected
            monthViewModel.SelectedMonth = DateTime.Today.ToUnspecifiedKind();
        }

        #endregion


        #region Event Handlers

        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            // Handlers are removed only when the Main view goes away; disposal of any other view
            // leaves them attached.
            if (e.View == View.Main)
            {
                App.Data.Initialized -= Data_Initialized;
                App.Current.ViewDisposed -= App_ViewDisposed;
            }
        }

        private void Data_Initialized(object sender, EventArgs e)
        {
            Startup();
        }

        #endregion
    }
}
