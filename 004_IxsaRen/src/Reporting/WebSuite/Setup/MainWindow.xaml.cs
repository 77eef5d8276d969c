/*
 * Main setup window: it builds a SetupViewModel once it has loaded and links that view model's
 * requests to window actions. These actions are closing the window, showing messages, and opening
 * the advanced, IIS and SQL dialogs as modal children. Closing is blocked while the view model
 * reports changes, and the view model's close command is run instead. The view model is disposed
 * when the window closes or when Dispose is called.
 */
using IxsaRen.Reporting.WebSuite.Setup.Models;
using IxsaRen.Reporting.WebSuite.Setup.ViewModels;
using System;
using System.ComponentModel;
using System.Windows;

namespace IxsaRen.Reporting.WebSuite.Setup {
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    internal partial class MainWindow : Window, IDisposable {
        private bool isDisposed;
        private SetupViewModel setupViewModel;

        public MainWindow() {
            this.InitializeComponent();
            // In the designer none of the view model wiring is set up, so the window shows with no
            // data context.
            if (!DesignerProperties.GetIsInDesignMode(this)) {
                Loaded += (s, e) => {
                    this.setupViewModel = new SetupViewModel();
                    this.setupViewModel.RequestCloseWindow += this.CloseWindow;
                    this.setupViewModel.OpenAdvancedWindow += this.OpenAdvancedWindow;
                    this.setupViewModel.OpenIISInfoWindow += this.OpenIISInfoWindow;
                    this.setupViewModel.OpenSqlWindow += this.OpenSqlWindow;
                    this.DataContext = this.setupViewModel;
                    this.setupViewModel.ShowMessage += (sms, sme) => {
                        sme.ShowMessage(this);
                    };
                };

                Closing += (s, e) => {
                    // Before Loaded has run, setupViewModel is null and the window closes
                    // normally.
                    if (setupViewModel?.IsChanged ?? false) {
                        e.Cancel = true;
                        // The close is cancelled first, and the command is posted to run after
                        // this Closing handler returns.
                        this.Dispatcher.BeginInvoke(new Action(() => { this.setupViewModel.CloseWindowCommand.Execute(); }));
                    }
                };

                Closed += (s, e) => {
                    this.setupViewModel?.Dispose();
                };
            }
        }

        public void Dispose() {
            this.Dispose(true);
        }

        protected virtual void Dispose(bool disposing) {
            if (!this.isDisposed) {
                if (disposing) {
                    setupViewModel?.Dispose();
                }

                this.isDisposed = true;
            }
        }

        private void CloseWindow(object sender, EventArgs e) {
            this.Close();
        }

        private void OpenAdvancedWindow(object sender, OpenAdvancedWindowEventArgs args) {
            // Each dialog opener writes the modal result back into the event args, so the view
            // model can read it after raising the event.
            args.DialogResult = AdvancedWindow.ShowDialog(this, args);
        }

        private void OpenIISInfoWindow(object sender, OpenIISInfoWindowEventArgs args) {
            args.DialogResult = IISInfoWindow.ShowDialog(this, args);
        }

        private void OpenSqlWindow(object sender, OpenSqlWindowEventArgs args) {
            args.DialogResult = SqlWindow.ShowDialog(this, args);
        }
    }
}
