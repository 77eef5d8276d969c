using IxsaRen.ProjectCost.WebSuite.Client.ChildWindows;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public partial class MainControl : UserControl
    {
        private MainViewModel mainViewModel;

        public MainControl()
        {
            this.InitializeComponent();

            if (!App.IsInDesignMode)
            {
                this.mainViewModel = new MainViewModel();
                this.DataContext = this.mainViewModel;
                this.mainViewModel.PropertyChanged += this.MainViewModel_PropertyChanged;
                this.optionsButton.Click += this.OptionsButton_Click;
#if DEBUG
                this.SetupDebug();
#endif

                App.Data.WebSuiteModuleChanged += new EventHandler<WebSuiteModuleChangedEventArgs>(App_Data_WebSuiteModuleChanged);
                App.Current.ViewDisposed += new EventHandler<ViewDisposedEventArgs>(App_ViewDisposed);
            }
        }

        private void App_Data_WebSuiteModuleChanged(object sender, WebSuiteModuleChangedEventArgs e)
        {
            switch (e.NewWebSuiteModule)
            {
                case WebSuite.DataContracts.WebSuiteModule.TimeExpense:
                    // Set foucs when the page is opened from Expense Services page.
                    ((this.timeExpenseMainControl.timeExpenseTabControl.SelectedItem as TabItem)?.Content as TabItemContentBase)?.RestoreFocus();
                    break;
                case WebSuite.DataContracts.WebSuiteModule.Approval:
                    // Set foucs when the page is opened from Expense Services page.
                    ((this.approvalMainControl.approvalTabControl.SelectedItem as TabItem)?.Content as TabItemContentBase)?.RestoreFocus();
                    break;
            }
        }

        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            if (e.View == View.Main)
            {
                App.Current.ViewDisposed -= new EventHandler<ViewDisposedEventArgs>(App_ViewDisposed);
                this.optionsButton.Click -= this.OptionsButton_Click;
                if (this.mainViewModel != null)
                {
                    App.Data.WebSuiteModuleChanged -= new EventHandler<WebSuiteModuleChangedEventArgs>(App_Data_WebSuiteModuleChanged);
                }
            }
        }

        /// <summary>
        /// Handles the CompanyListItem property change to close the drop-down window for best user experience.
        /// </summary>
        /// <param name="sender">Required by pattern.</param>
        /// <param name="e">Required by pattern.</param>
        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("CompanyListItem"))
            {
                this.companySelectComboBox.IsDropDownOpen = false;
            }
        }

        /// <summary>
        /// Handles the Click event of the OptionsButton to open the options child window.
        /// </summary>
        private void OptionsButton_Click(object sender, Button2ClickEventArgs e)
        {
            // Restore focus to the previously focused control when the window closes.
            Action refocus = new Action(() => { e.PreviousFocusedControl?.Focus(); });
            OptionsChildWindow.Show(refocus);
        }

        /// <summary>
        /// Makes available special tools or test cases to the client in DEBUG mode.
        /// </summary>
        [Conditional("DEBUG")]
        private void SetupDebug()
        {
            Button button = new Button();
            button.Click += (s, e) => { GC.Collect(); };
            button.Content = "GC";
            button.Height = 24;
            button.Margin = new Thickness(5, 0, 5, 0);
            button.Width = 30;
            this.debugGrid.Children.Add(button);
        }
    }
}
