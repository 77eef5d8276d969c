using IxsaRen.ProjectCost.WebSuite.Setup.Properties;
using System;
using System.ComponentModel;
using System.Windows;

namespace IxsaRen.ProjectCost.WebSuite.Setup {
  internal partial class SetupMainWindow : Window, IDisposable {
    private bool isDisposed;
    private SetupViewModel setupViewModel;

    #region Constructor

    public SetupMainWindow() {
      InitializeComponent();

      // Don't do anything if in 'design mode' - VS 2015 sets the model instance to itself everywhere.
      // It confuses the design view and can cause issues with InitializeComponent().
      if (DesignerProperties.GetIsInDesignMode(this) == false) {
        // The view model is created on Loaded, so it is null until the window has loaded; the
        // Closing and Closed handlers check for null for that reason.
        this.Loaded += (s, e) => {
          this.setupViewModel = new SetupViewModel();
          this.setupViewModel.RequestCloseWindow += CloseWindow;
          this.setupViewModel.OpenAdvancedWindow += OpenAdvancedWindow;
          this.setupViewModel.OpenIISInfoWindow += OpenIISInfoWindow;
          this.setupViewModel.OpenLogoWindow += OpenLogoWindow;
          this.setupViewModel.OpenSqlWindow += OpenSqlWindow;

          this.DataContext = this.setupViewModel;

          this.setupViewModel.ShowMessage += (sms, sme) => sme.ShowMessage(this);
        };

        // With unsaved changes this close is cancelled and CloseWindowCommand is queued instead;
        // without changes the window closes at once.
        this.Closing += (s, e) => {
          // Cancel the close to allow a pop-up prompt to save changes (if any).
          if (this.setupViewModel?.IsChanged ?? false) {
            e.Cancel = true;

            // Dispatch 'Close' to let the current form messages settle down.
            this.Dispatcher.BeginInvoke(new Action(() => { this.setupViewModel.CloseWindowCommand.Execute(); }));
          }
        };

        this.Closed += (s, e) => {
          this.setupViewModel?.Dispose();
        };
      }
    }

    #endregion

    #region IDisposable Support

    public void Dispose() {
      Dispose(true);
    }

    /// <summary>
    /// isDisposed guards only this method; the Closed handler disposes the view model on its own,
    /// regardless of this flag.
    /// </summary>
    protected virtual void Dispose(bool disposing) {
      if (!isDisposed) {
        if (disposing) {
          this.setupViewModel?.Dispose();
        }

        isDisposed = true;
      }
    }

    #endregion
    
    /// <summary>
    /// Close the home screen window.
    /// </summary>
    private void CloseWindow(object sender, EventArgs e) {
      Close();
    }

    /// <summary>
    /// Open the advanced setup window.
    /// </summary>
    private void OpenAdvancedWindow(object sender, OpenAdvancedWindowEventArgs args) {
      // The result is written back into the args so the view model that raised the event can read
      // it once the handler returns.
      args.DialogResult = AdvancedWindow.ShowDialog(this, args);
    }

    private void OpenIISInfoWindow(object sender, OpenIISInfoWindowEventArgs args) {
      args.DialogResult = IISInfoWindow.ShowDialog(this, args);
    }

    private void OpenLogoWindow(object sender, OpenLogoWindowEventArgs args) {
      args.DialogResult = LogoWindow.ShowDialog(this, args);
    }

    private void OpenSqlWindow(object sender, OpenSqlWindowEventArgs args) {
      args.DialogResult = SqlWindow.ShowDialog(this, args);
    }
  }
}
