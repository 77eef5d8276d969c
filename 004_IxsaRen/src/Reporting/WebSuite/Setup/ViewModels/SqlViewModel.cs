/*
 * Drives the SQL connection dialog. It collects the server, user ID and password, connects through
 * the DataAccess carried in OpenSqlWindowEventArgs, and lists the system databases found so the
 * user can pick one and see its company databases. When DataAccess is already connected, the
 * constructor reloads the existing list, selection and credentials. Property setters re-evaluate
 * ConnectCommand and SaveCommand so the buttons follow the input. Save commits the company check
 * states, writes the names back into args and asks the window to close with true, while Cancel
 * asks it to close with false.
 */
using IxsaRen.Reporting.WebSuite.Setup.Data;
using IxsaRen.Reporting.WebSuite.Setup.Models;
using System;
using System.Linq;
using System.Threading;
using System.Windows;

namespace IxsaRen.Reporting.WebSuite.Setup.ViewModels
{
    internal class SqlViewModel : Observable
    {
        private readonly OpenSqlWindowEventArgs args;
        private bool isBusyField;
        private SystemDatabase selectedSystemDatabaseField;
        private string sqlServerNameField;
        private string sqlUserIdField;
        private string sqlPasswordField;
        private bool isReloading;
        private readonly string systemDatabaseName;
        /// <summary>
        /// Holds the token source for the connect in progress so that CancelConnectCommand can
        /// cancel it; it is null when no connect is running.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;

        public event System.EventHandler<CloseWindowEventArgs> RequestCloseWindow;

        public event System.EventHandler<ShowMessageEventArgs> ShowMessage;

        public SqlViewModel(OpenSqlWindowEventArgs args)
        {
            if (args == null) { throw new ArgumentNullException(nameof(args)); }
            if (args.DataAccess == null) { throw new ArgumentException("DataAccess property is null", nameof(args)); }

            // The commands are created before any property is set, because the property setters
            // call OnCanExecuteChanged on them and would otherwise hit null.
            this.CancelCommand = new DelegateCommand(this.CancelCommand_Execute);
            this.CancelConnectCommand = new DelegateCommand(this.CancelConnectCommand_Execute);
            this.ConnectCommand = new DelegateCommand(this.ConnectCommand_Execute, this.ConnectCommand_CanExecute);
            this.SaveCommand = new DelegateCommand(this.SaveCommand_Execute, this.SaveCommand_CanExecute);

            this.ConnectCommand.OnCanExecuteChanged();

            this.args = args;
            this.SqlServerName = args.SqlServerName;

            // Keeps the name the dialog was opened with; every connect reselects by this name
            // rather than by the current selection.
            this.systemDatabaseName = args.SystemDatabaseName;

            if (this.args.DataAccess.IsConnected)
            {
                // isReloading is true only while this block assigns properties, and
                // ConnectCommand_Execute returns early while it is set.
                this.isReloading = true;

                // initialize from current settings
                this.SystemDatabases = this.args.DataAccess.SystemDatabases;
                // The match is case-insensitive. A null or unmatched name leaves nothing selected,
                // and a null list gives a null selection.
                this.SelectedSystemDatabase = this.SystemDatabases?.Where(d => d.DatabaseName.Equals(args.SystemDatabaseName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                this.SystemDatabases?.ResetChanges();

                this.SqlUserId = this.args.DataAccess.SqlLoginId;
                this.SqlPassword = this.args.DataAccess.SqlPassword;
            }

            this.isReloading = false;
        }

        public DelegateCommand CancelCommand { get; private set; }

        public DelegateCommand CancelConnectCommand { get; private set; }

        public CompanyDatabases CompanyDatabases
        {
            // Derived from the current selection, so the SelectedSystemDatabase setter raises a
            // change notification for this property too.
            get { return this.SelectedSystemDatabase?.CompanyDatabases; }
        }

        public DelegateCommand ConnectCommand { get; private set; }

        public bool IsBusy
        {
            get { return this.isBusyField; }
            private set
            {
                if (value == this.IsBusy) { return; }

                this.isBusyField = value;
                this.OnPropertyChanged(nameof(this.IsBusy));
            }
        }

        public DelegateCommand SaveCommand { get; private set; }

        public SystemDatabase SelectedSystemDatabase
        {
            get { return this.selectedSystemDatabaseField; }
            set
            {
                if (value == this.SelectedSystemDatabase) { return; }

                this.selectedSystemDatabaseField = value;
                this.OnPropertyChanged(nameof(this.SelectedSystemDatabase));
                this.OnPropertyChanged(nameof(this.CompanyDatabases));

                this.SaveCommand.OnCanExecuteChanged();
            }
        }

        public string SqlPassword
        {
            get { return this.sqlPasswordField; }
            set
            {
                if (value == this.SqlPassword) { return; }

                this.sqlPasswordField = value;
                this.OnPropertyChanged(nameof(this.SqlPassword));

                this.ConnectCommand.OnCanExecuteChanged();
            }
        }

        public string SqlServerName
        {
            get { return this.sqlServerNameField; }
            set
            {
                if (value == this.SqlServerName) { return; }

                this.sqlServerNameField = value;
                this.OnPropertyChanged(nameof(this.SqlServerName));

                this.ConnectCommand.OnCanExecuteChanged();
            }
        }

        public string SqlUserId
        {
            get { return this.sqlUserIdField; }
            set
            {
                if (value == this.SqlUserId) { return; }

                this.sqlUserIdField = value;
                this.OnPropertyChanged(nameof(this.SqlUserId));

                this.ConnectCommand.OnCanExecuteChanged();
            }
        }

        public SystemDatabases SystemDatabases { get; private set; }

        public bool SystemDatabaseSelectEnabled
        {
            // This is a lifted comparison: a null list gives null > 0, which is false, so the
            // selector stays disabled until databases are loaded.
            get { return this.SystemDatabases?.Count > 0; }
        }

        private void CancelCommand_Execute()
        {
            // Closes the window with false without cancelling a connect in progress;
            // CancelConnectCommand does that.
            this.OnRequestCloseWindow(false);
        }

        private void CancelConnectCommand_Execute()
        {
            // Does nothing when no connect is running, because the token source exists only during
            // a connect.
            this.cancellationTokenSource?.Cancel();
        }

        private bool ConnectCommand_CanExecute()
        {
            return
                !string.IsNullOrWhiteSpace(this.SqlPassword) &&
                !string.IsNullOrWhiteSpace(this.SqlServerName) &&
                !string.IsNullOrWhiteSpace(this.SqlUserId);
        }

        private async void ConnectCommand_Execute()
        {
            // do not execute during form setup
            if (this.isReloading) { return; }

            if (this.ConnectCommand.CanExecute() == false) { return; }

            // Empties the current lists and notifies the bindings before connecting, so no stale
            // entries stay visible while busy or after a failure.
            this.SystemDatabases?.Clear();
            this.CompanyDatabases?.Clear();
            this.OnPropertyChanged(nameof(this.SystemDatabases));
            this.OnPropertyChanged(nameof(this.SelectedSystemDatabase));
            this.OnPropertyChanged(nameof(this.SystemDatabaseSelectEnabled));
            this.OnPropertyChanged(nameof(this.CompanyDatabases), true);

            this.IsBusy = true;

            // The source is stored in the field for CancelConnectCommand and disposed when the
            // using block ends.
            using (this.cancellationTokenSource = new CancellationTokenSource())
            {
                try
                {
                    await this.args.DataAccess.ConnectAsync(this.SqlServerName, this.SqlUserId, this.SqlPassword, this.cancellationTokenSource.Token);

                    // A connect that returns without an exception but leaves IsConnected false is
                    // reported as "Connect failed".
                    if (this.args.DataAccess.IsConnected == false)
                    {
                        this.ShowMessage?.Invoke(this, new ShowMessageEventArgs("Connect failed", "Connect", MessageBoxButton.OK, MessageBoxImage.Exclamation));
                    }
                    else
                    {
                        // The list is read again after connecting, and notifying
                        // SystemDatabaseSelectEnabled lets the selector enable once the count is
                        // above zero.
                        this.SystemDatabases = this.args.DataAccess.SystemDatabases;
                        this.OnPropertyChanged(nameof(this.SystemDatabases));
                        this.OnPropertyChanged(nameof(this.SystemDatabaseSelectEnabled));

                        this.SelectedSystemDatabase = this.SystemDatabases.Where(s => s.DatabaseName.Equals(this.systemDatabaseName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                    }
                }
                catch (OperationCanceledException)
                {
                    // do nothing
                }
                catch (Exception exception)
                {
                    // Cancellation is ignored without a message; any other exception is shown with
                    // its own message under the Connect caption.
                    this.ShowMessage?.Invoke(this, new ShowMessageEventArgs(exception.Message, "Connect", MessageBoxButton.OK, MessageBoxImage.Error));
                }
            }

            // Cleared after disposal so that a later CancelConnectCommand does not call Cancel on
            // a disposed source, which would throw ObjectDisposedException.
            this.cancellationTokenSource = null;
            this.IsBusy = false;

            // The connection state and the selection may have changed, so Save is re-evaluated
            // here.
            this.SaveCommand.OnCanExecuteChanged();
        }

        private void OnRequestCloseWindow(bool? dialogResult)
        {
            this.RequestCloseWindow?.Invoke(this, new CloseWindowEventArgs(dialogResult));
        }

        private bool SaveCommand_CanExecute()
        {
            // Save needs a live connection and a selected system database; a null DataAccess
            // counts as not connected.
            return (this.args.DataAccess?.IsConnected ?? false) && this.SelectedSystemDatabase != null;
        }

        private void SaveCommand_Execute()
        {
            // Checked again because Execute can be called directly, bypassing the button's enabled
            // state.
            if (this.SaveCommand_CanExecute() == false) { return; }

            // Commits the company check states, then writes the chosen names into args so that
            // anyone holding the same args object sees them after the window closes.
            this.SelectedSystemDatabase?.CompanyDatabases.SaveChanges();
            this.args.SqlServerName = this.SqlServerName;

            this.args.SystemDatabaseName = this.SelectedSystemDatabase?.DatabaseName ?? string.Empty;

            this.OnRequestCloseWindow(true);
        }
    }
}
