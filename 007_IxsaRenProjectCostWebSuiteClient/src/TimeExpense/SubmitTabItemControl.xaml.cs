/*
 * Builds the tab content for the submit view and gives it a SubmitViewModel as DataContext once
 * application data reports it is initialized. When the main view is disposed, it drops that view
 * model and unsubscribes from both events.
 */
using System.Windows.Controls;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    public partial class SubmitTabItemControl : TabItemContentBase
    {
        /// <summary>
        /// Stays null until App.Data raises Initialized, so bindings have no data before then.
        /// </summary>
        private SubmitViewModel submitViewModel;

        public SubmitTabItemControl()
        {
            InitializeComponent();
            CancelLoadFocus();

            // In design mode nothing is subscribed, so Startup is never called and no view model
            // is created.
            if (!App.IsInDesignMode)
            {
                App.Data.Initialized += Data_Initialized;
                App.Current.ViewDisposed += App_ViewDisposed;
            }
        }

        public void Startup()
        {
            submitViewModel = new SubmitViewModel();
            base.DataContext = submitViewModel;
        }

        /// <summary>
        /// Only disposal of the Main view tears this down; other views leave the subscriptions in
        /// place.
        /// </summary>
        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            if (e.View == View.Main)
            {
                base.DataContext = null;
                submitViewModel = null;
                App.Data.Initialized -= Data_Initialized;
                App.Current.ViewDisposed -= App_ViewDisposed;
            }
        }

        private void Data_Initialized(object sender, System.EventArgs e)
        {
            Startup();
        }
    }
}
