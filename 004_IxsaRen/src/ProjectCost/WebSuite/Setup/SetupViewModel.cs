/*
 * Backs the setup window. Most settings pass through to a WebConfigFile, the logo and title go to
 * a XapFile, and SQL connection state lives in a DataAccess whose ConnectedChanged event refreshes
 * ConnectionStatus. The view drives it through DelegateCommands, and this class raises
 * Open…Window, ShowMessage and RequestCloseWindow events and reads results back from their event
 * args. Setters that really change a value set IsChanged, which the constructor clears and
 * SaveAsync clears only when all three saves succeed. Authentication mode and domain stay in
 * fields until SaveAsync copies them to the file.
 */
using Microsoft.Win32;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using System.Windows;
using System.Windows.Media.Imaging;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
    internal class SetupViewModel : Observable, IDisposable
    {
        /// <summary>
        /// Created on the first OpenSqlWindowCommand run and reused on later runs, so the dialog
        /// gets back whatever values it last left here rather than the current SqlServer and
        /// SystemDatabase.
        /// </summary>
        private OpenSqlWindowEventArgs args;
        private DataAccess dataAccess;
        private bool isDisposed;
        /// <summary>
        /// Owns the pending values of most settings; every file-backed property reads and writes it
        /// directly.
        /// </summary>
        private WebConfigFile webConfigFile;
        /// <summary>
        /// Holds the logo and title; disposed along with this model.
        /// </summary>
        private XapFile xapFile;
        private bool isBusyField;
        private bool isChangedField;
        /// <summary>
        /// Attachment filter mode behind the three AttachmentTypes* radio properties; set from the
        /// file only by ReadAttachmentTypesSetting.
        /// </summary>
        private AllowAttachmentTypes allowAttachmentTypes;
        private string attachmentTypeList;
        private bool attachmentTypeListEnabled;
        /// <summary>
        /// Defaults to BindingType.Http, the enum's zero value, so BindingTypeHttp is already true
        /// before the constructor looks at the file.
        /// </summary>
        private BindingType bindingType;
        private string webSuiteDomainNameField;
        /// <summary>
        /// Domain value written to the file on save and handed to DataAccess.SaveAsync. It is the
        /// directory entry GUID on a domain member, the local machine context name otherwise, and
        /// empty after a GetDomainInfo failure.
        /// </summary>
        private string webSuiteDomain;
        private bool webSuiteDomainError;
        /// <summary>
        /// Pending authentication mode, kept out of webConfigFile so SaveAsync can compare it with
        /// the saved setting before overwriting it.
        /// </summary>
        private bool windowsAuthenticationField;

        public SetupViewModel()
        {
            // Commands are created before any setter runs, because the SqlServer setter calls
            // OpenSqlWindowCommand.OnCanExecuteChanged.
            CloseWindowCommand = new DelegateCommand(this.CloseWindowCommand_Execute);

            OpenAdvancedWindowCommand = new DelegateCommand(OpenAdvancedWindowCommand_Execute);

            OpenIISInfoWindowCommand = new DelegateCommand(OpenIISInfoWindowCommand_Execute);

            OpenLogoWindowCommand = new DelegateCommand(OpenLogoWindowCommand_Execute);

            OpenSqlWindowCommand = new DelegateCommand(OpenSqlWindowCommand_Execute);

            SaveCommand = new DelegateCommand(SaveCommand_Execute, SaveCommand_CanExecute);


            dataAccess = new DataAccess();
            // Keeps the ConnectionStatus text current whenever the DataAccess reports a connection
            // change.
            dataAccess.ConnectedChanged += (s, e) =>
            {
                OnPropertyChanged(nameof(ConnectionStatus));
            };

            webConfigFile = new WebConfigFile();
            xapFile = new XapFile();

            SqlServer = webConfigFile.SqlServer;
            SystemDatabase = webConfigFile.SystemDatabase;

            OpenSqlWindowCommand.OnCanExecuteChanged();

            // Maps the two file flags onto one radio choice, then writes both flags back so they
            // match it. Because bindingType already starts as Http, BindingTypeHttp = true does
            // nothing in its setter, which is why the flags are set explicitly. For example, a
            // file with both flags false lands in the last branch and gets HttpBinding forced to
            // true.
            if (HttpBinding && HttpsBinding)
            {
                BindingTypeHttpAndHttps = true;
                HttpBinding = true;
                HttpsBinding = true;
            }
            else if (HttpsBinding)
            {
                BindingTypeHttps = true;
                HttpBinding = false;
                HttpsBinding = true;
            }
            else
            {
                BindingTypeHttp = true;
                HttpBinding = true;
                HttpsBinding = false;
            }

            ReadAttachmentTypesSetting();

            // Fills WebSuiteDomainName for display and webSuiteDomain for saving.
            GetDomainInfo();

            windowsAuthenticationField = webConfigFile.WindowsAuthentication;

            // The binding and attachment setters above mark IsChanged when they alter anything, so
            // it is cleared last to start the window unchanged.
            IsChanged = false;
        }

        public event EventHandler<OpenAdvancedWindowEventArgs> OpenAdvancedWindow;
        public event EventHandler<OpenIISInfoWindowEventArgs> OpenIISInfoWindow;
        public event EventHandler<OpenLogoWindowEventArgs> OpenLogoWindow;
        public event EventHandler<OpenSqlWindowEventArgs> OpenSqlWindow;
        public event EventHandler RequestCloseWindow;
        public event EventHandler<ShowMessageEventArgs> ShowMessage;

        /// <summary>
        /// File-backed settings follow one pattern. The getter reads webConfigFile and the setter
        /// writes it directly, so the file object holds unsaved edits until SaveAsync writes it.
        /// Notification and IsChanged happen only when the value actually differs.
        /// </summary>
        public decimal AllowableVarianceMinimum
        {
            get => webConfigFile.AllowableVarianceMinimum;
            set
            {
                if (value != AllowableVarianceMinimum)
                {
                    webConfigFile.AllowableVarianceMinimum = value;
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }

        }

        /// <summary>
        /// The three AttachmentTypes* properties form a radio group over allowAttachmentTypes.
        /// Assigning false is ignored. Assigning true switches the mode and notifies all three so
        /// the view clears the other two. The type list is enabled only in the allow and deny
        /// modes.
        /// </summary>
        public bool AttachmentTypesAll
        {
            get => allowAttachmentTypes == AllowAttachmentTypes.All;
            set
            {
                if (value && allowAttachmentTypes != AllowAttachmentTypes.All)
                {
                    allowAttachmentTypes = AllowAttachmentTypes.All;
                    AttachmentTypeListEnabled = false;
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(AttachmentTypesAllowListed));
                    OnPropertyChanged(nameof(AttachmentTypesDenyListed));
                    IsChanged = true;
                }
            }
        }

        public bool AttachmentTypesAllowListed
        {
            get => allowAttachmentTypes == AllowAttachmentTypes.AllowListed;
            set
            {
                if (value && allowAttachmentTypes != AllowAttachmentTypes.AllowListed)
                {
                    allowAttachmentTypes = AllowAttachmentTypes.AllowListed;
                    AttachmentTypeListEnabled = true;
                    OnPropertyChanged(nameof(AttachmentTypesAll));
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(AttachmentTypesDenyListed));
                    IsChanged = true;
                }
            }
        }

        public bool AttachmentTypesDenyListed
        {
            get => allowAttachmentTypes == AllowAttachmentTypes.DenyListed;
            set
            {
                if (value && allowAttachmentTypes != AllowAttachmentTypes.DenyListed)
                {
                    allowAttachmentTypes = AllowAttachmentTypes.DenyListed;
                    AttachmentTypeListEnabled = true;
                    OnPropertyChanged(nameof(AttachmentTypesAll));
                    OnPropertyChanged(nameof(AttachmentTypesAllowListed));
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        public string AttachmentTypeList
        {
            get => attachmentTypeList;
            set
            {
                // Compares the raw input with the stored normalized text, then stores whatever
                // SplitFileTypeList yields, joined with a comma and a space. The file form is
                // written separately by WriteAttachmentTypesSetting.
                if (value != AttachmentTypeList)
                {
                    attachmentTypeList = string.Join(", ", value.SplitFileTypeList());
                    OnPropertyChanged(nameof(AttachmentTypeList), true);
                    IsChanged = true;
                }
            }
        }

        /// <summary>
        /// Changed only by the attachment mode radio properties.
        /// </summary>
        public bool AttachmentTypeListEnabled
        {
            get => attachmentTypeListEnabled;
            private set
            {
                if (value != AttachmentTypeListEnabled)
                {
                    attachmentTypeListEnabled = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Radio group for the site binding choice. These setters do not set IsChanged themselves;
        /// HttpBinding and HttpsBinding do, and only when a flag actually flips.
        /// </summary>
        public bool BindingTypeHttp
        {
            get => bindingType == BindingType.Http;
            set
            {
                if (value && bindingType != BindingType.Http)
                {
                    bindingType = BindingType.Http;
                    HttpBinding = true;
                    HttpsBinding = false;
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(BindingTypeHttps));
                    OnPropertyChanged(nameof(BindingTypeHttpAndHttps));
                }
            }
        }

        public bool BindingTypeHttpAndHttps
        {
            get => bindingType == BindingType.HttpAndHttps;
            set
            {
                if (value && bindingType != BindingType.HttpAndHttps)
                {
                    bindingType = BindingType.HttpAndHttps;
                    HttpBinding = true;
                    HttpsBinding = true;
                    OnPropertyChanged(nameof(BindingTypeHttp));
                    OnPropertyChanged(nameof(BindingTypeHttps));
                    OnPropertyChanged();
                }
            }
        }

        public bool BindingTypeHttps
        {
            get => bindingType == BindingType.Https;
            set
            {
                if (value && bindingType != BindingType.Https)
                {
                    bindingType = BindingType.Https;
                    HttpBinding = false;
                    HttpsBinding = true;
                    OnPropertyChanged(nameof(BindingTypeHttp));
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(BindingTypeHttpAndHttps));
                }
            }
        }

        public DelegateCommand CloseWindowCommand { get; private set; }

        public CompanyDatabases CompanyDatabases { get; private set; }

        /// <summary>
        /// Refreshed through the ConnectedChanged handler and after each SQL dialog.
        /// </summary>
        public string ConnectionStatus => dataAccess.IsConnected ? "Connected" : "Not Connected";

        public bool DisableExpense
        {
            get => webConfigFile.DisableExpense;
            set
            {
                if (value != DisableExpense)
                {
                    webConfigFile.DisableExpense = value;
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        public bool DisableTime
        {
            get => webConfigFile.DisableTime;
            set
            {
                if (value != DisableTime)
                {
                    webConfigFile.DisableTime = value;
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        public string EmailAlertSubject
        {
            get => webConfigFile.EmailAlertSubject;
            set
            {
                // The check uses the untrimmed input. Text that differs from the stored value only
                // by surrounding spaces therefore still notifies and sets IsChanged, while storing
                // the same trimmed value.
                if (value != EmailAlertSubject)
                {
                    webConfigFile.EmailAlertSubject = value.Trim();
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        public string EmailAlertTemplateFile
        {
            get => webConfigFile.EmailAlertTemplateFile;
            set
            {
                if (value != EmailAlertTemplateFile)
                {
                    webConfigFile.EmailAlertTemplateFile = value.Trim();
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        public bool HttpBinding
        {
            get => webConfigFile.HttpBinding;
            set
            {
                if (value != HttpBinding)
                {
                    webConfigFile.HttpBinding = value;
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        public bool HttpsBinding
        {
            get => webConfigFile.HttpsBinding;
            set
            {
                if (value != HttpsBinding)
                {
                    webConfigFile.HttpsBinding = value;
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        /// <summary>
        /// Notifies on every assignment, even an unchanged one; set true for the duration of each
        /// SaveAsync call.
        /// </summary>
        public bool IsBusy
        {
            get => isBusyField;
            private set
            {
                isBusyField = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set only inside this class; a true value makes CloseWindowCommand_Execute prompt to save
        /// before closing.
        /// </summary>
        public bool IsChanged
        {
            get => isChangedField;
            private set
            {
                if (value != IsChanged)
                {
                    isChangedField = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool LockoutFeaturesEnabled
        {
            get => webConfigFile.LockoutFeaturesEnabled;
            set
            {
                if (value != LockoutFeaturesEnabled)
                {
                    webConfigFile.LockoutFeaturesEnabled = value;
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        public int LockoutWindowMinutes
        {
            get => webConfigFile.LockoutWindowMinutes;
            set
            {
                if (value != LockoutWindowMinutes)
                {
                    webConfigFile.LockoutWindowMinutes = value;
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        public BitmapImage Logo => xapFile.Logo;

        public int MaxAttachmentSize
        {
            get => webConfigFile.MaxAttachmentSize;
            set
            {
                if (value != MaxAttachmentSize)
                {
                    webConfigFile.MaxAttachmentSize = value;
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        public bool MultipleSiteBindings
        {
            get => webConfigFile.MultipleSiteBindings;
            set
            {
                if (value != MultipleSiteBindings)
                {
                    webConfigFile.MultipleSiteBindings = value;
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        public DelegateCommand OpenAdvancedWindowCommand { get; private set; }

        public DelegateCommand OpenIISInfoWindowCommand { get; private set; }

        public DelegateCommand OpenLogoWindowCommand { get; private set; }

        public DelegateCommand OpenSqlWindowCommand { get; private set; }

        public int PayPeriodReturnDays
        {
            get => webConfigFile.PayPeriodReturnDays;
            set
            {
                if (value != PayPeriodReturnDays)
                {
                    webConfigFile.PayPeriodReturnDays = value;
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        /// <summary>
        /// Inverse view of windowsAuthenticationField, the same field WindowsAuthentication exposes
        /// directly.
        /// </summary>
        public bool ProjectCostAuthentication
        {
            get => !windowsAuthenticationField;
            set
            {
                if (value != ProjectCostAuthentication)
                {
                    windowsAuthenticationField = !value;
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        public int RecentTransactionLimitDays
        {
            get => webConfigFile.RecentTransactionLimitDays;
            set
            {
                if (value != RecentTransactionLimitDays)
                {
                    webConfigFile.RecentTransactionLimitDays = value;
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        public int RecentTransactionLimitNumber
        {
            get => webConfigFile.RecentTransactionLimitNumber;
            set
            {
                if (value != RecentTransactionLimitNumber)
                {
                    webConfigFile.RecentTransactionLimitNumber = value;
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        public DelegateCommand SaveCommand { get; private set; }

        public int SqlCommandTimeout
        {
            get => webConfigFile.SqlCommandTimeout;
            set
            {
                if (value != SqlCommandTimeout)
                {
                    webConfigFile.SqlCommandTimeout = value;
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        public bool SqlConnectionTcpOnly
        {
            get => webConfigFile.SqlConnectionTcpOnly;
            set
            {
                if (value != SqlConnectionTcpOnly)
                {
                    webConfigFile.SqlConnectionTcpOnly = value;
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        public string SqlServer
        {
            get => webConfigFile.SqlServer;
            set
            {
                if (value != SqlServer)
                {
                    webConfigFile.SqlServer = value.Trim();
                    OnPropertyChanged();
                    // Lets the SQL window command re-evaluate whether it can run now that the
                    // server name changed.
                    OpenSqlWindowCommand.OnCanExecuteChanged();
                    IsChanged = true;
                }
            }
        }

        public bool StandardSalesOrderComments
        {
            get => webConfigFile.StandardSalesOrderComments;
            set
            {
                if (value != StandardSalesOrderComments)
                {
                    webConfigFile.StandardSalesOrderComments = value;
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        public int SubmissionReturnCount
        {
            get => webConfigFile.SubmissionReturnCount;
            set
            {
                if (value != SubmissionReturnCount)
                {
                    webConfigFile.SubmissionReturnCount = value;
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        public string SystemDatabase
        {
            get => webConfigFile.SystemDatabase;
            set
            {
                if (value != SystemDatabase)
                {
                    webConfigFile.SystemDatabase = value.Trim();
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        public SystemDatabases SystemDatabases { get; private set; }

        /// <summary>
        /// A null collection gives a null Count, and null &gt; 0 is false. The selector is
        /// therefore disabled both when no list is loaded and when the list is empty.
        /// </summary>
        public bool SystemDatabaseSelectEnabled => (SystemDatabases?.Count > 0);

        public string Title
        {
            get => webConfigFile.Title;
            set
            {
                if (value != Title)
                {
                    webConfigFile.Title = value.Trim();
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        public bool TraceEnabled
        {
            get => webConfigFile.TraceEnabled;
            set
            {
                if (value != TraceEnabled)
                {
                    webConfigFile.TraceEnabled = value;
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        public bool TraceRemoteEnabled
        {
            get => webConfigFile.TraceRemoteEnabled;
            set
            {
                if (value != TraceRemoteEnabled)
                {
                    webConfigFile.TraceRemoteEnabled = value;
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        /// <summary>
        /// Fixed text built from constants, not read from any file.
        /// </summary>
        public string VersionInfo => string.Format("{0} {1}  ({2})", "16.2.4", "R2", "2018-04-11");

        public string WcfLogFile
        {
            get => webConfigFile.WcfLogFile;
            set
            {
                if (value != WcfLogFile)
                {
                    webConfigFile.WcfLogFile = value.Trim();
                    OnPropertyChanged();
                    IsChanged = true;
                    // Validates against the untrimmed input; for a value such as
                    // C:\Logs\wcf.svclog the check is on C:\Logs. The error is added or removed
                    // under the same property name and message, so the two calls pair up.
                    if (!Directory.Exists(Path.GetDirectoryName(value)))
                    {
                        AddError(nameof(WcfLogFile), "Directory does not exist");
                    }
                    else
                    {
                        RemoveError(nameof(WcfLogFile), "Directory does not exist");
                    }
                }
            }
        }

        public bool WcfLoggingEnabled
        {
            get => webConfigFile.WcfLoggingEnabled;
            set
            {
                if (value != WcfLoggingEnabled)
                {
                    webConfigFile.WcfLoggingEnabled = value;
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        public string WebConfigFilePath => webConfigFile.FilePath;

        /// <summary>
        /// Set by GetDomainInfo when the domain lookup threw.
        /// </summary>
        public bool WebSuiteDomainError
        {
            get => webSuiteDomainError;
            private set
            {
                if (value != WebSuiteDomainError)
                {
                    webSuiteDomainError = value;
                    OnPropertyChanged();
                }
            }

        }

        /// <summary>
        /// Shown to the user: the domain or machine name, or the exception message when lookup
        /// failed, with WebSuiteDomainError set in that case.
        /// </summary>
        public string WebSuiteDomainName
        {
            get => webSuiteDomainNameField;
            private set
            {
                if (value != WebSuiteDomainName)
                {
                    webSuiteDomainNameField = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool WindowsAuthentication
        {
            get => windowsAuthenticationField;
            set
            {
                if (value != WindowsAuthentication)
                {
                    windowsAuthenticationField = value;
                    OnPropertyChanged();
                    IsChanged = true;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Replaces the logo in the XAP file object; it is persisted by xapFile.Save during the
        /// next SaveAsync.
        /// </summary>
        public void SetLogo(MemoryStream stream)
        {
            xapFile.SetLogo(stream);
            IsChanged = true;
        }

        /// <summary>
        /// Disposes the connection and XAP objects only on an explicit Dispose call, and drops both
        /// references either way; isDisposed makes repeat calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                if (disposing)
                {
                    dataAccess?.Dispose();
                    xapFile?.Dispose();
                }
                dataAccess = null;
                xapFile = null;
                isDisposed = true;
            }
        }

        /// <summary>
        /// Closes at once when nothing changed. Otherwise it asks Yes/No/Cancel through ShowMessage
        /// and reads the answer from the event args, so a handler must set Result before Invoke
        /// returns.
        /// </summary>
        private async void CloseWindowCommand_Execute()
        {
            if (!IsChanged)
            {
                RequestCloseWindow?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                var args = new ShowMessageEventArgs("Changes have not been saved, Save Changes?", "Save Changes",
                    MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);
                ShowMessage?.Invoke(this, args);

                switch (args.Result)
                {
                    // Yes saves first and closes only if SaveAsync returned no message and cleared
                    // IsChanged, which means all three saves succeeded. Otherwise the window stays
                    // open.
                    case MessageBoxResult.Yes:
                        IsBusy = true;
                        string saveResults = await SaveAsync();
                        IsBusy = false;

                        if (!string.IsNullOrWhiteSpace(saveResults))
                        {
                            ShowMessage?.Invoke(this, new ShowMessageEventArgs(saveResults, "Save"));
                        }
                        else if (!IsChanged)
                        {
                            RequestCloseWindow?.Invoke(this, EventArgs.Empty);
                        }
                        break;
                    case MessageBoxResult.No:
                        // No discards the pending edits by clearing IsChanged; the in-memory file
                        // objects keep them, but nothing is saved.
                        IsChanged = false;
                        RequestCloseWindow?.Invoke(this, EventArgs.Empty);
                        break;

                    // Cancel, like any other result, leaves the window open with edits intact.
                    case MessageBoxResult.Cancel:
                        break;
                }
            }
        }

#pragma warning disable CA1307
        /// <summary>
        /// Uses the machine's DNS domain name to choose the source. On a domain member it reads the
        /// Active Directory computer domain: its name is displayed, and its directory entry GUID,
        /// formatted "B" as hyphenated hex groups inside braces, is what gets saved. Otherwise the
        /// local machine principal context name serves for both.
        /// </summary>
        private void GetDomainInfo()
        {
            // Reset first, so a failure below leaves webSuiteDomain empty and the error flag set.
            WebSuiteDomainError = false;
            webSuiteDomain = string.Empty;

            var ipprops = IPGlobalProperties.GetIPGlobalProperties();
            if (!string.IsNullOrWhiteSpace(ipprops.DomainName))
            {
                try
                {
                    using (var computerDomain = System.DirectoryServices.ActiveDirectory.Domain.GetComputerDomain())
                    {
                        using (var entry = computerDomain.GetDirectoryEntry())
                        {
                            WebSuiteDomainName = computerDomain.Name;
                            webSuiteDomain = entry.Guid.ToString("B");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any lookup failure is shown in place of the name rather than thrown, so the
                    // window still opens.
                    WebSuiteDomainName = ex.Message;
                    WebSuiteDomainError = true;
                }
            }
            else
            {
                try
                {
                    // Machine-level context named after this computer; its Name is used both for
                    // display and as the saved domain value.
                    using (var context = new PrincipalContext(ContextType.Machine, Environment.MachineName))
                    {
                        WebSuiteDomainName = context.Name;
                        webSuiteDomain = context.Name;
                    }
                }
                catch (Exception ex)
                {
                    WebSuiteDomainName = ex.Message;
                    WebSuiteDomainError = true;
                }
            }
        }
#pragma warning restore CA1307

        private void OnRequestCloseWindow()
        {
            RequestCloseWindow?.Invoke(this, EventArgs.Empty);
        }

        private void OpenAdvancedWindowCommand_Execute()
        {
            // Each Open…Window command raises its event with this model as the argument and leaves
            // opening the window to the handler.
            if (OpenAdvancedWindowCommand.CanExecute())
            {
                OpenAdvancedWindow?.Invoke(this, new OpenAdvancedWindowEventArgs(this));
            }
        }

        private void OpenIISInfoWindowCommand_Execute()
        {
            if (OpenIISInfoWindowCommand.CanExecute())
            {
                OpenIISInfoWindow?.Invoke(this, new OpenIISInfoWindowEventArgs(this));
            }
        }

        private void OpenLogoWindowCommand_Execute()
        {
            if (OpenLogoWindowCommand.CanExecute())
            {
                OpenLogoWindow?.Invoke(this, new OpenLogoWindowEventArgs(this));
            }
        }

        /// <summary>
        /// The dialog reads and writes the shared args object. Only a DialogResult of true copies
        /// its server and database back through the setters, which trim them; null and false both
        /// count as not accepted.
        /// </summary>
        private void OpenSqlWindowCommand_Execute()
        {
            if (args == null)
            {
                args = new OpenSqlWindowEventArgs(dataAccess, SqlServer, SystemDatabase);
            }
            OpenSqlWindow?.Invoke(this, args);
            if (args.DialogResult == true)
            {
                SqlServer = args.SqlServerName;

                SystemDatabase = args.SystemDatabaseName;

                IsChanged = true;

            }
            // Refreshed in every case, a cancelled dialog included, since the dialog was given the
            // same DataAccess.
            OnPropertyChanged(nameof(ConnectionStatus));
        }


        /// <summary>
        /// Parses the file's AttachmentTypes text, which holds a mode and a list separated by a
        /// colon. For example, "Allow: .pdf, .doc" splits into Allow and " .pdf, .doc", which is
        /// trimmed and stripped of dots to give pdf, doc, and the allow mode is selected with that
        /// list. Anything else falls back to all types with an empty list: a null value, All as the
        /// only part, more than two non-blank parts, an empty list or an unknown keyword.
        /// </summary>
        private void ReadAttachmentTypesSetting()
        {
            bool allowed = false;
            // Every dot is removed, not just a leading one, and blank pieces are dropped before
            // the parts are counted.
            var parts = webConfigFile.AttachmentTypes?.Split(':')
                .Select(s => s.Trim().Replace(".", string.Empty)).Where(s => !string.IsNullOrWhiteSpace(s)).ToArray();
            if (parts?.Length == 2)
            {
                // An empty split result leaves allowed false, so the setting falls through to All.
                var types = parts[1].SplitFileTypeList();
                if (types.Any())
                {
                    switch (parts[0].ToLowerInvariant())
                    {
                        case "allow":
                            // The mode is set before the list; the list setter normalizes the
                            // joined text again.
                            AttachmentTypesAllowListed = true;
                            AttachmentTypeList = string.Join(", ", types);
                            allowed = true;
                            break;
                        case "deny":
                            AttachmentTypesDenyListed = true;
                            AttachmentTypeList = string.Join(", ", types);
                            allowed = true;
                            break;
                    }
                }
            }

            if (!allowed)
            {
                AttachmentTypesAll = true;
                AttachmentTypeList = string.Empty;
            }
        }

        /// <summary>
        /// Returns a message only when the authentication mode or domain differs from the saved
        /// file and no SQL connection exists. Every other path returns null, and callers learn
        /// about success from IsChanged.
        /// </summary>
        private async Task<string> SaveAsync()
        {
            if (windowsAuthenticationField != webConfigFile.WindowsAuthentication ||
                !string.Equals(webSuiteDomain, webConfigFile.WebSuiteDomain, StringComparison.OrdinalIgnoreCase))
            {
                if (!dataAccess.IsConnected)
                {
                    return "Please connect to SQL before saving.";
                }
            }

            // Normalizes the attachment setting into the file before anything is saved.
            WriteAttachmentTypesSetting();

            webConfigFile.WebSuiteDomain = webSuiteDomain;
            webConfigFile.WindowsAuthentication = windowsAuthenticationField;

            xapFile.Title = Title;

            // When connected, DataAccess.SaveAsync gets the system database and, only under
            // Windows authentication, the domain. The connection string it returns goes into the
            // file along with the server and database. Without a connection, the file's connection
            // string is left as it was.
            if (dataAccess.IsConnected)
            {
                var saveDataAccess = dataAccess.SaveAsync(SystemDatabase, webConfigFile.WindowsAuthentication ? webSuiteDomain : string.Empty);
                await saveDataAccess;
                webConfigFile.ConnectionString = saveDataAccess.Result;
                webConfigFile.SqlServer = SqlServer;
                webConfigFile.SystemDatabase = SystemDatabase;
            }

            // Each flag is written by its own thread-pool task and read only after WhenAll
            // completes.
            bool xapSaveResult = false, webConfigSaveResult = false, sessionKeySaveResult = false;

            // The three files are written in parallel; IsChanged is cleared only if all three
            // report success; each file shows its own error.
            await Task.WhenAll(Task.Run(() => xapSaveResult = xapFile.Save()), Task.Run(() => webConfigSaveResult = webConfigFile.Save()), Task.Run(() => sessionKeySaveResult = SessionKey.Save()));

            if (xapSaveResult && webConfigSaveResult && sessionKeySaveResult)
            {
                IsChanged = false;
            }

            return null;
        }

        /// <summary>
        /// Always true, so saving is never disabled.
        /// </summary>
        private bool SaveCommand_CanExecute()
        {
            return true;
        }

        /// <summary>
        /// Unlike closing, a plain save shows only SaveAsync's returned message and never closes
        /// the window.
        /// </summary>
        private async void SaveCommand_Execute()
        {
            if (SaveCommand_CanExecute())
            {
                IsBusy = true;

                string saveResults = await SaveAsync();

                IsBusy = false;

                if (!string.IsNullOrWhiteSpace(saveResults))
                {
                    ShowMessage?.Invoke(this, new ShowMessageEventArgs(saveResults, "Save"));
                }

            }

        }

        /// <summary>
        /// Writes the mode and list to the file as Allow:pdf,doc or Deny:pdf,doc, with no space
        /// after the commas, or as All. An empty list forces All whatever mode is selected; for
        /// example, DenyListed with no types saves All.
        /// </summary>
        private void WriteAttachmentTypesSetting()
        {
            var types = AttachmentTypeList.SplitFileTypeList();
            switch (types.Any() ? allowAttachmentTypes : AllowAttachmentTypes.All)
            {
                case AllowAttachmentTypes.All:
                    webConfigFile.AttachmentTypes = "All";
                    break;

                case AllowAttachmentTypes.AllowListed:
                    webConfigFile.AttachmentTypes = $"Allow:{string.Join(",", types)}";
                    break;
                case AllowAttachmentTypes.DenyListed:
                    webConfigFile.AttachmentTypes = $"Deny:{string.Join(",", types)}";
                    break;
            }
            // Re-reads what was just written so the view matches the saved form, for example an
            // empty allow list switching the radio to All. Any setter this changes marks
            // IsChanged, which a fully successful save clears afterwards.
            ReadAttachmentTypesSetting();
        }

        /// <summary>
        /// Http is the zero value, so it is the default of the bindingType field.
        /// </summary>
        private enum BindingType
        {
            Http,
            Https,
            HttpAndHttps
        }
    }
}
