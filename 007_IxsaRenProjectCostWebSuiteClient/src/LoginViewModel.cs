/*
 * Backs the login view. It binds the user id, password, response message, title and version, and
 * runs the login sequence through LoginCommand. Login is a two-step asynchronous chain: first a
 * session key is requested from App.Data, then, if no error message comes back, the credentials
 * are sent. The login response decides whether to open the main view, open the change-password
 * view, or show a message. The instance subscribes to App.Current.ViewDisposed when it is created
 * and unsubscribes when the login view is disposed.
 */
using System;
using System.Windows;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public class LoginViewModel : Observable
    {
        private string version;
        private string responseMessage;
        private string userId;
        private string password;
        private string title;

        public LoginViewModel()
        {
            this.version = string.Empty;
            this.userId = string.Empty;
            this.password = string.Empty;
            this.responseMessage = string.Empty;
            // The title is read once, at construction. Title has no setter and never raises a
            // change notification.
            this.title = GetTitle();

            this.Version = "18.1.2";

            this.LoginCommand = new DelegateCommand(this.LoginCommandExecute);

            // This subscription lets App.Current keep this view model alive. App_ViewDisposed
            // removes it once the login view is disposed.
            App.Current.ViewDisposed += this.App_ViewDisposed;
        }

        public DelegateCommand LoginCommand { get; private set; }

        public string ResponseMessage
        {
            get { return this.responseMessage; }
            set
            {
                this.responseMessage = value;
                this.OnPropertyChanged("ResponseMessage");
            }
        }

        public string Title { get { return this.title; } }

        public string UserId
        {
            get { return this.userId; }
            set
            {
                this.userId = value;
                this.OnPropertyChanged("UserId");
            }
        }

        public string UserPassword
        {
            get { return this.password; }
            set
            {
                this.password = value;
                this.OnPropertyChanged("UserPassword");
            }
        }

        public string Version
        {
            get { return this.version; }
            set
            {
                this.version = value;
                this.OnPropertyChanged("Version");
            }
        }

        /// <summary>
        /// Reads the Title.txt application resource. If the resource or its stream is missing, it
        /// falls back to a fixed product title.
        /// </summary>
        private static string GetTitle()
        {
            var url = new Uri("Title.txt", UriKind.Relative);
            var resourceStream = Application.GetResourceStream(url);
            if(resourceStream?.Stream != null)
            {
                return resourceStream.Stream.ConvertToString();
            }
            return string.Format("{0} {1}", "Project Cost", "Web Suite");
        }

        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            // Only disposal of the login view removes the handler; disposal of any other view
            // leaves it subscribed.
            if(e.View == View.Login)
            {
                App.Current.ViewDisposed -= this.App_ViewDisposed;
            }
        }

        private void LoginCommandExecute()
        {
            if(this.LoginCommand.CanExecute())
            {
                // Runs when the login request completes. Every path first clears the busy
                // indicator set when the chain started. A null response sends the user back to the
                // login view.
                Action<LoginResponse> loginCallback = loginResponse =>
                {
                    App.Current.NotBusy();

                    if (loginResponse != null)
                    {
                        switch (loginResponse.Status)
                        {
                            case LoginStatus.Ok:
                                App.Current.ChangeViewToMain();
                                break;
                            case LoginStatus.MustChangePassword:
                                // The id and password just entered are passed on together with the
                                // password requirements from the response's system settings.
                                App.Current.ChangeViewToChangePassword(this.UserId, this.UserPassword, loginResponse.SystemSettings.PasswordRequirements);
                                break;
                            // Invalid credentials get a fixed message; any other status not
                            // handled above shows the message returned with the response.
                            case LoginStatus.InvalidCredentials:
                                this.ResponseMessage = "Log In Failed";
                                break;
                            default:
                                this.ResponseMessage = loginResponse.Message;
                                break;
                        }
                    }
                    else
                    {
                        App.Current.ChangeViewToLogin();
                    }
                };

                // An empty or whitespace message means the session key request succeeded, and only
                // then is the login sent. Any other message clears the busy state and opens the
                // error view.
                Action<string> authCallback = message =>
                {
                    if (string.IsNullOrWhiteSpace(message))
                    {
                        App.Data.Login(this.UserId, this.UserPassword, string.Empty, loginCallback);
                    }
                    else
                    {
                        App.Current.NotBusy();
                        App.Current.ChangeViewToError(message);
                    }
                };
                // Starts the chain. The busy indicator stays up until one of the callbacks calls
                // NotBusy.
                App.Data.GetSessionKey(authCallback);
                App.Current.Busy("Logging In...");
            }
        }
    }
}
