/*
 * Backs the log-on view with bindable user id, password, message, title and version. LogOnCommand
 * runs a two-step chain: it first asks App.Data for a session key, and if no error message comes
 * back it logs on with the entered credentials. The response decides the next view: change
 * password, main view, or a message shown on this form. The model subscribes to
 * App.Current.ViewDisposed and removes that handler once the LogOn view is disposed.
 */
using System;
using System.Windows;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.Shared;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public class LogOnViewModel : Observable
    {
        private string version;
        private string responseMessage;
        private string userId;
        private string password;
        private string title;

        public LogOnViewModel()
        {
            version = string.Empty;
            userId = string.Empty;
            password = string.Empty;

            responseMessage = string.Empty;

            // The title is read once. A later change to the resource is not seen, and Title raises
            // no change notification.
            title = GetTitle();
            Version = "14.1.1.3";

            LogOnCommand = new DelegateCommand(this.LogOnCommandExecute);

            // The application-level event keeps a reference to this instance until
            // App_ViewDisposed removes the handler.
            App.Current.ViewDisposed += new EventHandler<ViewDisposedEventArgs>(App_ViewDisposed);
        }

        public DelegateCommand LogOnCommand { get; private set; }

        public string ResponseMessage
        {
            get { return responseMessage; }
            set
            {
                responseMessage = value;
                this.OnPropertyChanged("ResponseMessage");
            }
        }

        public string Title { get { return title; } }

        public string UserId
        {
            get { return userId; }
            set
            {
                userId = value;
                this.OnPropertyChanged("UserId");
            }
        }

        public string UserPassword
        {
            get { return password; }
            set
            {
                password = value;
                this.OnPropertyChanged("UserPassword");
            }
        }

        public string Version
        {
            get { return version; }
            set
            {
                version = value;
                this.OnPropertyChanged("Version");
            }
        }

        static string GetTitle()
        {
            // Falls back to the built-in title when LogOnTitle.txt is not found or has no stream.
            var titleResourceStream = Application.GetResourceStream(new Uri("LogOnTitle.txt", UriKind.Relative));    
            return titleResourceStream != null && titleResourceStream.Stream != null
                ? titleResourceStream.Stream.ConvertToString()
                : "Project Cost Web Suite";
        }

        void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            if (e.View == View.LogOn) { App.Current.ViewDisposed -= new EventHandler<ViewDisposedEventArgs>(App_ViewDisposed); }
        }

        void LogOnCommandExecute()
        {
            if (this.LogOnCommand.CanExecute())
            {
                // Runs when the log-on reply comes back. The busy indicator is cleared first, so
                // every outcome leaves the UI free.
                var logOnCallback = new Action<LogOnResponse>(
                    logOnResponse =>
                    {
                        App.Current.NotBusy();

                        if (logOnResponse != null)
                        {
                            switch (logOnResponse.Status)
                            {
                                case LogOnStatus.PasswordExpired:
                                    // An expired password passes the entered credentials and the
                                    // server's password rules on to the change-password view.
                                    App.Current.ChangeViewToChangePassword(UserId, UserPassword, logOnResponse.SystemSettings.PasswordRequirements);
                                    break;
                                case LogOnStatus.Success:
                                    App.Current.ChangeViewToMain();
                                    break;
                                case LogOnStatus.Failure:
                                    ResponseMessage = "Log On Failed";
                                    break;
                                // Statuses not listed here show the server's own message on the
                                // form.
                                default:
                                    ResponseMessage = logOnResponse.Message;
                                    break;
                            }
                        }
                        else { App.Current.ChangeViewToLogOn(); }

                    });

                // An empty or whitespace message means the session key was obtained. Any other
                // text is treated as an error and replaces the view with the error view.
                var continueCallback = new Action<string>(
                       message =>
                       {
                           // The third argument is passed as an empty string.
                           if (string.IsNullOrWhiteSpace(message)) { App.Data.LogOn(UserId, UserPassword, string.Empty, logOnCallback); }
                           else
                           {
                               App.Current.NotBusy();
                               App.Current.ChangeViewToError(message);
                           }

                       });

                // The session key request must come before LogOn, which runs only from
                // continueCallback. Each callback path calls NotBusy to end the busy state set on
                // the next line.
                App.Data.GetSessionKey(continueCallback);
                App.Current.Busy("Logging On...");
            }
        }
    }
}
