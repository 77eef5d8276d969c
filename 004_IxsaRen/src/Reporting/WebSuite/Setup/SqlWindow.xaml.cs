/*
 * Modal dialog for SQL settings, opened only through the static ShowDialog with an owner window
 * and the event args from the setup view model. After it loads, it creates a SqlViewModel from
 * those args and uses it as the data context. The view model's close request sets the dialog
 * result that ShowDialog returns. Closing is refused while the view model is busy.
 */
using IxsaRen.Reporting.WebSuite.Setup.Models;
using IxsaRen.Reporting.WebSuite.Setup.ViewModels;
using System;
using System.ComponentModel;
using System.Data.Common;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Windows;

namespace IxsaRen.Reporting.WebSuite.Setup {
    /// <summary>
    /// Interaction logic for SqlWindow.xaml
    /// </summary>
    internal partial class SqlWindow : Window {
        private SqlViewModel sqlViewModel;

        /// <summary>
        /// The constructor is private, so every instance comes from ShowDialog, which sets the
        /// owner.
        /// </summary>
        private SqlWindow(OpenSqlWindowEventArgs args) {
            this.InitializeComponent();
            if (!DesignerProperties.GetIsInDesignMode(this)) {
                Loaded += (s, e) => {
                    try {
                        sqlViewModel = new SqlViewModel(args);
                        this.DataContext = sqlViewModel;
                        sqlViewModel.RequestCloseWindow += (cws, cwe) => {
                            this.DialogResult = cwe.DialogResult;
                            this.Close();
                        };
                        sqlViewModel.ShowMessage += (sms, sme) => {
                            sme.ShowMessage(this);
                        };
                    }
                    catch (Exception ex) {
                        // If the view model cannot be built, the error is shown and the window
                        // stays open without a data context.
                        MessageBox.Show(ex.Message, "SqlWindow.Loaded");
                    }
                };

                this.Closing += (s, e) => {
                    // While busy, every close attempt is cancelled, including closes started by
                    // the view model's own request.
                    if (sqlViewModel?.IsBusy ?? false) {
                        e.Cancel = true;
                    }
                };
            }
        }

        public static bool? ShowDialog(Window owner, OpenSqlWindowEventArgs args) {
            var window = new SqlWindow(args) { Owner = owner };
            return window.ShowDialog();
        }
    }
}
