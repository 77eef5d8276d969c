/*
 * Modal SQL settings dialog, opened only through the static ShowDialog, which sets the owner and
 * returns the dialog result. Once loaded, it binds a new SqlViewModel and turns its close and
 * message events into DialogResult and owned message boxes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
    internal partial class SqlWindow : Window
    {
        private SqlViewModel sqlViewModel;

        private SqlWindow(OpenSqlWindowEventArgs args)
        {
            InitializeComponent();

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                // Wiring waits for Loaded and is skipped in the designer; a failure is shown
                // rather than thrown, which leaves the window open without a DataContext.
                Loaded += new RoutedEventHandler((s, e) =>
                {
                    try
                    {
                        sqlViewModel = new SqlViewModel(args);
                        base.DataContext = sqlViewModel;
                        sqlViewModel.RequestCloseWindow += new EventHandler<CloseWindowEventArgs>((cws, cwe) => {
                            DialogResult = cwe.DialogResult;
                            Close();
                        });
                        sqlViewModel.ShowMessage += new EventHandler<ShowMessageEventArgs>((sms, sme) => sme.ShowMessage(this));
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show(exception.Message, string.Format("{0}.{1}", "SqlWindow", "Loaded"));
                    }
                });
                // Closing is refused while a connect is running, so the user must cancel or wait.
                Closing += new CancelEventHandler((s, e) =>
                {
                    if (sqlViewModel?.IsBusy ?? false)
                    {
                        e.Cancel = true;
                    }
                });
            }
        }

        public static bool? ShowDialog(Window owner, OpenSqlWindowEventArgs args)
        {
            return new SqlWindow(args)
            {
                Owner = owner
            }.ShowDialog();
        }
    }
}
