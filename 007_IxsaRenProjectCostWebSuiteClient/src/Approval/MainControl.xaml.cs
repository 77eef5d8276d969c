/*
 * Hosts the approval tabs and keeps a MainViewModel's SelectedTab in step with whichever tab is
 * showing. Outside design mode the constructor subscribes to data initialization, the module's
 * four tab-selection events, view disposal and the tab control's SelectionChanged. Startup runs
 * once data is initialized. It creates the view model, binds it to the layout and records the
 * current tab. When the main view is disposed, the view model is notified and dropped, and every
 * handler added in the constructor is removed again.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{
    public partial class MainControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Null until Startup runs and again after the main view is disposed; SelectionChanged and
        /// SetSelectedTab do nothing while it is null.
        /// </summary>
        private MainViewModel mainViewModel;

        public MainControl()
        {
            // Required to initialize variables
            InitializeComponent();

            // In design mode nothing is subscribed, so the control only shows its layout.
            if (!App.IsInDesignMode)
            {
                App.Data.Initialized += Data_Initialized;

                App.Current.ViewDisposed += App_ViewDisposed;
                App.Current.ApprovalWebSuiteModule.ApprovalSelected += App_Approval_ApprovalSelected;
                App.Current.ApprovalWebSuiteModule.InvoiceSelected += App_Approval_InvoiceSelected;
                App.Current.ApprovalWebSuiteModule.RejectionsSelected += App_Approval_RejectionsSelected;
                App.Current.ApprovalWebSuiteModule.ReviewApprovedSelected += App_Approval_ReviewApprovedSelected;

                approvalTabControl.SelectionChanged += ApprovalTabControl_SelectionChanged;
            }
        }

        public void Startup()
        {
            mainViewModel = new MainViewModel();
            this.LayoutRoot.DataContext = mainViewModel;

            // Records the tab already selected, because SelectionChanged events raised before the
            // view model existed were ignored.
            SetSelectedTab(approvalTabControl.SelectedItem as System.Windows.Controls.TabItem);
        }

        #region Events

        /// <summary>
        /// The module's selection events only switch the visible tab; the resulting
        /// SelectionChanged is what updates the view model through SetSelectedTab.
        /// </summary>
        private void App_Approval_ApprovalSelected(object sender, System.EventArgs e)
        {
            approvalTabControl.SelectedItem = ApprovalTabItem;
        }

        private void App_Approval_InvoiceSelected(object sender, System.EventArgs e)
        {
            approvalTabControl.SelectedItem = InvoiceTabItem;
        }

        private void App_Approval_RejectionsSelected(object sender, System.EventArgs e)
        {
            approvalTabControl.SelectedItem = RejectionsTabItem;
        }

        private void App_Approval_ReviewApprovedSelected(object sender, System.EventArgs e)
        {
            approvalTabControl.SelectedItem = ReviewApprovedTabItem;
        }

        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            // Disposal of any other view is ignored.
            if (e.View == View.Main)
            {
                if (mainViewModel != null)
                    mainViewModel.ViewDisposed();
                mainViewModel = null;

                App.Data.Initialized -= Data_Initialized;

                App.Current.ApprovalWebSuiteModule.ApprovalSelected -= App_Approval_ApprovalSelected;
                App.Current.ApprovalWebSuiteModule.InvoiceSelected -= App_Approval_InvoiceSelected;
                App.Current.ApprovalWebSuiteModule.RejectionsSelected -= App_Approval_RejectionsSelected;
                App.Current.ApprovalWebSuiteModule.ReviewApprovedSelected -= App_Approval_ReviewApprovedSelected;

                App.Current.ViewDisposed -= App_ViewDisposed;

                approvalTabControl.SelectionChanged -= ApprovalTabControl_SelectionChanged;
            }
        }

        private void ApprovalTabControl_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (mainViewModel != null)
                SetSelectedTab(approvalTabControl.SelectedItem as System.Windows.Controls.TabItem);
        }

        private void Data_Initialized(object sender, System.EventArgs e)
        {
            Startup();
        }

        #endregion

        /// <summary>
        /// Matches the item by reference against the four tab items; null or any other item gives
        /// Tab.None.
        /// </summary>
        private void SetSelectedTab(System.Windows.Controls.TabItem selectedTabItem)
        {
            if (this.mainViewModel != null)
            {
                if (selectedTabItem == ApprovalTabItem)
                    this.mainViewModel.SelectedTab = Tab.Approval;
                else if (selectedTabItem == InvoiceTabItem)
                    this.mainViewModel.SelectedTab = Tab.Invoice;
                else if (selectedTabItem == RejectionsTabItem)
                    this.mainViewModel.SelectedTab = Tab.Rejections;
                else if (selectedTabItem == ReviewApprovedTabItem)
                    this.mainViewModel.SelectedTab = Tab.ReviewApproved;
                else
                    this.mainViewModel.SelectedTab = Tab.None;
            }
        }
    }

}
