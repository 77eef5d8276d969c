/*
 * Backs the SQL connection dialog. ConnectCommand connects the shared DataAccess with the entered
 * server, login and password and lists its system databases. SaveCommand commits company-database
 * changes, writes the chosen server and system database back into the event args, and asks the
 * window to close with true. When DataAccess is already connected, the constructor refills the
 * fields from it. The window is reached only through the RequestCloseWindow and ShowMessage
 * events, and IsBusy marks a connect in progress that CancelConnectCommand can cancel.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
    internal class SqlViewModel : Observable
    {
        /// <summary>
        /// The opener's event args: read for DataAccess and the initial values, and written on save
        /// so the opener can see the outcome.
        /// </summary>
        private OpenSqlWindowEventArgs args;
        private bool isBusyField;
        private SystemDatabase selectedSystemDatabaseField;
        private string sqlServerNameField;
        private string sqlUserIdField;
        private string sqlPasswordField;
        /// <summary>
        /// True only while the constructor fills fields from an existing connection;
        /// ConnectCommand_Execute returns at once while it is set.
        /// </summary>
        private bool isReloading;
        /// <summary>
        /// The name to preselect after each connect; it is taken from args once and does not follow
        /// later selection changes.
        /// </summary>
        private string systemDatabaseName;
        /// <summary>
        /// Non-null only while a connect is running, which lets CancelConnectCommand reach it; it
        /// is set back to null afterwards.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;

        public SqlViewModel(OpenSqlWindowEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }
            else if (args.DataAccess == null)
            {
                throw new ArgumentException("DataAccess property is null", "args");
            }

            // The commands must exist before any property is assigned, because the setters call
            // OnCanExecuteChanged on them and would otherwise hit null.
            CancelCommand = new DelegateCommand(CancelCommand_Execute);
            CancelConnectCommand = new DelegateCommand(CancelConnectCommand_Execute);
            ConnectCommand = new DelegateCommand(ConnectCommand_Execute, ConnectCommand_CanExecute);
            SaveCommand = new DelegateCommand(SaveCommand_Execute, SaveCommand_CanExecute);
            ConnectCommand.OnCanExecuteChanged();

            this.args = args;

            SqlServerName = args.SqlServerName;
            systemDatabaseName = args.SystemDatabaseName;
            if (this.args.DataAccess.IsConnected)
            {
                isReloading = true;
                SystemDatabases = this.args.DataAccess.SystemDatabases;
                // Matching ignores case, so a stored name sysdb selects SYSDB; with no match, the
                // selection stays null.
                SelectedSystemDatabase = SystemDatabases?.FirstOrDefault(d => d.DatabaseName.Equals(args.SystemDatabaseName, StringComparison.OrdinalIgnoreCase));
                SystemDatabases?.ResetChanges();
                SqlUserId = this.args.DataAccess.SqlLoginId;
                SqlPassword = this.args.DataAccess.SqlPassword;
            }
            isReloading = false;
        }

        public event EventHandler<CloseWindowEventArgs> RequestCloseWindow;
        public event EventHandler<ShowMessageEventArgs> ShowMessage;

        public DelegateCommand CancelCommand
        {
            get;
            private set;
        }

        public DelegateCommand CancelConnectCommand
        {
            get;
            private set;
        }

        public CompanyDatabases CompanyDatabases
        {
            get
            {
                return SelectedSystemDatabase?.CompanyDatabases;
            }
        }

        public DelegateCommand ConnectCommand
        {
            get;
            private set;
        }

        public bool IsBusy
        {
            get
            {
                return isBusyField;
            }
            private set
            {
                if (value != IsBusy)
                {
                    isBusyField = value;
                    OnPropertyChanged("IsBusy");
                }
            }
        }

        public DelegateCommand SaveCommand
        {
            get;
            private set;
        }

        public SystemDatabase SelectedSystemDatabase
        {
            get
            {
                return selectedSystemDatabaseField;
            }
            set
            {
                if (value != SelectedSystemDatabase)
                {
                    selectedSystemDatabaseField = value;
                    OnPropertyChanged("SelectedSystemDatabase");
                    // CompanyDatabases is derived from the selection, so its binding and Save's
                    // availability are refreshed with every change.
                    OnPropertyChanged("CompanyDatabases");
                    SaveCommand.OnCanExecuteChanged();
                }
            }
        }

        public string SqlPassword
        {
            get
            {
                return sqlPasswordField;
            }
            set
            {
                if (value != SqlPassword)
                {
                    sqlPasswordField = value;
                    OnPropertyChanged("SqlPassword");
                    ConnectCommand.OnCanExecuteChanged();
                }
            }
        }

        public string SqlServerName
        {
            get
            {
                return sqlServerNameField;
            }
            set
            {
                if (value != SqlServerName)
                {
                    sqlServerNameField = value;
                    OnPropertyChanged("SqlServerName");
                    ConnectCommand.OnCanExecuteChanged();
                }
            }
        }

        public string SqlUserId
        {
            get
            {
                return sqlUserIdField;
            }
            set
            {
                if (value != SqlUserId)
                {
                    sqlUserIdField = value;
                    OnPropertyChanged("SqlUserId");
                    ConnectCommand.OnCanExecuteChanged();
                }
            }
        }

        public SystemDatabases SystemDatabases
        {
            get;
            private set;
        }

        public bool SystemDatabaseSelectEnabled
        {
            get
            {
                // With no list, null > 0 is false, so the selector stays disabled until a connect
                // fills SystemDatabases with at least one entry.
                return (SystemDatabases?.Count > 0);
            }
        }

        private void CancelCommand_Execute()
        {
            OnRequestCloseWindow(false);
        }

        private void CancelConnectCommand_Execute()
        {
            cancellationTokenSource?.Cancel();
        }

        private bool ConnectCommand_CanExecute()
        {
            // All three fields need non-whitespace text; for example, a password made only of
            // spaces keeps Connect disabled.
            return (!string.IsNullOrWhiteSpace(SqlPassword) && !string.IsNullOrWhiteSpace(SqlServerName) && !string.IsNullOrWhiteSpace(SqlUserId));
        }

        private async void ConnectCommand_Execute()
        {
            if (isReloading)
            {
                return;
            }

            // The same field rule is checked again here, so an incomplete form does nothing even
            // if Execute is called directly.
            if (ConnectCommand.CanExecute())
            {
                // The current lists are emptied in place and change notifications are raised, so
                // bound controls show no stale databases while the new connect runs.
                SystemDatabases?.Clear();
                CompanyDatabases?.Clear();
                OnPropertyChanged("SystemDatabases");
                OnPropertyChanged("SelectedSystemDatabase");
                OnPropertyChanged("SystemDatabaseSelectEnabled");
                OnPropertyChanged("CompanyDatabases", true);
                IsBusy = true;
                // The field exposes this source to CancelConnectCommand only for the duration of
                // the awaited call; the using disposes it once the call ends.
                using (cancellationTokenSource = new CancellationTokenSource())
                {
                    try
                    {
                        // A cancel ends in OperationCanceledException, which is ignored without a
                        // message; any other exception shows its message with an error icon.
                        await args.DataAccess.ConnectAsync(SqlServerName, SqlUserId, SqlPassword, cancellationTokenSource.Token);
                        // ConnectAsync can finish without throwing yet leave IsConnected false;
                        // that case gets a warning box instead of an error.
                        if (!args.DataAccess.IsConnected)
                        {
                            ShowMessage?.Invoke(this, new ShowMessageEventArgs("Connect failed", "Connect", MessageBoxButton.OK, MessageBoxImage.Exclamation));
                        }
                        else
                        {
                            SystemDatabases = args.DataAccess.SystemDatabases;
                            OnPropertyChanged("SystemDatabases");
                            OnPropertyChanged("SystemDatabaseSelectEnabled");
                            SelectedSystemDatabase = SystemDatabases.FirstOrDefault(s => s.DatabaseName.Equals(systemDatabaseName, StringComparison.OrdinalIgnoreCase));
                        }
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    catch (Exception exception)
                    {
                        ShowMessage?.Invoke(this, new ShowMessageEventArgs(exception.Message, "Connect", MessageBoxButton.OK, MessageBoxImage.Error));
                    }
                }
                cancellationTokenSource = null;
                // IsBusy turns false only after cleanup, which is what lets the window's Closing
                // handler allow closing again.
                IsBusy = false;
                // Save depends on IsConnected, which no property setter reports, so its
                // availability is re-evaluated here after every connect attempt.
                SaveCommand.OnCanExecuteChanged();
            }
        }

        private void OnRequestCloseWindow(bool? dialogResult)
        {
            RequestCloseWindow?.Invoke(this, new CloseWindowEventArgs(dialogResult));
        }

        private bool SaveCommand_CanExecute()
        {
            return (args.DataAccess?.IsConnected ?? false) && (SelectedSystemDatabase != null);
        }

        private void SaveCommand_Execute()
        {
            if (SaveCommand_CanExecute())
            {
                // Company-database edits are committed before args is updated; if SaveChanges
                // throws, args keeps its old values and no close is requested.
                SelectedSystemDatabase?.CompanyDatabases.SaveChanges();
                args.SqlServerName = SqlServerName;
                args.SystemDatabaseName = SelectedSystemDatabase?.DatabaseName ?? string.Empty;
                OnRequestCloseWindow(true);
            }
        }
    }
}
