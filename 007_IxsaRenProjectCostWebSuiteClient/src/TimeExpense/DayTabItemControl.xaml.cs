/*
 * Builds the day view model only after the shared application data reports that it is initialized,
 * then makes it the control's data context with today's date selected. The constructor subscribes
 * to the data-initialized and view-disposed events, and both handlers are detached when the main
 * view is disposed.
 */
using System;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    public partial class DayTabItemControl : TabItemContentBase
    {
        #region Constructors

        public DayTabItemControl()
        {
            InitializeComponent();

            // In design mode nothing is subscribed, so Startup never runs and no data context is
            // set.
            if(App.IsInDesignMode == false)
            {
                App.Data.Initialized += Data_Initialized;
                App.Current.ViewDisposed += App_ViewDisposed;
            }
        }

        #endregion

        #region Methods
        internal void Startup()
        {
            dayViewModel = new DayViewModel
            {
                SelectedDay = DateTime.Today.ToUnspecifiedKind()
            };

            DataContext = dayViewModel;
        }

        #endregion

        #region Event Handlers
        void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            // Only disposal of the main view detaches the handlers; any other view leaves them
            // attached.
            if (e.View == Client.View.Main)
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

        #region Fields
        private DayViewModel dayViewModel;
        #endregion
    }
}
