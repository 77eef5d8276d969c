/*
 * View models for a client with a change-password screen and a main screen, plus small
 * event-argument types and a dialog for the time-and-expense module. The change-password model
 * re-validates the new password each time a field is set. It enables its login command only when
 * every check passes, then sends the current and new password to App.Data.Login. The main models
 * mostly mirror state held by App.Data and App.Current, raising property-change notices when those
 * objects fire events. Each model subscribes to application events in its constructor and
 * unsubscribes when its view is disposed; the time-expense model relies on its owner calling
 * ViewDisposed.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client {
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using IxsaRen.ProjectCost.WebSuite.DataContracts;
    using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;
    using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
    using TimeExpense;

    /// <summary>
    /// Validation results are reported per property through AddError and RemoveError on
    /// "NewPassword" and "ConfirmPassword". The overall outcome is cached in canLogin, which
    /// LoginCommand reads as its can-execute test.
    /// </summary>
    public class ChangePasswordViewModel : Observable {
        /// <summary>
        /// Builds the validation texts once from the requirements, so the minimum counts appear in
        /// the messages. The same string instances are later passed to both AddError and
        /// RemoveError for a field.
        /// </summary>
        private class DataErrorMessages {
            public DataErrorMessages(PasswordRequirements passwordRequirements) {
                if (passwordRequirements == null) {
                    throw new ArgumentNullException("passwordRequirements");
                }

                PasswordDoNotMatch = "Passwords do not match";
                PasswordMinimumLength = string.Format("Minimum password length is {0}", passwordRequirements.MinimumLength);
                PasswordMinimumNumeric = string.Format("Minimum numeric characters is {0}", passwordRequirements.MinimumNumeric);
                PasswordMinimumPunctuation = string.Format("Minimum punctuation characters is {0}", passwordRequirements.MinimumPunctuation);
                PasswordRequireMixedCase = "Requires both upper and lower case characters";
                PasswordSameAsCurrent = "New password is the same as the current password";
            }

            public string PasswordDoNotMatch { get; private set; }

            public string PasswordMinimumLength { get; private set; }

            public string PasswordMinimumNumeric { get; private set; }

            public string PasswordMinimumPunctuation { get; private set; }

            public string PasswordRequireMixedCase { get; private set; }

            public string PasswordSameAsCurrent { get; private set; }

        }

        /// <summary>
        /// Result of the most recent CheckPassword run. It starts false, so LoginCommand stays
        /// disabled until some password field has been set.
        /// </summary>
        private bool canLogin;

        private string confirmPassword = string.Empty;
        private string currentPassword = string.Empty;
        private ChangePasswordViewModel.DataErrorMessages dataErrorMessages;
        private string newPassword = string.Empty;
        private PasswordRequirements passwordRequirements;
        private string responseMessage = string.Empty;
        private string userId = string.Empty;

        /// <summary>
        /// currentPassword is stored directly without running CheckPassword, so setting it here
        /// does not enable the login command.
        /// </summary>
        public ChangePasswordViewModel(string userId, string currentPassword, PasswordRequirements passwordRequirements) {
            if (passwordRequirements == null) {
                throw new ArgumentNullException("passwordRequirements");
            }

            this.dataErrorMessages = new DataErrorMessages(passwordRequirements);
            this.currentPassword = currentPassword;
            this.passwordRequirements = passwordRequirements;
            this.userId = userId;

            this.LoginCommand = new DelegateCommand(this.LoginCommandExecute, this.LoginCommandCanExecute);

            // Goes through the private setter so the initial prompt raises a change notice for the
            // bound view.
            this.ResponseMessage = "You must change your password to continue";

            // App.Current keeps this instance alive through the subscription until
            // App_ViewDisposed removes it.
            App.Current.ViewDisposed += App_ViewDisposed;
        }

        /// <summary>
        /// The getter returns an empty string rather than the stored text. A bound view reading
        /// this property therefore gets nothing back, while the setter still records the value and
        /// re-runs validation. CurrentPassword and NewPassword below behave the same way.
        /// </summary>
        public string ConfirmPassword {
            get {
                return string.Empty;
            }

            set {
                this.confirmPassword = value;
                this.CheckPassword();
            }
        }

        public string CurrentPassword {
            get {
                return string.Empty;
            }

            set {
                this.currentPassword = value;
                this.CheckPassword();
            }
        }

        public DelegateCommand LoginCommand { get; private set; }

        public string NewPassword {
            get {
                return string.Empty;
            }

            set {
                this.newPassword = value;
                this.CheckPassword();
            }
        }

        public string ResponseMessage {
            get {
                return this.responseMessage;
            }

            private set {
                this.responseMessage = value;
                this.OnPropertyChanged("ResponseMessage");
            }
        }

        /// <summary>
        /// Reads "Title.txt" from the application's resources and falls back to "Project Cost Web
        /// Suite" when the resource or its stream is missing.
        /// </summary>
        public string Title {
            get {
                return System.Windows.Application.GetResourceStream(new Uri("Title.txt", UriKind.Relative))?.Stream?.ConvertToString() ?? string.Format("{0} {1}", "Project Cost", "Web Suite");
            }
        }

        public string UserId {
            get {
                return this.userId;
            }
        }

        public string Version {
            get {
                return "18.1.2";
            }
        }

        /// <summary>
        /// Only the ChangePassword view's disposal detaches this handler; disposals of other views
        /// leave the subscription in place.
        /// </summary>
        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e) {
            if (e.View == View.ChangePassword) {
                App.Current.ViewDisposed -= App_ViewDisposed;
            }
        }

        /// <summary>
        /// Runs after every password field change and recomputes all errors from the current field
        /// values. Because each check either adds or removes its own message, stale errors from an
        /// earlier keystroke are cleared. Length and same-as-current errors are always evaluated.
        /// The numeric, punctuation and mixed-case checks only report while nothing earlier has
        /// failed, so at most one of those three shows at a time.
        /// </summary>
        private void CheckPassword() {
            bool canLogin = true;

            if (this.newPassword.Length > 0) {
                var numericCount = 0;
                var punctuationCount = 0;
                var containsUpperCase = false;
                var containsLowerCase = false;

                // Scans characters only until every requirement is met, then stops early. For
                // example, with MinimumNumeric 1, MinimumPunctuation 0, mixed case required and
                // "abC1x": 'a' sets lower and punctuation 1, 'b' adds punctuation, 'C' sets upper,
                // and '1' makes numeric 1. The scan stops before 'x'.
                for (var i = 0; i < this.newPassword.Length && (numericCount < this.passwordRequirements.MinimumNumeric || punctuationCount < this.passwordRequirements.MinimumPunctuation || !containsUpperCase || !containsLowerCase); i++) {
                    // When a minimum is zero, every character counts, so the count can never fall
                    // below that zero minimum. The same holds for punctuation. For mixed case,
                    // setting RequireMixedCase false makes both flags true on the first character.
                    numericCount = numericCount + (this.passwordRequirements.MinimumNumeric == 0 || char.IsDigit(this.newPassword, i) ? 1 : 0);
                    punctuationCount = punctuationCount + (this.passwordRequirements.MinimumPunctuation == 0 || char.IsPunctuation(this.newPassword, i) ? 1 : 0);
                    containsUpperCase = containsUpperCase || !this.passwordRequirements.RequireMixedCase || char.IsUpper(this.newPassword, i);
                    containsLowerCase = containsLowerCase || !this.passwordRequirements.RequireMixedCase || char.IsLower(this.newPassword, i);
                }

                if (this.newPassword.Length < this.passwordRequirements.MinimumLength) {
                    this.AddError("NewPassword", this.dataErrorMessages.PasswordMinimumLength);
                    canLogin = false;
                }
                else {
                    this.RemoveError("NewPassword", this.dataErrorMessages.PasswordMinimumLength);
                }

                // The comparison is ordinal, so "Secret1" and "secret1" are treated as different
                // passwords here.
                if (this.newPassword.Equals(this.currentPassword, StringComparison.Ordinal)) {
                    this.AddError("NewPassword", this.dataErrorMessages.PasswordSameAsCurrent);
                    canLogin = false;
                }
                else {
                    this.RemoveError("NewPassword", this.dataErrorMessages.PasswordSameAsCurrent);
                }

                // With canLogin already false, the else branch runs and removes this message even
                // if the count is short. Example: a too-short "ab" shows only the length error,
                // not the numeric one.
                if (canLogin && numericCount < this.passwordRequirements.MinimumNumeric) {
                    this.AddError("NewPassword", this.dataErrorMessages.PasswordMinimumNumeric);
                    canLogin = false;
                }
                else {
                    this.RemoveError("NewPassword", this.dataErrorMessages.PasswordMinimumNumeric);
                }

                if (canLogin && punctuationCount < this.passwordRequirements.MinimumPunctuation) {
                    this.AddError("NewPassword", this.dataErrorMessages.PasswordMinimumPunctuation);
                    canLogin = false;
                }
                else {
                    this.RemoveError("NewPassword", this.dataErrorMessages.PasswordMinimumPunctuation);
                }

                if (canLogin && this.passwordRequirements.RequireMixedCase && (!containsUpperCase || !containsLowerCase)) {
                    this.AddError("NewPassword", this.dataErrorMessages.PasswordRequireMixedCase);
                    canLogin = false;
                }
                else {
                    this.RemoveError("NewPassword", this.dataErrorMessages.PasswordRequireMixedCase);
                }
            }
            else {
                // An empty new password removes errors on NewPassword with a null message and
                // blocks login.
                this.RemoveError("NewPassword", null);
                canLogin = false;
            }

            // A mismatch is only reported once something has been typed into the confirmation. An
            // empty confirmation shows no error but is still blocked by the whitespace test below.
            if (this.confirmPassword.Length > 0 && !this.confirmPassword.Equals(this.newPassword, StringComparison.Ordinal)) {
                this.AddError("ConfirmPassword", this.dataErrorMessages.PasswordDoNotMatch);
                canLogin = false;
            }
            else {
                this.RemoveError("ConfirmPassword", this.dataErrorMessages.PasswordDoNotMatch);
            }

            // Login also needs all three fields to contain non-whitespace text, independent of the
            // rule checks above. This covers the current password, which the checks above never
            // validate.
            if (string.IsNullOrWhiteSpace(this.currentPassword) || string.IsNullOrWhiteSpace(this.newPassword) || string.IsNullOrWhiteSpace(this.confirmPassword)) {
                canLogin = false;
            }

            this.canLogin = canLogin;
            // Signals the command to re-query LoginCommandCanExecute so the bound button's enabled
            // state follows canLogin.
            this.LoginCommand.OnCanExecuteChanged();
        }

        private bool LoginCommandCanExecute() {
            return this.canLogin;
        }

        /// <summary>
        /// Re-checks a few rules before sending and reports failures through ResponseMessage rather
        /// than through field errors.
        /// </summary>
        private void LoginCommandExecute() {
            if (this.LoginCommand.CanExecute()) {
                // This check ignores case, unlike CheckPassword. A new password that differs from
                // the current one only by letter case passes validation but is turned away here.
                if (this.newPassword.Equals(this.currentPassword, StringComparison.OrdinalIgnoreCase)) {
                    this.ResponseMessage = "New password cannot be the same as your current password";
                    return;
                }

                if (!this.newPassword.Equals(this.confirmPassword, StringComparison.Ordinal)) {
                    this.ResponseMessage = "Passwords do not match";
                    return;
                }

                // Clears the busy state first on any response. A null response changes nothing
                // else. Status Ok switches to the main view; any other status shows the server's
                // message.
                var loginResponseCallback = new Action<LoginResponse>((LoginResponse loginResponse) => {
                                                                          App.Current.NotBusy();

                                                                          if (loginResponse != null) {
                                                                              switch (loginResponse.Status) {
                                                                                  case LoginStatus.Ok:
                                                                                      App.Current.ChangeViewToMain();
                                                                                      break;
                                                                                  default:
                                                                                      this.ResponseMessage = loginResponse.Message;
                                                                                      break;
                                                                              }
                                                                          }
                                                                      });

                // The request is issued before the busy state is set, and the callback later calls
                // NotBusy to undo it.
                App.Data.Login(this.UserId, this.currentPassword, this.newPassword, loginResponseCallback);
                App.Current.Busy();
            }
        }

    }

    /// <summary>
    /// Drives the main view: company selection, module selection, display mode, user emulation and
    /// logout. It reads shared state from App.Data and reacts to that object's events. Actions that
    /// would discard unsaved work first check App.Data.ChangesSaved and otherwise ask for
    /// confirmation.
    /// </summary>
    public class MainViewModel : Observable {
        /// <summary>
        /// The module item currently selected from WebSuiteModuleItems. Several members read its
        /// Value without a null check, so it is expected to be set by the constructor.
        /// </summary>
        private DisplayableEnumItem<WebSuiteModule> webSuiteModuleField;
        private bool isEmulating;

        public MainViewModel() {
            this.CompanyList = new ObservableCollection<CompanyListItem>();
            this.WebSuiteModuleItems = new DisplayableEnumCollection<WebSuiteModule>();

            this.EmulateUserCommand = new DelegateCommand(this.EmulateUserCommandExecute, this.EmulateUserCommandCanExecute);
            this.LogoutCommand = new DelegateCommand(this.LogoutCommandExecute);

            // These subscriptions are released in App_ViewDisposed when the Main view is disposed.
            App.Data.PropertyChanged += Data_PropertyChanged;
            App.Data.CompanyChanged += Data_CompanyChanged;
            App.Data.UserChanged += Data_UserChanged;
            App.Data.PayGroupChanged += Data_PayGroupChanged;

            App.Current.ShutdownManager.ShuttingDown += ShutdownManager_ShuttingDown;
            App.Current.ViewDisposed += App_ViewDisposed;
            App.Current.WebSuiteModuleSelected += App_WebSuiteModuleSelected;

            // Selecting Time & Expense through the property setter also notifies
            // App.Data.ChangeWebSuiteModule, with a null previous module. It must happen before
            // InitializeCompanyList, which reads WebSuiteModule.Value.
            this.WebSuiteModule = this.WebSuiteModuleItems.SingleOrDefault(w => w.Value == DataContracts.WebSuiteModule.TimeExpense);

            this.InitializeCompanyList();
            this.UpdateWebSuiteModuleItems();

            // must go after data events are handled
            App.Data.Initialize();
        }

        /// <summary>
        /// True only while the Time &amp; Expense module is selected and the login user's current
        /// company has users to emulate.
        /// </summary>
        public bool CanEmulateUser {
            get {
                return App.Data.CurrentLoginUserCompany.HasEmulateUsers && this.WebSuiteModule.Value == DataContracts.WebSuiteModule.TimeExpense;
            }
        }

        public ObservableCollection<CompanyListItem> CompanyList { get; private set; }

        public bool CompanyListEnabled {
            get {
                return !this.IsEmulating;
            }
        }

        /// <summary>
        /// The getter derives the selection from App.Data.SessionContext.CompanyId, so the list
        /// always reflects the session's actual company rather than a stored choice.
        /// </summary>
        public CompanyListItem CompanyListItem {
            get {
                return this.CompanyList.FirstOrDefault(item => item.CompanyId == App.Data.SessionContext.CompanyId);
            }

            // A null selection is ignored. With no unsaved changes, the company changes at once
            // through CompanyName. Otherwise a confirmation is shown, and the company only changes
            // if the user confirms.
            set {
                if (value != null) {
                    if (App.Data.ChangesSaved) {
                        this.CompanyName = value.CompanyName;
                        this.OnPropertyChanged("CompanyListItem");
                        this.OnPropertyChanged("CompanyName");
                    }
                    else {

                        // The Cancel choice carries null, so nothing changes. The notices are
                        // still raised so the bound list re-reads the getter and returns to the
                        // session's current company.
                        var callback = new Action<object>((returnValue) => {
                                                              var companyListItem = returnValue as CompanyListItem;
                                                              if (companyListItem != null) {
                                                                  this.CompanyName = companyListItem.CompanyName;
                                                              }
                                                              this.OnPropertyChanged("CompanyListItem");
                                                              this.OnPropertyChanged("CompanyName");
                                                          });

                        MessageWindow.Show("Unsaved changes will be lost.", "Confirm", callback,
                                           new MessageWindowItem("Discard Changes & Change Company", value),
                                           new MessageWindowItem("Cancel", null));
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the name of the session company among the login user's companies, matching ids
        /// case-insensitively. It yields an empty string if either the list or the match is
        /// missing.
        /// </summary>
        public string CompanyName {
            get {
                return App.Data.LoginUser.UserCompanies?.FirstOrDefault(c => c.CompanyId.Equals(App.Data.SessionContext.CompanyId, StringComparison.OrdinalIgnoreCase))?.CompanyName ?? string.Empty;
            }

            // Maps a name back to a company id by a case-insensitive name match, taking the first
            // match if names repeat. It then asks App.Data to change company. An unknown name or a
            // missing company list throws.
            set {
                var id = App.Data.LoginUser.UserCompanies?.FirstOrDefault(c => c.CompanyName.Equals(value, StringComparison.OrdinalIgnoreCase))?.CompanyId;

                if (!string.IsNullOrWhiteSpace(id)) {
                    App.Data.ChangeCompany(id);
                }
                else {
                    throw new InvalidOperationException("Missing User Companies");
                }
            }
        }

        /// <summary>
        /// Together with DisplayByIdIsChecked, this works as a radio pair. Setting either to true
        /// changes App.Data.DisplayBy, and setting false is ignored. Both are refreshed through
        /// Data_PropertyChanged.
        /// </summary>
        public bool DisplayByDescriptionIsChecked {
            get {
                return App.Data.DisplayBy == DisplayBy.Description;
            }

            set {
                if (value) {
                    App.Data.DisplayBy = DisplayBy.Description;
                }
            }
        }

        public bool DisplayByIdIsChecked {
            get {
                return App.Data.DisplayBy == DisplayBy.Id;
            }

            set {
                if (value) {
                    App.Data.DisplayBy = DisplayBy.Id;
                }
            }
        }

        public DelegateCommand EmulateUserCommand { get; private set; }

        /// <summary>
        /// While emulating, the company list and module selector are disabled, so the setter also
        /// raises their enabled-state properties.
        /// </summary>
        public bool IsEmulating {
            get {
                return this.isEmulating;
            }

            set {
                this.isEmulating = value;
                this.OnPropertyChanged("IsEmulating");
                this.OnPropertyChanged("CompanyListEnabled");
                this.OnPropertyChanged("WebSuiteModuleEnabled");
            }
        }

        public DelegateCommand LogoutCommand { get; private set; }

        /// <summary>
        /// While emulating, shows both names, for example "admin  as  jsmith". Otherwise it shows
        /// the current user's name, or an empty string when no user is set.
        /// </summary>
        public string UserName {
            get {
                if (App.Data.CurrentUser != null) {
                    if (this.IsEmulating) {
                        return string.Format("{0}  as  {1}", App.Data.LoginUser.UserName, App.Data.CurrentUser.UserName);
                    }

                    return App.Data.CurrentUser.UserName;
                }

                return string.Empty;
            }
        }

        public bool UsingWindowsIdentity {
            get {
                return App.Data.UsingWindowsIdentity;
            }
        }

        public DisplayableEnumItem<WebSuiteModule> WebSuiteModule {
            get {
                return this.webSuiteModuleField;
            }

            // Only a different item triggers work. The work is: notify bindings, refresh the
            // emulate command, re-apply the company enable rules for the new module, and tell
            // App.Data about the switch from the previous module.
            set {
                // Captured before assignment so App.Data.ChangeWebSuiteModule receives the
                // previous module. This is null on the first selection from the constructor.
                var fromWebSuiteModule = this.WebSuiteModule;

                if (value != this.WebSuiteModule) {
                    this.webSuiteModuleField = value;
                    this.OnPropertyChanged("WebSuiteModule");
                    this.OnPropertyChanged("CanEmulateUser");
                    this.EmulateUserCommand.OnCanExecuteChanged();
                    this.UpdateCompanyList();
                    App.Data.ChangeWebSuiteModule(this.WebSuiteModule.Value, fromWebSuiteModule?.Value);
                }
            }
        }

        public bool WebSuiteModuleEnabled {
            get {
                return !this.IsEmulating;
            }
        }

        public DisplayableEnumCollection<WebSuiteModule> WebSuiteModuleItems { get; private set; }

        /// <summary>
        /// Reverses every subscription made in the constructor, but only when the Main view is the
        /// one disposed.
        /// </summary>
        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e) {
            if (e.View == View.Main) {
                App.Data.PropertyChanged -= Data_PropertyChanged;
                App.Data.CompanyChanged -= Data_CompanyChanged;
                App.Data.UserChanged -= Data_UserChanged;
                App.Data.PayGroupChanged -= Data_PayGroupChanged;

                App.Current.ShutdownManager.ShuttingDown -= ShutdownManager_ShuttingDown;
                App.Current.ViewDisposed -= App_ViewDisposed;
                App.Current.WebSuiteModuleSelected -= App_WebSuiteModuleSelected;
            }
        }

        /// <summary>
        /// Accepts a module request only if a matching item exists and is enabled. For example, a
        /// request for Approval is ignored while the current company disallows approval.
        /// SingleOrDefault throws if more than one item matches.
        /// </summary>
        private void App_WebSuiteModuleSelected(object sender, WebSuiteModuleSelectedEventArgs e) {
            var item = this.WebSuiteModuleItems.SingleOrDefault(w => w.Value == e.WebSuiteModule && w.IsEnabled);

            if (item != null) {
                this.WebSuiteModule = item;
            }
        }

        /// <summary>
        /// A company change can alter whether Approval is allowed and whether emulation is
        /// available, so module items and dependent properties are refreshed.
        /// </summary>
        private void Data_CompanyChanged(object sender, CompanyChangedEventArgs e) {
            this.UpdateWebSuiteModuleItems();

            this.OnPropertyChanged("CompanyName");
            this.OnPropertyChanged("CanEmulateUser");
        }

        private void Data_PayGroupChanged(object sender, PayGroupChangedEventArgs e) {
        }

        private void Data_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            switch (e.PropertyName) {
                case "DisplayBy":
                    this.OnPropertyChanged("DisplayByIdIsChecked");
                    this.OnPropertyChanged("DisplayByDescriptionIsChecked");
                    break;
            }
        }

        private void Data_UserChanged(object sender, UserChangedEventArgs e) {
            this.OnPropertyChanged("UserName");
        }

        private bool EmulateUserCommandCanExecute() {
            return this.CanEmulateUser;
        }

        /// <summary>
        /// Confirmation and emulation share one callback. It runs directly with true when nothing
        /// is unsaved; otherwise it runs with the chosen dialog item's value, true or false.
        /// </summary>
        private void EmulateUserCommandExecute() {
            if (this.EmulateUserCommand.CanExecute()) {
                var callback = new Action<object>((returnValue) => {
                                                      var b = returnValue as bool?;
                                                      // Only an explicit true proceeds; false or a
                                                      // non-boolean value ends the flow.
                                                      if (b.GetValueOrDefault() == true && b.HasValue) {
                                                          var emulateUserCallback =
                                                              new Action<EmulateUser>(
                                                                  (EmulateUser emulateUser) => {
                                                                                            if (emulateUser != null) {
                                                                                                App.Data.ChangeUser(
                                                                                                    emulateUser.UserId);
                                                                                                // Emulation is on only when the chosen user differs
                                                                                                // from the login user, so picking the login user
                                                                                                // again ends emulation.
                                                                                                this
                                                                                                    .IsEmulating =
                                                                                                    !App.Data
                                                                                                        .LoginUser
                                                                                                        .UserId
                                                                                                        .Equals
                                                                                                        (
                                                                                                            emulateUser
                                                                                                                .UserId);

                                                                                                this
                                                                                                    .OnPropertyChanged
                                                                                                    ("UserName");
                                                                                            }
                                                                                        });

                                                          // Lookup.EmulateUser supplies the chosen user to the
                                                          // callback. A null result leaves the current user
                                                          // unchanged.
                                                          Lookup.EmulateUser(emulateUserCallback);
                                                      }
                                                  });

                if (App.Data.ChangesSaved) {
                    callback(true);
                }
                else {
                    MessageWindow.Show("Unsaved changes will be lost.", "Confirm", Images.Warning, callback,
                        new MessageWindowItem("Discard Changes & Change User", true),
                        new MessageWindowItem("Cancel", false));
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from the login user's companies. In the Approval module, only
        /// companies that allow approval are enabled; in every other module, all companies are
        /// enabled. It assumes LoginUser.UserCompanies is not null.
        /// </summary>
        private void InitializeCompanyList() {
            this.CompanyList.Clear();

            foreach (var userCompany in App.Data.LoginUser.UserCompanies) {
                var companyListItem = new CompanyListItem(userCompany.CompanyId, userCompany.CompanyName,
                    userCompany.ApprovalAllowed);

                if (this.WebSuiteModule.Value == DataContracts.WebSuiteModule.Approval) {
                    companyListItem.IsEnabled = companyListItem.ApprovalAllowed;
                }
                else {
                    companyListItem.IsEnabled = true;
                }

                this.CompanyList.Add(companyListItem);
            }

            this.OnPropertyChanged("CompanyList");
            this.OnPropertyChanged("CompanyListItem");
        }

        /// <summary>
        /// Uses the same confirm-then-act pattern as emulation. On confirmation it starts the
        /// service logout and close calls without waiting for them, clears client data and returns
        /// to the login view.
        /// </summary>
        private void LogoutCommandExecute() {
            if (this.LogoutCommand.CanExecute()) {
                var callback = new Action<object>((returnValue) => {
                                                      var b = returnValue as bool?;
                                                      if (b.GetValueOrDefault() == true && b.HasValue) {
                                                          var client = new ProjectCostServiceClient();
                                                          client.LogoutAsync();
                                                          client.CloseAsync();
                                                          client = null;
                                                          App.Current.ClearData();
                                                          App.Current.ChangeViewToLogin();
                                                      }
                                                  });

                if (App.Data.ChangesSaved) {
                    callback(true);
                }
                else {
                    MessageWindow.Show("Unsaved changes will be lost.", "Confirm", Images.Warning, callback,
                        new MessageWindowItem("Discard Changes & Log Out", true),
                        new MessageWindowItem("Cancel", false));
                }
            }
        }

        /// <summary>
        /// Only applies while the main control is displayed. Shutdown is cancelled when changes are
        /// unsaved, or otherwise when the session did not come from a Windows identity. It proceeds
        /// only when changes are saved and a Windows identity is in use.
        /// </summary>
        private void ShutdownManager_ShuttingDown(object sender, ShutdownEventArgs e) {
            if (App.Current.Content is MainControl) {
                if (!App.Data.ChangesSaved) {
                    e.CancelShutdown("Changes have not been saved.");
                }
                else if (!App.Data.UsingWindowsIdentity) {
                    e.CancelShutdown("You are still logged in.");
                }
            }
        }

        /// <summary>
        /// Applies the same enable rule as InitializeCompanyList to the existing items without
        /// rebuilding the list, then re-raises the list and selection.
        /// </summary>
        private void UpdateCompanyList() {
            foreach (var companyListItem in this.CompanyList) {
                if (this.WebSuiteModule.Value == DataContracts.WebSuiteModule.Approval) {
                    companyListItem.IsEnabled = companyListItem.ApprovalAllowed;
                }
                else {
                    companyListItem.IsEnabled = true;
                }
            }

            this.OnPropertyChanged("CompanyList");
            this.OnPropertyChanged("CompanyListItem");
        }

        /// <summary>
        /// Approval is enabled only if the current login user's company allows it; all other
        /// modules stay enabled. Raising WebSuiteModule lets the selector re-read its selection.
        /// </summary>
        private void UpdateWebSuiteModuleItems() {
            foreach (var item in this.WebSuiteModuleItems) {
                if (item.Value == DataContracts.WebSuiteModule.Approval) {
                    item.IsEnabled = App.Data.CurrentLoginUserCompany.ApprovalAllowed;
                }
                else {
                    item.IsEnabled = true;
                }
            }

            this.OnPropertyChanged("WebSuiteModuleItems");
            this.OnPropertyChanged("WebSuiteModule");
        }

    }

}

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense {
    using System;
    using System.Windows.Controls;

    /// <summary>
    /// Carries the new value of the Time &amp; Expense module's statements flag to subscribers.
    /// </summary>
    public class HasStatementsChangedEventArgs : EventArgs {
        public HasStatementsChangedEventArgs(bool hasStatements) {
            this.HasStatements = hasStatements;
        }

        public bool HasStatements { get; private set; }

    }

    public class HasUnsubmittedChangedEventArgs : EventArgs {
        public HasUnsubmittedChangedEventArgs(bool hasUnsubmitted) {
            this.HasUnsubmitted = hasUnsubmitted;
        }

        public bool HasUnsubmitted { get; private set; }

    }

    /// <summary>
    /// View model for the Time &amp; Expense area. It caches the module's rejection, statement and
    /// unsubmitted flags as they are reported through events. Its Disable flags are computed from
    /// App.Data on each read, and company or user changes raise notices so bindings re-read them.
    /// </summary>
    public class MainViewModel : Observable {
        private bool hasRejections;

        private bool hasStatements;
        private bool hasUnsubmitted;

        private Tab selectedTab;

        public MainViewModel() {
            App.Data.CompanyChanged += Data_CompanyChanged;
            App.Data.UserChanged += Data_UserChanged;

            App.Current.TimeExpenseWebSuiteModule.HasRejectionsChanged += App_TimeExpense_HasRejectionsChanged;
            App.Current.TimeExpenseWebSuiteModule.HasStatementsChanged += App_TimeExpense_HasStatementsChanged;
            App.Current.TimeExpenseWebSuiteModule.HasUnsubmittedChanged += App_TimeExpense_HasUnsubmittedChanged;
        }

        /// <summary>
        /// True when expenses are switched off system-wide or the current user may not enter
        /// expenses.
        /// </summary>
        public bool DisableExpense {
            get {
                return App.Data.SystemSettings.DisableExpense || !App.Data.CurrentUser.ExpenseAllowed;
            }
        }

        public bool DisableSubmit {
            get {
                return !App.Data.CurrentCompany.SubmissionsEnabled;
            }
        }

        public bool DisableRejections {
            get {
                return !App.Data.CurrentCompany.ProjectSecurityEnabled;
            }
        }

        /// <summary>
        /// Statements follow the expense setting, so they are disabled whenever expenses are.
        /// </summary>
        public bool DisableStatements {
            get {
                return this.DisableExpense;
            }
        }

        public bool DisableTime {
            get {
                return App.Data.SystemSettings.DisableTime;
            }
        }

        public bool HasRejections {
            get {
                return this.hasRejections;
            }
        }

        public bool HasStatements {
            get {
                return this.hasStatements;
            }
        }

        public bool HasUnsubmitted {
            get {
                return this.hasUnsubmitted;
            }
        }

        /// <summary>
        /// Broadcasts the new tab through the module so other subscribers see the same selection.
        /// </summary>
        public Tab SelectedTab {
            get {
                return this.selectedTab;
            }

            set {
                this.selectedTab = value;
                App.Current.TimeExpenseWebSuiteModule.OnSelectedTabChanged(this, value); // needs to signal everyone

                this.DisplayData();
            }
        }

        /// <summary>
        /// Must be called by the owner when the view goes away; unlike the other view models,
        /// nothing here detaches these handlers automatically.
        /// </summary>
        public void ViewDisposed() {
            App.Data.CompanyChanged -= Data_CompanyChanged;
            App.Data.UserChanged -= Data_UserChanged;

            App.Current.TimeExpenseWebSuiteModule.HasRejectionsChanged -= App_TimeExpense_HasRejectionsChanged;
            App.Current.TimeExpenseWebSuiteModule.HasStatementsChanged -= App_TimeExpense_HasStatementsChanged;
            App.Current.TimeExpenseWebSuiteModule.HasUnsubmittedChanged -= App_TimeExpense_HasUnsubmittedChanged;
        }

        private void App_TimeExpense_HasRejectionsChanged(object sender, HasRejectionsChangedEventArgs e) {
            this.hasRejections = e.HasRejections;
            this.OnPropertyChanged("HasRejections");
        }

        private void App_TimeExpense_HasStatementsChanged(object sender, HasStatementsChangedEventArgs e) {
            this.hasStatements = e.HasStatements;
            this.OnPropertyChanged("HasStatements");
        }

        private void App_TimeExpense_HasUnsubmittedChanged(object sender, HasUnsubmittedChangedEventArgs e) {
            this.hasUnsubmitted = e.HasUnsubmitted;
            this.OnPropertyChanged("HasUnsubmitted");
        }

        /// <summary>
        /// The Has flags are re-raised without changing their cached values; only the module's
        /// events update those values.
        /// </summary>
        private void Data_CompanyChanged(object sender, CompanyChangedEventArgs e) {
            this.OnPropertyChanged("DisableExpense");
            this.OnPropertyChanged("DisableRejections");
            this.OnPropertyChanged("DisableSubmit");
            this.OnPropertyChanged("DisableTime");
            this.OnPropertyChanged("HasRejections");
            this.OnPropertyChanged("HasUnsubmitted");
        }

        private void Data_UserChanged(object sender, UserChangedEventArgs e) {
            this.OnPropertyChanged("DisableExpense");
            this.OnPropertyChanged("DisableRejections");
            this.OnPropertyChanged("DisableSubmit");
            this.OnPropertyChanged("DisableTime");
            this.OnPropertyChanged("HasRejections");
            this.OnPropertyChanged("HasUnsubmitted");
        }

        private void DisplayData() {
        }
    }

    /// <summary>
    /// Carries the tab selected in the Time &amp; Expense area to subscribers.
    /// </summary>
    public class SelectedTabChangedEventArgs : EventArgs {
        public SelectedTabChangedEventArgs(Tab selectedTab) {
            this.SelectedTab = selectedTab;
        }

        public Tab SelectedTab { get; private set; }

    }

    public partial class StatementImportChildWindow : ChildWindow {
        /// <summary>
        /// Set only through the static Show; a window built directly leaves it null, and closing it
        /// then invokes nothing.
        /// </summary>
        private Action<bool> callbackField;

        /// <summary>
        /// The view model closes the window by calling back with a result, which is assigned to
        /// DialogResult.
        /// </summary>
        public StatementImportChildWindow() {
            this.InitializeComponent();

            var callback = new Action<bool>((dialogResult) => {
                                                this.DialogResult = dialogResult;
                                            });

            this.statementImportViewModel = new StatementImportViewModel(callback);
            this.DataContext = this.statementImportViewModel;
        }

        private StatementImportViewModel statementImportViewModel;

        /// <summary>
        /// Stores the caller's callback before showing the window, so it is in place by the time
        /// the window closes.
        /// </summary>
        public static void Show(Action<bool> callback) {
            var statementImportChildWindow = new StatementImportChildWindow();
            statementImportChildWindow.callbackField = callback;
            statementImportChildWindow.Show();
        }

        /// <summary>
        /// Reports the result after closing. A DialogResult of false or null, such as when the
        /// window is closed without choosing, is passed on as false.
        /// </summary>
        protected override void OnClosed(EventArgs e) {
            base.OnClosed(e);

            this.callbackField?.Invoke(this.DialogResult == true);
        }

    }

}
