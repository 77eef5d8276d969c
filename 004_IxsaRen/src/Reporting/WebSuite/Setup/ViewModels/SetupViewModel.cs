/*
 * A setup window's view model for editing a web application's configuration: SQL server and system
 * database, sign-in mode, HTTP/HTTPS binding mode, lockout, trace, timeout and title. The
 * constructor loads values from AppConfigurations, builds allowed origins from the IIS site whose
 * virtual directory points at the config folder's parent, and reads the machine's domain or local
 * machine identity. Most setters write straight into the configuration object and set IsChanged,
 * but the sign-in mode and binding mode live in fields that SaveAsync copies over. Dialogs,
 * messages and closing go out as events for the view to handle. The DataAccess connection state
 * drives ConnectionStatus and decides whether a save may run.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Web.Administration;
using IxsaRen.Reporting.WebSuite.Setup.Data;
using IxsaRen.Reporting.WebSuite.Setup.Extensions;
using IxsaRen.Reporting.WebSuite.Setup.Models;

namespace IxsaRen.Reporting.WebSuite.Setup.ViewModels
{
    /// <summary>
    /// Owns the DataAccess instance for its lifetime; Dispose releases it.
    /// </summary>
    internal class SetupViewModel : Observable, IDisposable
    {
        #region "Constructors"

        public SetupViewModel()
        {
            CloseWindowCommand = new DelegateCommand( CloseWindowCommand_Execute );
            OpenAdvancedWindowCommand = new DelegateCommand( OpenAdvancedWindowCommand_Execute );
            OpenIISInfoWindowCommand = new DelegateCommand( OpenIISInfoWindowCommand_Execute );
            OpenSqlWindowCommand = new DelegateCommand( OpenSqlWindowCommand_Execute );
            // Its CanExecute callback always returns true, so Save stays enabled even when nothing
            // has changed.
            SaveCommand = new DelegateCommand( SaveCommand_Execute, SaveCommand_CanExecute );

            dataAccess = new DataAccess();
            // Re-raising ConnectionStatus here refreshes the bound status text whenever DataAccess
            // opens or closes its connection, including changes made inside the SQL dialog.
            dataAccess.ConnectedChanged += ( s, e ) => { OnPropertyChanged( nameof( ConnectionStatus ) ); } ;

            appConfigFile = new AppConfigurations();
            // Each value is assigned back to the property it came from, so the setters find
            // nothing different and raise no change.
            SqlServer = appConfigFile.SqlServer;
            SystemDatabase = appConfigFile.SystemDatabase;
            // Replaces any loaded origin list with one derived from the IIS bindings; the list is
            // empty when no site matches or the lookup fails.
            appConfigFile.AllowedOrigins = GetAllowedOrigins( WebConfigFilePath );
            // The SQL dialog's enabled state can depend on the server name just loaded, so it is
            // re-evaluated now.
            OpenSqlWindowCommand.OnCanExecuteChanged();

            // HttpsEnabled without SecureHttpOnly means both protocols, and SecureHttpOnly means
            // HTTPS only whatever HttpsEnabled holds; anything else is HTTP. bindingType is set
            // first, so the radio setters below find their mode already chosen and do nothing.
            if ( appConfigFile.HttpsEnabled && !appConfigFile.SecureHttpOnly )
            {
                bindingType = BindingType.HttpAndHttps;
                BindingTypeHttpAndHttps = true;
                BindingTypeHttp = false;
                BindingTypeHttps = false;
            }
            else if ( appConfigFile.SecureHttpOnly )
            {
                bindingType = BindingType.Https;
                BindingTypeHttpAndHttps = false;
                BindingTypeHttp = false;
                BindingTypeHttps = true;
            }
            else
            {
                bindingType = BindingType.Http;
                BindingTypeHttpAndHttps = false;
                BindingTypeHttp = true;
                BindingTypeHttps = false;
            }

            // Fills webSuiteDomain, which SaveAsync compares with the saved domain to decide
            // whether a SQL connection is needed.
            GetDomainInfo();

            // Held in a field instead of the config so that a change of sign-in mode can be
            // checked against the saved value in SaveAsync.
            windowsAuthenticationField = appConfigFile.WindowsAuthentication;

            // Clears any flag raised while loading so a freshly opened window starts with no
            // pending changes.
            IsChanged = false;
        }


        #endregion

        #region "Events"

        public event EventHandler<OpenAdvancedWindowEventArgs> OpenAdvancedWindow;
        public event EventHandler<OpenIISInfoWindowEventArgs> OpenIISInfoWindow;
        public event EventHandler<OpenSqlWindowEventArgs> OpenSqlWindow;
        public event EventHandler RequestCloseWindow;
        /// <summary>
        /// CloseWindowCommand_Execute reads Result right after raising this, so a handler must set
        /// it before returning.
        /// </summary>
        public event EventHandler<ShowMessageEventArgs> ShowMessage;

        #endregion

        #region "Properties"

        public bool BindingTypeHttp
        {
            get { return bindingType == BindingType.Http; }
            set
            {
                // Only a true value has an effect. The false that a radio group sends to the
                // option being unchecked is ignored, so exactly one mode stays selected. Choosing
                // a mode updates HttpBinding and HttpsBinding, which mark the settings changed;
                // HTTPS alone chosen over both changes neither, so its setter marks the change.
                if ( value && bindingType != BindingType.Http )
                {
                    bindingType = BindingType.Http;
                    HttpBinding = true;
                    HttpsBinding = false;
                    OnPropertyChanged( nameof( BindingTypeHttp ) );
                    OnPropertyChanged( nameof( BindingTypeHttps ) );
                    OnPropertyChanged( nameof( BindingTypeHttpAndHttps ) );
                }
            }
        }

        public bool BindingTypeHttpAndHttps
        {
            get { return bindingType == BindingType.HttpAndHttps; }
            set
            {
                if ( value && bindingType != BindingType.HttpAndHttps )
                {
                    bindingType = BindingType.HttpAndHttps;
                    HttpBinding = true;
                    HttpsBinding = true;
                    OnPropertyChanged( nameof( BindingTypeHttp ) );
                    OnPropertyChanged( nameof( BindingTypeHttps ) );
                    OnPropertyChanged( nameof( BindingTypeHttpAndHttps ) );
                }
            }
        }


        public bool BindingTypeHttps
        {
            get { return bindingType == BindingType.Https; }
            set
            {
                if ( value && bindingType != BindingType.Https )
                {
                    bindingType = BindingType.Https;
                    HttpBinding = false;
                    HttpsBinding = true;
                    IsChanged = true;
                    OnPropertyChanged( nameof( BindingTypeHttp ) );
                    OnPropertyChanged( nameof( BindingTypeHttps ) );
                    OnPropertyChanged( nameof( BindingTypeHttpAndHttps ) );
                }
            }
        }


        public DelegateCommand CloseWindowCommand
        {
            get;
        }

        public CompanyDatabases CompanyDatabases
        {
            get;
            private set;
        }

        public string ConnectionStatus
        {
            get { return dataAccess.IsConnected ? "Connected" : "Not Connected"; }
        }

        /// <summary>
        /// True only when both HTTPS flags are off. Setting it true clears both flags; setting it
        /// false leaves the flags alone, because the binding setters assign HttpsBinding right
        /// after.
        /// </summary>
        public bool HttpBinding
        {
            get { return appConfigFile.SecureHttpOnly == false && appConfigFile.HttpsEnabled == false; }
            set
            {
                if ( value != HttpBinding )
                {
                    if ( value )
                    {
                        appConfigFile.HttpsEnabled = false;
                        appConfigFile.SecureHttpOnly = false;
                    }
                    OnPropertyChanged( nameof( HttpBinding ) );
                    IsChanged = true;
                }
            }
        }

        public bool HttpsBinding
        {
            // Maps only to HttpsEnabled; SecureHttpOnly is settled from bindingType in SaveAsync.
            get { return appConfigFile.HttpsEnabled; }
            set
            {
                if ( value != HttpsBinding )
                {
                    appConfigFile.HttpsEnabled = value;
                    OnPropertyChanged( nameof( HttpsBinding ) );
                    IsChanged = true;
                }
            }
        }

        /// <summary>
        /// Exposes the list the constructor built; assigning it does not mark the settings changed.
        /// </summary>
        public List<string> AllowedOrigins
        {
            get { return appConfigFile.AllowedOrigins; }
            set
            {
                appConfigFile.AllowedOrigins = value;
            }
        }

        /// <summary>
        /// Raises a change on every assignment, even when the value stays the same.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusyField; }
            private set
            {
                isBusyField = value;
                OnPropertyChanged( nameof( IsBusy ) );
            }
        }

        /// <summary>
        /// Raises only on a real change. A true value makes the close command ask about saving.
        /// </summary>
        public bool IsChanged
        {
            get { return isChangedField; }
            private set
            {
                if ( value != IsChanged )
                {
                    isChangedField = value;
                    OnPropertyChanged( nameof( IsChanged ) );
                }
            }
        }

        public bool LockoutFeaturesEnabled
        {
            get { return appConfigFile.LockoutFeaturesEnabled; }
            set
            {
                if ( value != LockoutFeaturesEnabled )
                {
                    appConfigFile.LockoutFeaturesEnabled = value;
                    OnPropertyChanged( nameof( LockoutFeaturesEnabled ) );
                    IsChanged = true;
                }
            }
        }

        public int LockoutWindowMinutes
        {
            get { return appConfigFile.LockoutWindowMinutes; }
            set
            {
                if ( value != LockoutWindowMinutes )
                {
                    appConfigFile.LockoutWindowMinutes = value;
                    OnPropertyChanged( nameof( LockoutWindowMinutes ) );
                    IsChanged = true;
                }
            }
        }

        public DelegateCommand OpenAdvancedWindowCommand
        {
            get;
        }

        public DelegateCommand OpenIISInfoWindowCommand
        {
            get;
        }

        public DelegateCommand OpenSqlWindowCommand
        {
            get;
        }

        /// <summary>
        /// Inverse of WindowsAuthentication over the same field; each setter raises only its own
        /// property name.
        /// </summary>
        public bool ProjectCostAuthentication
        {
            get { return !windowsAuthenticationField; }
            set
            {
                if ( value != ProjectCostAuthentication )
                {
                    windowsAuthenticationField = !value;
                    OnPropertyChanged( nameof( ProjectCostAuthentication ) );
                    IsChanged = true;
                }
            }
        }

        public DelegateCommand SaveCommand
        {
            get;
        }

        public int SqlCommandTimeout
        {
            get { return appConfigFile.SqlCommandTimeout; }
            set
            {
                if ( value != SqlCommandTimeout )
                {
                    appConfigFile.SqlCommandTimeout = value;
                    OnPropertyChanged( nameof( SqlCommandTimeout ) );
                    IsChanged = true;
                }
            }
        }

        /// <summary>
        /// The comparison uses the untrimmed input, so "SRV " against a stored "SRV" still counts
        /// as a change: it stores "SRV", raises and marks the settings changed.
        /// </summary>
        public string SqlServer
        {
            get { return appConfigFile.SqlServer; }
            set
            {
                if ( value != appConfigFile.SqlServer )
                {
                    appConfigFile.SqlServer = value.Trim();
                    OnPropertyChanged( nameof( SqlServer ) );
                    // Lets the SQL dialog command re-check whether it can run with the new server
                    // name.
                    OpenSqlWindowCommand.OnCanExecuteChanged();
                    IsChanged = true;
                }
            }
        }

        public string SystemDatabase
        {
            get { return appConfigFile.SystemDatabase; }
            set
            {
                if ( value != appConfigFile.SystemDatabase )
                {
                    appConfigFile.SystemDatabase = value.Trim();
                    OnPropertyChanged( nameof( SystemDatabase ) );
                    IsChanged = true;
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
            // If SystemDatabases is null, the lifted comparison yields false, so selection is
            // disabled until a list with at least one entry exists.
            get { return SystemDatabases?.Count > 0; }
        }

        public string Title
        {
            get { return appConfigFile.Title; }
            set
            {
                // Like SqlServer, the untrimmed input is compared and the trimmed value is stored.
                if (value != Title)
                {
                    appConfigFile.Title = value.Trim();
                    OnPropertyChanged( nameof( Title ));
                    IsChanged = true;
                }

            }
        }

        public string VersionInfo
        {
            get
            {
                return "16.1.1.0 R2  (2019-04-09)";
            }
        }

        public string WebConfigFilePath
        {
            get { return appConfigFile.WebConfigFilePath; }
        }

        /// <summary>
        /// Set when the domain or machine lookup failed; WebSuiteDomainName then holds the
        /// exception message instead of a name.
        /// </summary>
        public bool WebSuiteDomainError
        {
            get { return webSuiteDomainError; }
            private set
            {
                if ( value != WebSuiteDomainError )
                {
                    webSuiteDomainError = value;
                    OnPropertyChanged( nameof( WebSuiteDomainError ) );
                }
            }
        }

        public string WebSuiteDomainName
        {
            get { return webSuiteDomainNameField; }
            private set
            {
                if ( value != WebSuiteDomainName )
                {
                    webSuiteDomainNameField = value;
                    OnPropertyChanged( nameof( WebSuiteDomainName ) );
                }
            }
        }


        public bool WindowsAuthentication
        {
            get { return windowsAuthenticationField; }
            set
            {
                if ( value != WindowsAuthentication )
                {
                    windowsAuthenticationField = value;
                    OnPropertyChanged( nameof( WindowsAuthentication ) );
                    IsChanged = true;
                }
            }
        }

        #endregion "Properties"

        #region "Methods"

        public void Dispose()
        {
            Dispose( true );
        }


        /// <summary>
        /// The isDisposed guard makes repeated calls harmless; afterwards dataAccess is null.
        /// </summary>
        protected virtual void Dispose( bool disposing )
        {
            if ( isDisposed == false )
            {
                if ( disposing )
                {
                    dataAccess?.Dispose();
                }

                dataAccess = null;

                isDisposed = true;
            }
        }

        /// <summary>
        /// Declared async void because a command calls it. With no pending changes the window
        /// closes at once; otherwise the user chooses Yes, No or Cancel.
        /// </summary>
        private async void CloseWindowCommand_Execute()
        {
            if ( IsChanged == false )
            {
                RequestCloseWindow?.Invoke( this, EventArgs.Empty );
            }
            else
            {
                ShowMessageEventArgs showMessageArgs = new ShowMessageEventArgs( "Changes have not been saved, Save Changes?", "Save Changes", MessageBoxButton.YesNoCancel, MessageBoxImage.Warning );

                ShowMessage?.Invoke( this, showMessageArgs );

                // Cancel, or any other result, falls through both cases and leaves the window open
                // with its edits.
                switch ( showMessageArgs.Result )
                {
                    case MessageBoxResult.Yes:
                        IsBusy = true;
                        string result = await SaveAsync();
                        IsBusy = false;

                        // A non-empty result is the SQL-connection requirement, which is shown
                        // while the window stays open. A null result closes only if the write
                        // succeeded and cleared IsChanged.
                        if ( string.IsNullOrWhiteSpace( result ) == false )
                        {
                            ShowMessage?.Invoke( this, new ShowMessageEventArgs( result, "Save" ) );
                        }
                        else if ( IsChanged == false )
                        {
                            RequestCloseWindow?.Invoke( this, EventArgs.Empty );
                        }
                        break;

                    case MessageBoxResult.No:
                        // Clears the flag before the close request so the edits are treated as
                        // dropped.
                        IsChanged = false;
                        RequestCloseWindow?.Invoke( this, EventArgs.Empty );
                        break;
                }
            }
        }

        /// <summary>
        /// Uses the network domain name to choose the lookup. A domain-joined machine reports the
        /// Active Directory domain name and the domain root's GUID; otherwise both values come from
        /// the local machine context's name.
        /// </summary>
        private void GetDomainInfo()
        {
            // Resets state first so a failed lookup leaves webSuiteDomain empty and only the error
            // flag and message set.
            WebSuiteDomainError = false;
            webSuiteDomain = string.Empty;

            if (string.IsNullOrWhiteSpace( IPGlobalProperties.GetIPGlobalProperties().DomainName ) == false )
            {
                try
                {
                    using ( Domain computerDomain = Domain.GetComputerDomain() )
                    {
                        using ( System.DirectoryServices.DirectoryEntry domainRoot = computerDomain.GetDirectoryEntry() )
                        {
                            WebSuiteDomainName = computerDomain.Name;
                            // The "B" format writes the GUID as 32 hex digits grouped by hyphens
                            // inside braces, and SaveAsync compares that text without regard to
                            // case.
                            webSuiteDomain = domainRoot.Guid.ToString( "B" );
                        }
                    }
                }
                catch (Exception ex)
                {
                    WebSuiteDomainName = ex.Message;
                    WebSuiteDomainError = true;
                }
            }
            else
            {
                try
                {
                    // A machine context built on Environment.MachineName identifies the local
                    // computer.
                    using(PrincipalContext pc = new PrincipalContext( ContextType.Machine, Environment.MachineName ))
                    {
                        WebSuiteDomainName = pc.Name;
                        webSuiteDomain = pc.Name;
                    }

                }
                catch (Exception ex)
                {
                    WebSuiteDomainName = ex.Message;
                    WebSuiteDomainError = true;
                }
            }
        }

        private void OnRequestCloseWindow()
        {
            RequestCloseWindow?.Invoke( this, EventArgs.Empty );
        }

        /// <summary>
        /// Passes this view model in the event args so the advanced window works on the same
        /// settings.
        /// </summary>
        private void OpenAdvancedWindowCommand_Execute()
        {
            if ( OpenAdvancedWindowCommand.CanExecute() )
            {
                OpenAdvancedWindow?.Invoke( this, new OpenAdvancedWindowEventArgs( this ) );
            }
        }

        private void OpenIISInfoWindowCommand_Execute()
        {
            if ( OpenIISInfoWindowCommand.CanExecute() )
            {
                OpenIISInfoWindow?.Invoke( this, new OpenIISInfoWindowEventArgs( this ) );
            }
        }

        private void OpenSqlWindowCommand_Execute()
        {
            // Created on first use and reused on later openings, so values the dialog stored in it
            // carry over between openings along with the same DataAccess.
            if ( args == null )
            {
                args = new OpenSqlWindowEventArgs( dataAccess, SqlServer, SystemDatabase );
            }

            OpenSqlWindow?.Invoke( this, args );

            // DialogResult is a nullable bool, so only an explicit true accepts. The names go
            // through the trimming setters, and IsChanged is set even when the names are
            // unchanged.
            if ( args.DialogResult == true )
            {
                SqlServer = args.SqlServerName;
                SystemDatabase = args.SystemDatabaseName;
                IsChanged = true;
            }

            // Refreshed whether or not the dialog was accepted, since it may have connected or
            // disconnected the shared DataAccess.
            OnPropertyChanged( nameof( ConnectionStatus ) );
        }

        public bool TraceEnabled
        {
            get { return appConfigFile.TraceEnabled; }
            set
            {
                if ( value != TraceEnabled )
                {
                    appConfigFile.TraceEnabled = value;
                    OnPropertyChanged( nameof( TraceEnabled ) );
                    IsChanged = true;
                }
            }
        }

        /// <summary>
        /// Maps to the configuration's RemoteTraceEnabled flag.
        /// </summary>
        public bool TraceRemoteEnabled
        {
            get { return appConfigFile.RemoteTraceEnabled; }
            set
            {
                if ( value != TraceRemoteEnabled )
                {
                    appConfigFile.RemoteTraceEnabled = value;
                    OnPropertyChanged( nameof( TraceRemoteEnabled ) );
                    IsChanged = true;
                }
            }
        }

        /// <summary>
        /// Returns a message for the user when saving is refused, or null otherwise; success shows
        /// up only as IsChanged becoming false.
        /// </summary>
        private async Task<string> SaveAsync()
        {
            // A changed sign-in mode or domain identity (compared without regard to case) needs
            // the database updated, so either one without a live SQL connection stops the save
            // before anything is written.
            if ( ( windowsAuthenticationField != appConfigFile.WindowsAuthentication ||
                   string.Equals( webSuiteDomain, appConfigFile.WebSuiteDomain, StringComparison.OrdinalIgnoreCase ) == false ) &&
                 dataAccess.IsConnected == false )
            {
                return "Please connect to SQL before saving.";
            }

            appConfigFile.WebSuiteDomain = webSuiteDomain;
            appConfigFile.WindowsAuthentication = windowsAuthenticationField;

            // Copies the radio choice into the two flags: both protocols gives HttpsEnabled
            // without SecureHttpOnly, HTTPS only sets both, and HTTP clears both.
            if ( bindingType == BindingType.HttpAndHttps )
            {
                appConfigFile.HttpsEnabled = true;
                appConfigFile.SecureHttpOnly = false;
            }
            else if ( bindingType == BindingType.Https )
            {
                appConfigFile.HttpsEnabled = true;
                appConfigFile.SecureHttpOnly = true;
            }
            else
            {
                appConfigFile.HttpsEnabled = false;
                appConfigFile.SecureHttpOnly = false;
            }

            // With a connection, DataAccess saves against the system database and receives the
            // domain only under Windows sign-in (empty otherwise); its result becomes the stored
            // connection string.
            if ( dataAccess.IsConnected )
            {
                Task<string> saveDataAccess = dataAccess.SaveAsync( SystemDatabase, appConfigFile.WindowsAuthentication ? webSuiteDomain : string.Empty );
                await saveDataAccess;
                // The task has already finished after the await, so reading Result does not block.
                appConfigFile.ConnectionString = saveDataAccess.Result;

                appConfigFile.SqlServer = SqlServer;
                appConfigFile.SystemDatabase = SystemDatabase;
            }

            bool webConfigSaveResult = false;
            // Runs the file write on a worker thread so the window stays responsive; awaiting
            // WhenAll over one task waits only for that write, and the closure captures its
            // result.
            await Task.WhenAll( Task.Run( () => { return webConfigSaveResult = appConfigFile.Save(); } ) );

            // A failed write shows its own error, keeps IsChanged true and still returns null.
            // Callers that close only when IsChanged is false keep the window open.
            if ( webConfigSaveResult )
            {
                IsChanged = false;
            }

            return null;
        }

        private bool SaveCommand_CanExecute()
        {
            return true;
        }

        /// <summary>
        /// Messages appear only for a refused save; a successful save shows nothing and only clears
        /// IsChanged.
        /// </summary>
        private async void SaveCommand_Execute()
        {
            if ( SaveCommand_CanExecute() )
            {
                IsBusy = true;
                string result = await SaveAsync();
                IsBusy = false;

                if ( string.IsNullOrWhiteSpace( result ) == false )
                {
                    ShowMessage?.Invoke( this, new ShowMessageEventArgs( result, "Save" ) );
                }
            }
        }

        /// <summary>
        /// Looks for the IIS application whose virtual directory's physical path equals the parent
        /// of the config file's folder, then builds one origin per HTTP and HTTPS binding of that
        /// application's site.
        /// </summary>
        private List<string> GetAllowedOrigins(string webConfigFilePath)
        {
            var allowedOrigins = new List<string>();

            try
            {
                // For a config at C:\inetpub\suite\Config\app.config, the directory is
                // C:\inetpub\suite\Config and the matched parent is C:\inetpub\suite.
                string directoryPath = Path.GetDirectoryName( webConfigFilePath ).NormalizePath();
                string parentPath = Directory.GetParent( directoryPath ).ToString();
                string siteName = null;
                var httpBindings = new List<Binding>();
                var httpsBindings = new List<Binding>();

                using ( ServerManager serverManager = new ServerManager() )
                {
                    // Flattens sites into application and virtual-directory pairs and keeps the
                    // first match, so only one site's bindings are used.
                    var application = serverManager.Sites
                                                   .SelectMany( site => site.Applications, ( site, app ) => new { site, app } )
                                                   .SelectMany( site => site.app.VirtualDirectories, ( site, dir ) => new { site, dir } )
                                                   .Where( site => site.dir.PhysicalPath.NormalizePath() == parentPath )
                                                   .Select( site => new { site = site.site.site, app = site.site.app } )
                                                   .FirstOrDefault();

                    if ( application != null )
                    {
                        siteName = application.site.Name;
                        string appPath = application.app.Path;
                        string fullPath = application.site.Name + application.app.Path;

                        var anonymousEnabled = ( serverManager.GetApplicationHostConfiguration().GetSection( "system.webServer/security/authentication/anonymousAuthentication", fullPath ) )?["enabled"] as bool? ?? true;
                        var windowsEnabled = ( serverManager.GetApplicationHostConfiguration().GetSection( "system.webServer/security/authentication/windowsAuthentication", fullPath ) )?["enabled"] as bool? ?? true;

                        // Protocol names are compared exactly, so only lowercase "http" and
                        // "https" bindings are picked up.
                        httpBindings.AddRange( application.site.Bindings.Where( b => b.Protocol == "http" ) );
                        httpsBindings.AddRange( application.site.Bindings.Where( b => b.Protocol == "https" ) );
                    }
                }

                if ( siteName != null )
                {
                    if ( httpBindings.Any() )
                    {
                        this.AllowedOrigins.Clear();

                        foreach ( Binding b in httpBindings )
                        {
                            StringBuilder origin = new StringBuilder();
                            origin.Append( "http://" );

                            if ( string.IsNullOrEmpty( b.Host ) )
                            {
                                origin.Append( "localhost" );
                                origin.Append( ":" );
                            }
                            else
                            {
                                origin.Append( b.Host );
                                origin.Append( ":" );
                            }
                            origin.Append( b.EndPoint.Port );
                            allowedOrigins.Add( origin.ToString() );
                        }
                    }

                    if ( httpsBindings.Any() )
                    {
                        foreach ( Binding b in httpsBindings )
                        {
                            StringBuilder origin = new StringBuilder();
                            origin.Append( "https://" );

                            if ( string.IsNullOrEmpty( b.Host ) )
                            {
                                origin.Append( "localhost" );
                                origin.Append( ":" );
                            }
                            else
                            {
                                origin.Append( b.Host );
                                origin.Append( ":" );
                            }
                            origin.Append( b.EndPoint.Port );
                            allowedOrigins.Add( origin.ToString() );
                        }
                    }
                }
            }
            catch ( Exception )
            {
            }

            // Any exception, for example from reading IIS configuration or a path without a
            // parent, ends the lookup, and whatever was gathered so far is returned, often an
            // empty list.
            return allowedOrigins;
        }

        #endregion "Methods"


        /// <summary>
        /// The selected binding mode; SaveAsync derives both HTTPS flags from it alone.
        /// </summary>
        private enum BindingType
        {
            Http,
            Https,
            HttpAndHttps
        }

        /// <summary>
        /// The configuration being edited; most property setters write into it directly.
        /// </summary>
        private AppConfigurations appConfigFile;
        /// <summary>
        /// Dialog arguments kept between openings of the SQL window.
        /// </summary>
        private OpenSqlWindowEventArgs args;
        private DataAccess dataAccess;
        private bool isBusyField;
        private bool isChangedField;
        private bool isDisposed;
        private BindingType bindingType;
        private string webSuiteDomainNameField;
        /// <summary>
        /// The domain GUID in braces or the local machine name, whichever GetDomainInfo found;
        /// SaveAsync stores it and sends it to DataAccess under Windows sign-in.
        /// </summary>
        private string webSuiteDomain;
        private bool webSuiteDomainError;
        /// <summary>
        /// Sign-in mode as edited; it reaches the configuration only in SaveAsync, after the
        /// connection check.
        /// </summary>
        private bool windowsAuthenticationField;
    }
}
