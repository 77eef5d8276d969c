/*
 * Creates a RejectionsViewModel as the layout root's data context each time the app's data raises
 * Initialized. It removes both app-level subscriptions once the main view is disposed.
 */
using System;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    public partial class RejectionsTabItemControl : TabItemContentBase
    {
        private RejectionsViewModel rejectionsViewModel;

        public RejectionsTabItemControl()
        {
            InitializeComponent();

            if (!App.IsInDesignMode)
            {
                App.Data.Initialized += Data_Initialized;
                App.Current.ViewDisposed += App_ViewDisposed;
            }
        }

        /// <summary>
        /// Each call builds a fresh view model and replaces the previous data context.
        /// </summary>
        internal void Startup()
        {
            rejectionsViewModel = new RejectionsViewModel();
            layoutRoot.DataContext = rejectionsViewModel;
        }

        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            // Disposal of any view other than Main leaves the subscriptions in place.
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
    }

    /// <summary>
    /// Carries the number of a rejected transaction; the value is fixed at construction.
    /// </summary>
    public class RejectedTransactionChangedEventArgs : EventArgs
    {
        public RejectedTransactionChangedEventArgs(int transactionNumber)
        {
            TransactionNumber = transactionNumber;
        }

        public int TransactionNumber { get; private set; }
    }
}
