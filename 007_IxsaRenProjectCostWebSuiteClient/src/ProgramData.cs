using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;
using IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Shared;
using IxsaRen.ProjectCost.WebSuite.Client.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// This holds session-wide client state: companies, the current user, and cached lookups.
    /// Current-item properties are derived from SessionContext ids on every access rather than
    /// stored.
    /// </summary>
    public class ProgramData : Observable
    {
        public ProgramData()
        {
            DisplayBy = DisplayBy.Id;

            Companies = new Collection<Company>();
            SessionContext = new SessionContext();
        }

        //======================================================================
        // Events

        public event EventHandler<CompanyChangedEventArgs> CompanyChanged;
        public event EventHandler<QueryUnsavedChangesEventArgs> QueryUnsavedChanges;
        public event EventHandler<DisplayByChangedEventArgs> DisplayByChanged;
        public event EventHandler<EventArgs> Initialized;
        public event EventHandler<PayGroupChangedEventArgs> PayGroupChanged;
        public event EventHandler<UserChangedEventArgs> UserChanged;
        public event EventHandler<WebSuiteModuleChangedEventArgs> WebSuiteModuleChanged;

        //======================================================================
        // Fields

        SessionContext context;
        DisplayBy displayBy;
        bool initialized;
        private byte[] publicKey;

        //======================================================================
        // Properties

        /// <summary>
        /// Gets whether any page has unsaved changes. When this property returns
        /// True, the application should not permit a company or user change, and 
        /// the session should not be logged out.
        /// </summary>
        public bool ChangesSaved
        {
            // Each call asks every subscriber through the event. With no subscribers, the args
            // keep their default value.
            get
            {
                var args = new QueryUnsavedChangesEventArgs();
                OnQueryUnsavedChanges(this, args);
                return !args.UnsavedChanges;
            }
        }

        /// <summary>
        /// Gets a collection of all companies that the current user has
        /// viewed or worked with.
        /// </summary>
        public Collection<Company> Companies { get; private set; }

        /// <summary>
        /// Gets the current company whose Id matches the session context Id.
        /// </summary>
        public Company CurrentCompany
        {
            get
            {
                var companies = from c in Companies where c.CompanyId.Equals(SessionContext.CompanyId, StringComparison.OrdinalIgnoreCase) select c;
                return companies.FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets the login user company information for the current session context.
        /// </summary>
        public LoginUserCompany CurrentLoginUserCompany
        {
            // Unlike the other id lookups, this comparison is case-sensitive.
            get { return LoginUser.UserCompanies.FirstOrDefault(uc => uc.CompanyId.Equals(SessionContext.CompanyId)); }
        }

        /// <summary>
        /// Gets the pay group of the current user.
        /// </summary>
        public PayGroup CurrentPayGroup
        {
            get
            {
                if (CurrentUser != null)
                {
                    // SingleOrDefault throws if the company holds two pay groups with ids that
                    // differ only by case.
                    return PayGroups.SingleOrDefault(payGroup => payGroup.PayGroupId.Equals(CurrentUser.PayGroupId, StringComparison.OrdinalIgnoreCase));
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the user whose Id matches the session context Id and belongs to
        /// the current comapny.
        /// </summary>
        public User CurrentUser
        {
            get
            {
                var currentCompany = CurrentCompany;
                if (currentCompany == null)
                {
                    return null;
                }
                return currentCompany.Users.FirstOrDefault(u => u.UserId.Equals(SessionContext.UserId, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// Gets the current Web Suite module.
        /// </summary>
        public WebSuiteModule CurrentWebSuiteModule { get; private set; }

        /// <summary>
        /// Gets and sets whether project records should be displayed by their description or id.
        /// </summary>
        public DisplayBy DisplayBy
        {
            get { return displayBy; }
            set
            {
                // The change event and the property notification fire only on an actual change.
                // Setting the same value again does nothing.
                if (value != DisplayBy)
                {
                    displayBy = value;
                    OnDisplayByChanged(displayBy);
                    OnPropertyChanged("DisplayBy");
                }
            }
        }

        /// <summary>
        /// Gets the ExchangeRates collection of the current company.
        /// </summary>
        public Collection<ExchangeRate> ExchangeRates
        {
            // This throws when no current company is resolved, for example before login.
            get { return CurrentCompany.ExchangeRates; }
        }

        /// <summary>
        /// Gets whether we have a current login session.
        /// </summary>
        public bool LoggedIn { get; private set; }

        /// <summary>
        /// If the user has authenticated, this property will return a user object from Login.
        /// </summary>
        public LoginUser LoginUser { get; private set; }

        /// <summary>
        /// Gets the PayGroups collection of the current comapny.
        /// </summary>
        public Collection<PayGroup> PayGroups { get { return CurrentCompany.PayGroups; } }

        /// <summary>
        /// Gets the public key.
        /// </summary>
        public byte[] PublicKey
        {
            get { return publicKey; }
        }

        /// <summary>
        /// Gets and sets the current Web Suite session context.
        /// </summary>
        public SessionContext SessionContext
        {
            get { return context; }
            set { context = value; }
        }

        /// <summary>
        /// Gets system settings for the current database.
        /// </summary>
        public SystemSettings SystemSettings { get; private set; }

        /// <summary>
        /// Gets whether we are using Windows Identity for authentication.
        /// </summary>
        public bool UsingWindowsIdentity { get; private set; }

        //======================================================================
        // Methods

        /// <summary>
        /// Changes the current company using the specified company Id.
        /// </summary>
        /// <param name="companyId">
        /// An System.String containing the Id of the new current company.
        /// </param>
        public void ChangeCompany(string companyId)
        {
            // The indicators are cleared before the context switch. LoadData then sets them again
            // from the new user once GetUser completes.
            App.Current.TimeExpenseWebSuiteModule.OnHasRejectionsChanged(this, false);
            App.Current.TimeExpenseWebSuiteModule.OnHasStatementsChanged(this, false);
            App.Current.TimeExpenseWebSuiteModule.OnHasUnsubmittedChanged(this, false);

            // The company id changes before LoadData, so CurrentCompany returns null for a company
            // not yet loaded, and LoadData fetches it.
            SessionContext.CompanyId = companyId;
            LoadData("ChangeCompany");
            // This runs at the same time as the load rather than after it.
            SaveLastUsedCompany();
        }

        /// <summary>
        /// Changes the current user using the sepcified user Id.
        /// </summary>
        /// <param name="userId">
        /// An System.String containing the Id of the new current user.
        /// </param>
        public void ChangeUser(string userId)
        {
            App.Current.TimeExpenseWebSuiteModule.OnHasRejectionsChanged(this, false);
            App.Current.TimeExpenseWebSuiteModule.OnHasStatementsChanged(this, false);
            App.Current.TimeExpenseWebSuiteModule.OnHasUnsubmittedChanged(this, false);

            // The user is looked up only within the current company. An id not yet loaded makes
            // CurrentUser null, so LoadData fetches that user.
            SessionContext.UserId = userId;
            LoadData("ChangeUser");
        }

        /// <summary>
        /// Changes the current Web Suite module to the new master module Id.
        /// </summary>
        /// <param name="newWebSuiteModule">
        /// The new Web Suite module.
        /// </param>
        /// <param name="oldWebSuiteModule">
        /// The old Web Suite module.
        /// </param>
        public void ChangeWebSuiteModule(WebSuiteModule newWebSuiteModule, WebSuiteModule? oldWebSuiteModule)
        {
            CurrentWebSuiteModule = newWebSuiteModule;
            OnWebSuiteModuleChanged(this, new WebSuiteModuleChangedEventArgs(newWebSuiteModule, oldWebSuiteModule));
        }

        public void GetEmulateUsers(Action<IEnumerable<EmulateUser>> getEmulateUsersCallback)
        {
            // The cache is used only when the list exists and is flagged retrieved. The list
            // itself must already exist, because the completion handler adds to it without
            // creating it.
            if (CurrentLoginUserCompany.EmulateUsers != null && CurrentLoginUserCompany.EmulateUsersRetrieved)
            {
                if (getEmulateUsersCallback != null)
                {
                    getEmulateUsersCallback(CurrentLoginUserCompany.EmulateUsers);
                }
                return;
            }

            // Send request
            var request = new DataContracts.Request
            {
                Context = GetEncryptedSessionContext()
            };

            // Create/Set async task objects
            var userState = new AsyncUserState();
            var client = new ProjectCostServiceClient();
            client.TimeExpense_GetEmulateUsersCompleted += (s, e) =>
            {
                client.CloseAsync(e.UserState);
                client = null;

                App.Current.NotBusy();

                // Results are dropped after logout, or when the session context changed after the
                // request was sent. This stops stale data from landing on a different company or
                // user.
                if (!(App.LoggedIn && userState.IsCurrentContext() &&
                    ProjectCostServiceClient.CheckErrors(e)))
                {
                    return;
                }

                if (e.Result.Success)
                {
                    // This re-checks the flag, so when two overlapping requests both complete,
                    // only the first one fills the list and duplicates are avoided.
                    if (!CurrentLoginUserCompany.EmulateUsersRetrieved)
                    {
                        CurrentLoginUserCompany.EmulateUsersRetrieved = true;

                        foreach (var eUser in e.Result.EmulateUsers)
                        {
                            CurrentLoginUserCompany.EmulateUsers.Add(eUser as EmulateUser);
                        }
                    }

                    // Call callback
                    if (getEmulateUsersCallback != null)
                    {
                        getEmulateUsersCallback(CurrentLoginUserCompany.EmulateUsers);
                    }
                }
                else
                {
                    MessageWindow.ShowResponseErrorMessage(e);
                }
            };
            client.TimeExpense_GetEmulateUsersAsync(request, userState);
            App.Current.Busy();
        }

        /// <summary>
        /// Gets the Session Context using credential service encryption.
        /// </summary>
        /// <returns>An System.Byte[] containing the encrypted session context.</returns>
        public byte[] GetEncryptedSessionContext()
        {
            return Encryption.Encrypt(SessionContext, publicKey);
        }

        /// <summary>
        /// Gets the exchange rate for the specified currency Id, Rate Type Id and transaction date.
        /// </summary>
        /// <param name="currencyId">
        /// An System.String containing the currency Id.
        /// </param>
        /// <param name="rateTypeId">
        /// An System.String containing the rate type Id.
        /// </param>
        /// <param name="transactionDate">
        /// An System.DateTime containing the transaction date.
        /// </param>
        /// <param name="getExchangeRateCallback">
        /// A method delegate which does not return a value and has a single parameter of type System.Action of type
        /// ExchangeRate.
        /// </param>
        public void GetExchangeRate(string currencyId, string rateTypeId, DateTime transactionDate,
            Action<ExchangeRate> getExchangeRateCallback)
        {
            if (string.IsNullOrWhiteSpace(currencyId))
            {
                MessageWindow.Show("Cannot retrieve exchange rate: Missing Currency ID", "Error", Images.Alert);
                return;
            }
            if (string.IsNullOrWhiteSpace(rateTypeId))
            {
                MessageWindow.Show("Cannot retrieve exchange rate: Missing Rate Type ID", "Error", Images.Alert);
                return;
            }

            // Cached rates must match the date exactly, including the time part. A different time
            // on the same day causes a new server request.
            var exchangeRates = from exchangeRate in CurrentCompany.ExchangeRates
                               where exchangeRate.CurrencyId.Equals(currencyId, StringComparison.OrdinalIgnoreCase) &&
                                     exchangeRate.RateTypeId.Equals(rateTypeId, StringComparison.OrdinalIgnoreCase) &&
                                     exchangeRate.TransactionDate.Equals(transactionDate)
                               select exchangeRate;
            var exchangeRate2 = exchangeRates.FirstOrDefault();

            if (exchangeRate2 != null)
            {
                if (getExchangeRateCallback != null)
                {
                    getExchangeRateCallback(exchangeRate2);
                }
                return;
            }
            
            // Send request
            var request = new DataContracts.GetExchangeRateRequest
            {
                Context = GetEncryptedSessionContext(),
                CurrencyId = currencyId,
                RateTypeId = rateTypeId,
                TransactionDate = transactionDate
            };

            // Create/Set async task objects
            var userState = new AsyncUserState();
            var client = new ProjectCostServiceClient();
            client.GetExchangeRateCompleted += (s, e) =>
            {
                App.Current.NotBusy();

                client.CloseAsync(e.UserState);
                client = null;

                if (!(App.LoggedIn && userState.IsCurrentContext() &&
                    ProjectCostServiceClient.CheckErrors(e)))
                {
                    return;
                }

                if (e.Result.Success)
                {
                    var exchangeRate = new ExchangeRate(e.Result.ExchangeRate);
                    // This adds to the cache without a duplicate check, so overlapping requests
                    // for the same rate can store it twice. FirstOrDefault then returns the first
                    // copy.
                    CurrentCompany.ExchangeRates.Add(exchangeRate);

                    // Call callback
                    if (getExchangeRateCallback != null)
                    {
                        getExchangeRateCallback(exchangeRate);
                    }

                }
                else
                {
                    MessageWindow.ShowResponseErrorMessage(e);
                }
            };
            client.GetExchangeRateAsync(request, userState);
            App.Current.Busy();
        }

        /// <summary>
        /// Gets the pay code rates for the specified transaction type, task, pay code
        /// and transaction date and calls the getPayCodeRatesCallback method delegate
        /// passing the rates if the call is successful.
        /// </summary>
        /// <param name="transactionType">
        /// A TransactionType enumeration value indicating the transaction type.
        /// </param>
        /// <param name="task">
        /// A Task object containing task information.
        /// </param>
        /// <param name="payCode">
        /// A PayCode object containing pay code information.
        /// </param>
        /// <param name="transactionDate">
        /// A System.DateTime containing the transaction date.
        /// </param>
        /// <param name="getPayCodeRatesCallback">
        /// A method delegate which does not return a value and has a single parameter of type System.Action of type
        /// PayCodeRates.
        /// </param>
        public void GetPayCodeRates(TransactionType transactionType, Task task, TimeExpense.PayCode payCode,
            DateTime transactionDate, Action<PayCodeRates> getPayCodeRatesCallback)
        {
            if (task == null)
            {
                MessageWindow.Show("Cannot retrieve rates, Task is missing", "Error", Images.Alert);
                return;
            }
            if (payCode == null)
            {
                MessageWindow.Show("Cannot retrieve rates, Pay Code is missing", "Error", Images.Alert);
                return;
            }

            // Method to return rates
            var returnRates = new Action<PayCodeRates>(payCodeRates =>
                {
                    if (getPayCodeRatesCallback != null)
                    {
                        if (payCodeRates != null && payCodeRates.RateFound)
                        {
                            getPayCodeRatesCallback(payCodeRates);
                        }
                        else
                        {
                            getPayCodeRatesCallback(null);
                        }
                    }
                });

            // Method to find rates
            var findRates = new Func<PayCodeRates>(() =>
                {
                    // Determine if we already have pay code rates
                    var payCodeRates = from r in CurrentUser.PayCodeRates
                                       where r.TransactionType == transactionType &&
                                             r.TaskNumber == task.TaskNumber &&
                                             r.PayCodeId.Equals(payCode.PayCodeId, StringComparison.OrdinalIgnoreCase) &&
                                             r.IsValidForDate(transactionDate)
                                       select r;
                    return payCodeRates.FirstOrDefault();
                });

            // Call method to find rates
            var rates = findRates();
            if (rates != null)
            {
                returnRates(rates);
            }
            else
            {
                // Send request
                var request = new DataContracts.GetPayCodeRatesRequest
                {
                    Context = App.Data.GetEncryptedSessionContext(),
                    PayCodeId = payCode.PayCodeId,
                    TaskNumber = task.TaskNumber,
                    TransactionDate = transactionDate,
                    TransactionType = transactionType
                };

                // Create/Set async task objects
                var userState = new AsyncUserState();
                var client = new ProjectCostServiceClient();
                client.GetPayCodeRatesCompleted += (s, e) =>
                {
                    client.CloseAsync(e.UserState);
                    client = null;

                    App.Current.NotBusy();

                    if (!(App.LoggedIn && userState.IsCurrentContext() &&
                        ProjectCostServiceClient.CheckErrors(e)))
                    {
                        return;
                    }

                    if (e.Result.Success)
                    {
                        // Save pay code rates for current user
                        foreach (var newRates in e.Result.PayCodeRates)
                        {
                            // Contains uses the rate type's equality, which by default is
                            // reference equality. Freshly deserialized objects are then never
                            // found, and every response would be appended.
                            if (!CurrentUser.PayCodeRates.Contains(newRates as PayCodeRates))
                            {
                                CurrentUser.PayCodeRates.Add(newRates as PayCodeRates);
                            }
                        }

                        // Call method to return rates
                        returnRates(findRates());
                    }
                    else
                    {
                        MessageWindow.ShowResponseErrorMessage(e);
                    }
                };
                client.GetPayCodeRatesAsync(request, userState);
                App.Current.Busy();
            }
        }

        /// <summary>
        /// Gets a specific project by calling the getProjectCallback
        /// method delegate if the call is successful.  If the project
        /// already exists in the current user then it is returned
        /// directly to the getProjectCallback method delegate.
        /// </summary>
        /// <param name="projectId">
        /// The Id of the project to get.
        /// </param>
        /// <param name="getProjectCallback">
        /// A method delegate which does not return a value and has a single parameter of type System.Action of type
        /// Project.
        /// </param>
        public void GetProject(string projectId, Action<Project> getProjectCallback)
        {
            // See if project is on the user
            if (CurrentUser != null && CurrentUser.ProjectsRetrieved)
            {
                if (getProjectCallback != null)
                {
                    // A project id that is not in the user's list yields null and causes no server
                    // call. The id is trimmed, and a null id throws here.
                    getProjectCallback(CurrentUser.Projects.FirstOrDefault(p => p.ProjectId.Equals(projectId.Trim(), StringComparison.OrdinalIgnoreCase)));
                }
            }
            else
            {
                Action<IEnumerable<Project>> getProjects = projects =>
                {
                    // Call callback
                    if (getProjectCallback != null)
                    {
                        getProjectCallback(projects.FirstOrDefault(p => p.ProjectId.Equals(projectId.Trim(), StringComparison.OrdinalIgnoreCase)));
                    }
                };

                // Retrieve from server
                GetProjects(getProjects);
            }
        }

        /// <summary>
        /// Gets a specific project and task by calling the getProjectAndTaskCallback
        /// method delegate if the call is successful.  If the project
        /// already exists in the current user then it is returned
        /// directly to the getProjectAndTaskCallback method delegate.
        /// </summary>
        /// <param name="projectId">
        /// The Id of the project to get.
        /// </param>
        /// <param name="taskId">
        /// The Id of the task to get.
        /// </param>
        /// <param name="getProjectAndTaskCallback">
        /// A method delegate which does not return a value and has two parameters of type System.Action of types
        /// Project and Task.
        /// </param>
        public void GetProjectAndTask(string projectId, string taskId, Action<Project, Task> getProjectAndTaskCallback)
        {
            Action<Project> getProject = project =>
            {
                if (project != null)
                {
                    Action<Task> getTask = task =>
                    {
                        if (getProjectAndTaskCallback != null)
                        {
                            getProjectAndTaskCallback(project, task);
                        }
                    };

                    // Get task
                    GetTask(project, taskId, getTask);
                }
                else
                {
                    if (getProjectAndTaskCallback != null)
                    {
                        getProjectAndTaskCallback(project, null);
                    }
                }
            };

            // Get project
            GetProject(projectId, getProject);
        }

        /// <summary>
        /// Gets all projects user has access to by calling
        /// the getProjectsCallback method delegate if the call is successful.
        /// </summary>
        /// <param name="getProjectsCallback">
        /// A method delegate which does not return a value and has a single parameter of type System.Action of type
        /// Project.
        /// </param>
        public void GetProjects(Action<IEnumerable<Project>> getProjectsCallback)
        {
            // See if we have already retrieved projects for the current user
            if (CurrentUser != null && CurrentUser.ProjectsRetrieved)
            {
                if (getProjectsCallback != null)
                {
                    getProjectsCallback(CurrentUser.Projects);
                }
            }
            else
            {
                // Create/Set async task objects
                var userState = new AsyncUserState();
                var request = new DataContracts.Request {Context = App.Data.GetEncryptedSessionContext()};
                var client = new ProjectCostServiceClient();
                client.GetProjectsCompleted += (s, e) =>
                {
                    client.CloseAsync(e.UserState);
                    client = null;

                    App.Current.NotBusy();

                    if (!(App.LoggedIn && userState.IsCurrentContext() &&
                        ProjectCostServiceClient.CheckErrors(e)))
                    {
                        return;
                    }

                    if (e.Result.Success)
                    {
                        // Projects are merged once per user. Later callers reuse
                        // CurrentUser.Projects through the ProjectsRetrieved flag.
                        if (!CurrentUser.ProjectsRetrieved)
                        {
                            foreach (var project in e.Result.Projects)
                            {
                                if (!CurrentUser.Projects.Contains((Project)project))
                                {
                                    CurrentUser.Projects.Add((Project)project);
                                }
                            }
                            CurrentUser.ProjectsRetrieved = true;
                        }

                        // Call callback
                        if (getProjectsCallback != null)
                        {
                            getProjectsCallback(CurrentUser.Projects);
                        }
                    }
                    else
                    {
                        MessageWindow.ShowResponseErrorMessage(e);
                    }
                };
                client.GetProjectsAsync(request, userState);
                App.Current.Busy();
            }
        }

        /// <summary>
        /// Gets the reason codes and calls the getReasonCodesCallback
        /// method delegate if the call is successful.
        /// </summary>
        /// <param name="getReasonCodesCallback">
        /// A method delegate which does not return a value and has a single parameter of type System.Action of type
        /// ReasonCodes.
        /// </param>
        public void GetReasonCodes(Action<IEnumerable<ReasonCode>> getReasonCodesCallback)
        {
            // See if we already have reason codes
            if (CurrentCompany.ReasonCodes != null && CurrentCompany.ReasonCodesRetrieved)
            {
                if (getReasonCodesCallback != null)
                {
                    getReasonCodesCallback(CurrentCompany.ReasonCodes);
                }
                return;
            }

            // Create/Set async task objects
            var userState = new AsyncUserState();
            var request = new DataContracts.Request {Context = App.Data.GetEncryptedSessionContext()};
            var client = new ProjectCostServiceClient();
            client.GetReasonCodesCompleted += (s, e) =>
            {
                client.CloseAsync(e.UserState);
                client = null;

                App.Current.NotBusy();

                if (!(App.LoggedIn && userState.IsCurrentContext() &&
                    ProjectCostServiceClient.CheckErrors(e)))
                {
                    return;
                }

                if (e.Result.Success)
                {
                    if (!CurrentCompany.ReasonCodesRetrieved)
                    {
                        CurrentCompany.ReasonCodes.AddRange(e.Result.ReasonCodes);
                        CurrentCompany.ReasonCodesRetrieved = true;
                    }

                    // Call callback
                    if (getReasonCodesCallback != null)
                    {
                        getReasonCodesCallback(CurrentCompany.ReasonCodes);
                    }
                }
                else
                {
                    MessageWindow.ShowResponseErrorMessage(e);
                }
            };
            client.GetReasonCodesAsync(request, userState);
            App.Current.Busy();
        }

        /// <summary>
        /// Gets a session key for client and server environment and calls
        /// the getSessionKeyCallback method delegate after the call is finished passing a string
        /// that contains any error information if applicable.
        /// </summary>
        /// <param name="getSessionKeyCallback">
        /// A method delegate which does not return a value and has a single parameter of type System.Action of type
        /// System.String.
        /// </param>
        public void GetSessionKey(Action<string> getSessionKeyCallback)
        {
            var client = new ProjectCostServiceClient();
            client.GetSessionKeyCompleted += (s, e) =>
            {
                client.CloseAsync(e.UserState);
                client = null;

                // Unlike the other calls, every failure path here still invokes the callback with
                // an error text. A null text means success. The callback is invoked without a null
                // check, so it must not be null.
                if (ProjectCostServiceClient.CheckErrors(e))
                {
                    if (e.Result.Success)
                    {
                        // Check expected client version with actual...
                        var expectedClientVersion = Version.Parse("18.1.2");

                        Version actual;
                        // An unparsable version string is reported back to the caller rather than
                        // treated as a mismatch.
                        if (Version.TryParse(e.Result.ExpectedClientVersion, out actual))
                        {
                            if (expectedClientVersion.Equals(actual))
                            {
                                // All is well
                                if (e.Result.SessionKey is byte[])
                                {
                                    // This key is stored and later used to encrypt every request
                                    // context and the login request. A request built before this
                                    // callback runs encrypts with a null key.
                                    publicKey = e.Result.SessionKey as byte[];
                                    getSessionKeyCallback(null);
                                }
                                else
                                {
                                    getSessionKeyCallback("Service is unavailable (1)");
                                }
                            }
                            else
                            {
                                // The message shows the version the server reported, not the one
                                // this client expects.
                                getSessionKeyCallback(string.Format(
                                    "Expected client version: {0}\rClear browser cache and try again.", actual));
                            }
                        }
                        else
                        {
                            getSessionKeyCallback(string.Format("Version information invalid: {0}", e.Result.ExpectedClientVersion));
                        }
                    }
                    else
                    {
                        getSessionKeyCallback("Service is unavailable (2)");
                    }
                }
                else
                {
                    getSessionKeyCallback("Service is unavailable (3)");
                }
            };
            client.GetSessionKeyAsync();
        }

        /// <summary>
        /// Gets a specific task by its project reference calling
        /// the getTaskCallback method delegate if the call is successful.  If the task
        /// already exists in the current user then it is returned
        /// directly to the getTaskCallback method delegate.
        /// </summary>
        /// <param name="project">
        /// The project containing the task to get.
        /// </param>
        /// <param name="taskId">
        /// The Id of the task to get.
        /// </param>
        /// <param name="getTaskCallback">
        /// A method delegate which does not return a value and has a single parameter of type System.Action of type
        /// Task.
        /// </param>
        public void GetTask(Project project, string taskId, Action<Task> getTaskCallback)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            // See if task is on the user
            if (CurrentUser != null && project.TasksRetrieved)
            {
                if (getTaskCallback != null)
                {
                    getTaskCallback(CurrentUser.Tasks.FirstOrDefault(t => t.ProjectId.Equals(project.ProjectId) && t.TaskId.Equals(taskId.Trim(), StringComparison.OrdinalIgnoreCase)));
                }
            }
            else
            {
                Action<IEnumerable<Task>> getTasks = tasks =>
                {
                    // Call callback
                    if (getTaskCallback != null)
                    {
                        getTaskCallback(tasks.FirstOrDefault(t => t.ProjectId.Equals(project.ProjectId) && t.TaskId.Equals(taskId.Trim(), StringComparison.OrdinalIgnoreCase)));
                    }
                };

                // Retrieve from server
                GetTasks(project, getTasks);
            }
        }

        /// <summary>
        /// Gets a specific task by its project Id containing the task calling
        /// the getTaskCallback method delegate if the call is successful.  If the task
        /// already exists in the current user then it is returned
        /// directly to the getTaskCallback method delegate.
        /// </summary>
        /// <param name="projectId">
        /// The Id of the project containing the task to get.
        /// </param>
        /// <param name="taskId">
        /// The Id of the task to get.
        /// </param>
        /// <param name="getTaskCallback">
        /// A method delegate which does not return a value and has a single parameter of type System.Action of type
        /// Task.
        /// </param>
        public void GetTask(string projectId, string taskId, Action<Task> getTaskCallback)
        {
            if (string.IsNullOrWhiteSpace(projectId))
            {
                throw new ArgumentNullException("projectId");
            }

            Action<Project> getProject = project =>
            {
                if (project == null)
                {
                    MessageWindow.Show("GetTask(): projectId is invalid", "Error", Images.Alert);
                    return;
                }

                // Get task from project reference
                GetTask(project, taskId, getTaskCallback);
            };

            // Get project
            GetProject(projectId, getProject);
        }

        /// <summary>
        /// Gets all the tasks by this project reference calling the getTasksCallback
        /// method delegate if the call is successful.  If the project tasks have
        /// all been retrieved already they are returned diretly via the getTasksCallback
        /// method delegate.
        /// </summary>
        /// <param name="project">
        /// A reference to the project.
        /// </param>
        /// <param name="getTasksCallback">
        /// A method delegate which does not return a value and has a single parameter of type System.Action of type Project.
        /// </param>
        public void GetTasks(Project project, Action<IEnumerable<Task>> getTasksCallback)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            // See if we have already retrieved tasks for this project
            if (CurrentUser != null && project.TasksRetrieved)
            {
                if (getTasksCallback != null)
                {
                    getTasksCallback(CurrentUser.Tasks.Where(t => t.ProjectId.Equals(project.ProjectId)));
                }
            }
            else
            {
                // Send request
                var request = new GetTasksRequest
                {
                    Context = App.Data.GetEncryptedSessionContext(),
                    ProjectNumber = project.ProjectNumber
                };

                // Create/Set async task objects
                var userState = new AsyncUserState();
                var client = new ProjectCostServiceClient();
                client.GetTasksCompleted += (s, e) =>
                {
                    client.CloseAsync(e.UserState);
                    client = null;

                    App.Current.NotBusy();

                    if (!(App.LoggedIn && userState.IsCurrentContext() &&
                        ProjectCostServiceClient.CheckErrors(e)))
                    {
                        return;
                    }

                    if (e.Result.Success)
                    {
                        // Tasks for every project share one list on the user, so they are appended
                        // rather than replaced, and the project is then marked loaded.
                        if (!project.TasksRetrieved)
                        {
                            // Parse new response and add to existing tasks
                            foreach (var r_task in e.Result.Tasks)
                            {
                                if (!CurrentUser.Tasks.Contains((Task)r_task))
                                {
                                    CurrentUser.Tasks.Add((Task)r_task);
                                }
                            }
                            project.TasksRetrieved = true;
                        }

                        // Call callback
                        if (getTasksCallback != null)
                        {
                            getTasksCallback(CurrentUser.Tasks.Where(t => t.ProjectId.Equals(project.ProjectId)));
                        }
                    }
                    else
                    {
                        MessageWindow.ShowResponseErrorMessage(e);
                    }
                };
                client.GetTasksAsync(request, userState);
                App.Current.Busy();
            }
        }

        /// <summary>
        /// Gets all the tasks by its project Id calling the getTasksCallback method
        /// delegate if the call is successful. If tasks have all the project tasks have
        /// already been retrieved, then they are returned directly to the getTaskCallback
        /// method delgate.
        /// </summary>
        /// <param name="projectId">
        /// The Id of the project.
        /// </param>
        /// <param name="getTasksCallback">
        /// A method delegate which does not return a value and has a single parameter of type System.Action of type
        /// IEnumerable(Task).
        /// </param>
        public void GetTasks(string projectId, Action<IEnumerable<Task>> getTasksCallback)
        {
            if (string.IsNullOrWhiteSpace(projectId))
            {
                throw new ArgumentNullException("projectId");
            }

            Action<Project> getProject = project =>
                {
                    if (project == null)
                    {
                        MessageWindow.Show("GetTasks(): projectId is invalid", "Error", Images.Alert);
                        return;
                    }
                    // This reuses GetTasks by reference once the project is resolved. An unknown
                    // project id shows an error and never calls the callback.
                    GetTasks(project, getTasksCallback);
                };

            // Get tasks from project
            GetProject(projectId, getProject);
        }

        /// <summary>
        /// Initializes the session context and gets all valid data from the cache.
        /// </summary>
        public void Initialize()
        {
            // Repeated calls do nothing once the first load has reached its final branch. Until
            // then, each call starts another load.
            if (!initialized)
            {
                LoadData("Initialize");
            }
        }

        /// <summary>
        /// Login to the Web and Application server using the specified Web user Id
        /// and password to get Web Suite access.
        /// </summary>
        /// <param name="loginUserId">
        /// An System.String containing the Web Suite user Id.
        /// </param>
        /// <param name="password">
        /// An System.String containing the Web Suite password.
        /// </param>
        /// <param name="newPassword">
        /// An System.String containing the new password.
        /// </param>
        /// <param name="loginCallback">
        /// A method delegate which does not return a value and has a single parameter of type System.Action of type
        /// LoginResponse.
        /// </param>
        public void Login(string loginUserId, string password, string newPassword, Action<LoginResponse> loginCallback)
        {
            // Send request
            var loginRequest = new LoginRequest {LoginUserId = loginUserId, Password = password, NewPassword = newPassword};
            var client = new ProjectCostServiceClient();
            client.LoginCompleted += (s, e) =>
                {
                    client.CloseAsync(e.UserState);
                    client = null;

                    // When CheckErrors fails, the login callback is never invoked.
                    if (ProjectCostServiceClient.CheckErrors(e))
                    {
                        if (e.Result.Success)
                        {
                            // Session state is set only when the status is Ok. Any other status
                            // still reaches the callback with the full response, so the caller
                            // must act on it without any session data.
                            if (e.Result.Status == LoginStatus.Ok)
                            {
                                // Set current cached session context
                                if (loginUserId == "{WindowsIdentity}")
                                {
                                    UsingWindowsIdentity = true;
                                    SessionContext.LoginUserId = "{WindowsIdentity}";
                                    SessionContext.LoginPassword = null;
                                }
                                else
                                {
                                    UsingWindowsIdentity = false;
                                    SessionContext.LoginUserId = e.Result.User.UserId;
                                    // After a password change, the new password is the one that
                                    // must be cached, so later requests authenticate with it.
                                    SessionContext.LoginPassword = !string.IsNullOrWhiteSpace(loginRequest.NewPassword) ? loginRequest.NewPassword : loginRequest.Password;
                                }
                                // The company id must be set before Companies.Add and
                                // CurrentCompany, because CurrentCompany resolves by this id.
                                SessionContext.UserId = e.Result.User.UserId;
                                SessionContext.CompanyId = e.Result.Company.CompanyId;

                                // Generate user + add user defaults and company for current login user
                                LoginUser = new LoginUser(e.Result.User.UserId, e.Result.User.UserName)
                                    {EmailAddress = e.Result.User.EmailAddress};
                                foreach (var userCompany in e.Result.UserCompanies)
                                {
                                    LoginUser.UserCompanies.Add((LoginUserCompany)userCompany);
                                }
                                LoginUser.UserDefaults = e.Result.UserDefaults;

                                // Add inital company and user
                                Companies.Add((Company)e.Result.Company);
                                // This seeds the initial company, user and pay group, so the first
                                // LoadData pass finds all three and goes straight to the final
                                // branch.
                                CurrentCompany.Users.Add((User)e.Result.User);
                                CurrentCompany.AddPayGroup(e.Result.PayGroup);
                                SystemSettings = e.Result.SystemSettings;

                                LoggedIn = true;
                            }

                            // Invoke call back
                            if (loginCallback != null)
                            {
                                loginCallback(e.Result);
                            }
                        }
                        else
                        {
                            MessageWindow.ShowResponseErrorMessage(e);

                            // Invoke call back
                            if (loginCallback != null)
                            {
                                loginCallback(null);
                            }
                        }
                    }
                };
            // The whole login request, including the password, is encrypted with the session key.
            // GetSessionKey must have completed first.
            client.LoginAsync(Encryption.Encrypt(loginRequest, PublicKey));
        }

        /// <summary>
        /// Determines whether a transaction date is within an open pay period.
        /// </summary>
        /// <param name="transactionDate">
        /// An System.DateTime containing the transaction date.
        /// </param>
        /// <param name="transactionType">
        /// A TransactionType enumeration value indicating the transaction type.
        /// </param>
        /// <returns>
        /// An System.Boolean containing true if the period is open, false otherwise.
        /// </returns>
        public bool IsPeriodOpen(DateTime transactionDate, TransactionType transactionType)
        {
            // SingleOrDefault throws if two pay periods both contain the date. A missing pay group
            // or a missing period makes the comparison to false fail, so the method returns false
            // and does not throw.
            var period = CurrentPayGroup?.PayPeriods.SingleOrDefault(
                                        p => p.PeriodBegin <= transactionDate &&
                                             transactionDate <= p.PeriodEnd);

            // This is open only when the matching Closed flag is explicitly false. A transaction
            // type other than Time or Expense always returns false.
            return
                (transactionType == TransactionType.Time && period?.TimeClosed == false) ||
                (transactionType == TransactionType.Expense && period?.ExpenseClosed == false);
        }

        /// <summary>
        /// Determines whether a transaction date is within an open pay period.
        /// </summary>
        /// <param name="transactionDate">
        /// An System.DateTime containing the transaction date.
        /// </param>
        /// <param name="transactionType">
        /// A TransactionType enumeration value indicating the transaction type.
        /// </param>
        /// <param name="payGroupId">
        /// An System.String containing the paygroup id to check.
        /// </param>
        /// <returns>
        /// An System.Boolean containing true if the period is open, false otherwise.
        /// </returns>
        public bool IsPeriodOpen(DateTime transactionDate, TransactionType transactionType, string payGroupId)
        {
            // The pay group is looked up among the current company's loaded pay groups only. An id
            // that has not been loaded returns false.
            var payGroup = PayGroups.FirstOrDefault(pg => pg.PayGroupId.Equals(payGroupId, StringComparison.OrdinalIgnoreCase));

            var period = payGroup?.PayPeriods.SingleOrDefault(
                                        p => p.PeriodBegin <= transactionDate &&
                                             transactionDate <= p.PeriodEnd);

            return
                (transactionType == TransactionType.Time && period?.TimeClosed == false) ||
                (transactionType == TransactionType.Expense && period?.ExpenseClosed == false);
        }

        /// <summary>
        /// Saves user defaults by calling the saveUserDefaultsCallback method delegate if the call is success passing
        /// a System.Boolean containing true if the call is successful, false otherwise.
        /// </summary>
        /// <param name="saveUserDefaultsCallback">
        /// A method delegate which does not return a value and has a single parameter of type System.Action of type
        /// System.Boolean.
        /// </param>
        public void SaveUserDefaults(Action<bool> saveUserDefaultsCallback)
        {
            // Send request
            var request = new SaveUserDefaultsRequest
            {
                Context = App.Data.GetEncryptedSessionContext(),
                EmailAddress = LoginUser.EmailAddress,
                UserDefaults = LoginUser.UserDefaults
            };

            // Create/Set async task objects
            var userState = new AsyncUserState();
            var client = new ProjectCostServiceClient();
            client.SaveUserDefaultsCompleted += (s, e) =>
                {
                    client.CloseAsync(e.UserState);
                    client = null;

                    // Here every path that is not a success ends by calling the callback with
                    // false, including a stale context or a logout.
                    if (App.LoggedIn && userState.IsCurrentContext() &&
                        ProjectCostServiceClient.CheckErrors(e))
                    {
                        // Call callback
                        if (e.Result.Success)
                        {
                            if (saveUserDefaultsCallback != null)
                            {
                                saveUserDefaultsCallback(true);
                            }
                            return;
                        }

                        MessageWindow.ShowResponseErrorMessage(e);
                    }

                    if (saveUserDefaultsCallback != null)
                    {
                        saveUserDefaultsCallback(false);
                    }
                };
            client.SaveUserDefaultsAsync(request, userState);
        }

        //======================================================================
        // Private methods

        /// <summary>
        /// Gets a company with specific information and calls the
        /// getCompanyCallback method delegate if the call is successful.
        /// </summary>
        /// <param name="getCompanyCallback">
        /// A method delegate which does not return a value and has a single parameter of type System.Action of type
        /// Company.
        /// </param>
        private void GetCompany(Action<Company> getCompanyCallback)
        {
            // Get company request
            var request = new DataContracts.Request {Context = App.Data.GetEncryptedSessionContext()};

            // Create/Set async task objects
            var client = new ProjectCostServiceClient();
            client.GetCompanyCompleted += (s, e) =>
            {
                client.CloseAsync(e.UserState);
                client = null;
                // Company and user fetches skip the context check that other calls make, so a
                // response is applied to whatever company is current when it arrives.
                if (!(App.LoggedIn && ProjectCostServiceClient.CheckErrors(e)))
                {
                    return;
                }

                if (e.Result.Success)
                {
                    // Create new company from response
                    var company = new Company(e.Result.Company);

                    // Save to the data layer
                    App.Data.Companies.Add(company);

                    // Invoke callback
                    if (getCompanyCallback != null)
                    {
                        getCompanyCallback(company);
                    }
                }
                else
                {
                    MessageWindow.ShowResponseErrorMessage(e);
                }
            };
            client.GetCompanyAsync(request);
        }

        /// <summary>
        /// Gets a specific pay group with specific information and calls the
        /// getPayGroupCallback method delegate if the call is successful.
        /// </summary>
        private void GetPayGroup(string payGroupId, Action<DataContracts.PayGroup> getPayGroupCallback)
        {
            // Get pay group request
            var request = new GetPayGroupRequest {Context = App.Data.GetEncryptedSessionContext(), PayGroupId = payGroupId};

            // Create/Set async task objects
            var userState = new AsyncUserState();
            var client = new ProjectCostServiceClient();
            client.GetPayGroupCompleted += (s, e) =>
            {
                client.CloseAsync(e.UserState);
                client = null;

                if (!(App.LoggedIn && userState.IsCurrentContext() && ProjectCostServiceClient.CheckErrors(e)))
                {
                    return;
                }

                if (e.Result.Success)
                {
                    // A missing pay group still reaches the callback as null, and LoadData treats
                    // that as a load error.
                    var payGroup = e.Result.PayGroup as DataContracts.PayGroup;

                    if (payGroup != null)
                    {
                        // Add pay group to current company
                        CurrentCompany.AddPayGroup(payGroup);
                    }

                    // Invoke callback
                    if (getPayGroupCallback != null)
                    {
                        getPayGroupCallback(payGroup);
                    }
                }
                else
                {
                    MessageWindow.ShowResponseErrorMessage(e);
                }
            };
            client.GetPayGroupAsync(request, userState);
        }

        /// <summary>
        /// Gets a user with specific information and calls the
        /// getUserCallback method delegate if the call is successful.
        /// </summary>
        /// <param name="getUserCallback">
        /// A method delegate which does not return a value and has a single parameter of type System.Action of type
        /// User.
        /// </param>
        private void GetUser(Action<User> getUserCallback)
        {
            // Send request
            var request = new DataContracts.Request {Context = GetEncryptedSessionContext()};

            // Create/Set async task objects
            var client = new ProjectCostServiceClient();
            client.GetUserCompleted += (s, e) =>
            {
                client.CloseAsync(e.UserState);
                client = null;

                if (!(App.LoggedIn && ProjectCostServiceClient.CheckErrors(e)))
                {
                    return;
                }

                if (e.Result.Success)
                {
                    var user = (User)e.Result.User;
                    
                    // The user is added to the current company when the response arrives, not to
                    // the company that was current when the request was sent.
                    App.Data.CurrentCompany.Users.Add(user);

                    App.Current.TimeExpenseWebSuiteModule.OnHasRejectionsChanged(this, user.HasRejectedTransactions);
                    App.Current.TimeExpenseWebSuiteModule.OnHasStatementsChanged(this, user.HasStatementTransactions);
                    App.Current.TimeExpenseWebSuiteModule.OnHasUnsubmittedChanged(this, user.HasUnsubmittedTransactions);

                    // Call callback
                    if (getUserCallback != null)
                    {
                        getUserCallback(user);
                    }
                }
                else
                {
                    MessageWindow.ShowResponseErrorMessage(e);
                }
            };
            client.GetUserAsync(request);
        }

        /// <summary>
        /// Loads data
        /// </summary>
        /// <param name="loadDataCallback">
        /// An System.Object containing the load data callback path.
        /// </param>
        private void LoadData(object loadDataCallback)
        {
            // Loading data is originating from somewhere else in the application
            if (loadDataCallback is string)
            {
                // Only a string argument marks a call from elsewhere in the app, so only then is
                // the busy indicator raised. The re-entrant passes pass a Company, User or
                // PayGroup, so Busy is raised once per load and lowered once in the final branch.
                App.Current.Busy();
            }
            else if (loadDataCallback == null)
            {
                // A null argument here means a fetch callback delivered nothing. For GetPayGroup
                // this happens when the response holds no pay group. The load then stops here.
                MessageWindow.Show("Error Loading Data", "Error", Images.Alert);
                App.Current.NotBusy();
                return;
            }

            // This order matters. CurrentUser depends on CurrentCompany, and CurrentPayGroup
            // depends on CurrentUser. Checking them in any other order would query a company or
            // user that is not loaded yet.
            if (CurrentCompany == null)
            {
                // Retrieve data..
                GetCompany(LoadData);
            }
            else if (CurrentUser == null)
            {
                GetUser(LoadData);
            }
            else if (CurrentPayGroup == null)
            {
                GetPayGroup(CurrentUser.PayGroupId, LoadData);
            }
            else
            {
                // This flag applies only when project security is enabled and the user has
                // rejected transactions. When it is true, the rejections view is opened first and
                // the default module and time-and-expense view below are skipped.
                var retrievedRejections = App.Data.CurrentCompany.ProjectSecurityEnabled &&
                                       App.Data.CurrentUser.HasRejectedTransactions;

                if (retrievedRejections)
                {
                    App.Current.TimeExpenseWebSuiteModule.OnRejectionsSelected(this, null);
                }

                // We are initializing for the first time
                if (!initialized)
                {
                    // The flag is set before the events are raised. Handlers that call Initialize
                    // again then become no-ops and do not start a second load.
                    initialized = true;

                    // Call Initialized event
                    OnInitialized();

                    App.Current.TimeExpenseWebSuiteModule.OnHasRejectionsChanged(this, CurrentUser.HasRejectedTransactions);
                    App.Current.TimeExpenseWebSuiteModule.OnHasStatementsChanged(this, CurrentUser.HasStatementTransactions);
                    App.Current.TimeExpenseWebSuiteModule.OnHasUnsubmittedChanged(this, CurrentUser.HasUnsubmittedTransactions);

                    // Set our user defaults preferences
                    switch (App.Data.LoginUser.UserDefaults.DefaultDisplayBy)
                    {
                        case DataContracts.DefaultDisplayBy.Description:
                        {
                            DisplayBy = DisplayBy.Description;
                        }

                            break;
                        default:
                        {
                            DisplayBy = DisplayBy.Id;
                        }

                            break;
                    }

                    switch (App.Data.LoginUser.UserDefaults.ApprovalDefaults.DefaultView)
                    {
                        case DataContracts.Approval.DefaultView.Approval:
                        {
                            App.Current.ApprovalWebSuiteModule.OnApprovalSelected(this);
                        }
                            break;
                        case DataContracts.Approval.DefaultView.Invoice:
                        {
                            if (App.Data.CurrentLoginUserCompany.ApprovalInvoiceAllowed)
                            {
                                App.Current.ApprovalWebSuiteModule.OnInvoiceSelected(this);
                            }
                            else
                            {
                                App.Current.ApprovalWebSuiteModule.OnApprovalSelected(this);
                            }
                        }
                            break;
                        case DataContracts.Approval.DefaultView.Rejections:
                        {
                            App.Current.ApprovalWebSuiteModule.OnRejectionsSelected(this);
                        }
                            break;
                        case DataContracts.Approval.DefaultView.ReviewApproved:
                        {
                            App.Current.ApprovalWebSuiteModule.OnReviewApprovedSelected(this);
                        }
                            break;
                    }

                    //======================================================
                    // NOTE: Rejections will be displayed first if user has 
                    //       rejections, regardless of the user default.
                    //       We do not initialize the module and time and
                    //       expense defaults if this condition is met.
                    //------------------------------------------------------

                    if (!retrievedRejections)
                    {
                        switch (App.Data.LoginUser.UserDefaults.DefaultWebSuiteModule)
                        {
                            case DataContracts.WebSuiteModule.TimeExpense:
                            {
                                App.Current.OnWebSuiteModuleSelected(this, WebSuiteModule.TimeExpense);
                            }
                                break;
                            case DataContracts.WebSuiteModule.Approval:
                            {
                                if (App.Data.CurrentCompany.ProjectSecurityEnabled)
                                {
                                    App.Current.OnWebSuiteModuleSelected(this, WebSuiteModule.Approval);
                                }
                            }
                                break;
                        }

                        switch (App.Data.LoginUser.UserDefaults.TimeExpenseDefaults.DefaultView)
                        {
                            case DataContracts.TimeExpense.DefaultView.Month:
                            {
                                App.Current.TimeExpenseWebSuiteModule.OnMonthSelected(this);
                            }
                                break;
                            case DataContracts.TimeExpense.DefaultView.Week:
                            {
                                App.Current.TimeExpenseWebSuiteModule.OnWeekSelected(this, null);
                            }
                                break;
                            case DataContracts.TimeExpense.DefaultView.Day:
                            {
                                App.Current.TimeExpenseWebSuiteModule.OnDaySelected(this, null);
                            }
                                break;

                            case DataContracts.TimeExpense.DefaultView.Time:
                            {
                                App.Current.TimeExpenseWebSuiteModule.OnTimeSelected(this, null);
                            }
                                break;
                            case DataContracts.TimeExpense.DefaultView.Expense:
                            {
                                App.Current.TimeExpenseWebSuiteModule.OnExpenseSelected(this, null);
                            }
                                break;
                            case DataContracts.TimeExpense.DefaultView.Submit:
                            {
                                App.Current.TimeExpenseWebSuiteModule.OnSubmitSelected(this);
                            }
                                break;
                            case DataContracts.TimeExpense.DefaultView.Rejections:
                            {
                                App.Current.TimeExpenseWebSuiteModule.OnRejectionsSelected(this, null);
                            }
                                break;
                            case DataContracts.TimeExpense.DefaultView.Statements:
                            {
                                App.Current.TimeExpenseWebSuiteModule.OnStatementsSelected(this);
                            }
                                break;
                            case DataContracts.TimeExpense.DefaultView.Reports:
                            {
                                App.Current.TimeExpenseWebSuiteModule.OnReportsSelected(this);
                            }
                                break;
                        }
                    }
                    else
                    {
                        // The flag is cleared only on the first load. This stops a later company
                        // or user change from forcing the rejections view again.
                        App.Data.CurrentUser.HasRejectedTransactions = false;
                    }
                }
                else
                {
                    // Call changed events
                    OnCompanyChanged(this, new CompanyChangedEventArgs(SessionContext.CompanyId));
                    OnUserChanged(this, new UserChangedEventArgs(SessionContext.UserId));

                    // Call pay group changed event
                    OnPayGroupChanged(CurrentUser.PayGroupId);

                }
                // This matches the single Busy raised for a string-originated load. It runs only
                // in the final branch, so the indicator stays up across the intermediate fetch
                // passes.
                App.Current.NotBusy();
            }
        }

        /// <summary>
        /// Raises the CompanyChanged event using the sender and event arguments.
        /// </summary>
        /// <param name="sender">
        /// An System.Object containing the sender.
        /// </param>
        /// <param name="e">
        /// The CompanyChangedEventArgs used to create the event.
        /// </param>
        private void OnCompanyChanged(object sender, CompanyChangedEventArgs e)
        {
            if (CompanyChanged != null)
            {
                CompanyChanged(sender, e);
            }
        }

        /// <summary>
        /// Raises the DisplayByChanged event using the new display by value.
        /// </summary>
        /// <param name="newDisplayBy">
        /// A DisplayBy enumeration value indicating the display by item.
        /// </param>
        private void OnDisplayByChanged(DisplayBy newDisplayBy)
        {
            if (DisplayByChanged != null)
            {
                DisplayByChanged(this, new DisplayByChangedEventArgs(newDisplayBy));
            }
        }

        /// <summary>
        /// Raises the Initialized event.
        /// </summary>
        private void OnInitialized()
        {
            if (Initialized != null)
            {
                Initialized(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the PayGroupChanged event using an new pay group ID.
        /// </summary>
        /// <param name="newPayGroupId">
        /// An System.String containing the new pay group ID.
        /// </param>
        private void OnPayGroupChanged(string newPayGroupId)
        {
            if (PayGroupChanged != null)
            {
                PayGroupChanged(this, new PayGroupChangedEventArgs(newPayGroupId));
            }
        }

        /// <summary>
        /// Raises the QueryUnsavedChanges event using the sender and event arguments.
        /// </summary>
        /// <param name="sender">
        /// An System.Object containing the sender.
        /// </param>
        /// <param name="e">
        /// The QueryUnsavedChangesEventArgs used to create the event.
        /// </param>
        private void OnQueryUnsavedChanges(object sender, QueryUnsavedChangesEventArgs e)
        {
            if (QueryUnsavedChanges != null)
            {
                QueryUnsavedChanges(sender, e);
            }
        }

        /// <summary>
        /// Raises the UserChanged event using the sender and event arguments.
        /// </summary>
        /// <param name="sender">
        /// An System.Object containing the sender.
        /// </param>
        /// <param name="e">
        /// The UserChangedEventArgs used to create the event.
        /// </param>
        private void OnUserChanged(object sender, UserChangedEventArgs e)
        {
            if (UserChanged != null)
            {
                UserChanged(sender, e);
            }
        }

        /// <summary>
        /// Raises the WebSuiteModuleChanged event using the sender and event arguments.
        /// </summary>
        /// <param name="sender">
        /// An System.Object containing the sender.
        /// </param>
        /// <param name="e">
        /// The WebSuiteModuleChangedEventArgs used to create the event.
        /// </param>
        private void OnWebSuiteModuleChanged(object sender, WebSuiteModuleChangedEventArgs e)
        {
            if (WebSuiteModuleChanged != null)
            {
                WebSuiteModuleChanged(sender, e);
            }
        }

        /// <summary>
        /// Saves user's last company used.
        /// </summary>
        private void SaveLastUsedCompany()
        {
            // Send request
            var request = new DataContracts.Request {Context = App.Data.GetEncryptedSessionContext()};

            // Create/Set async task objects
            var client = new ProjectCostServiceClient();
            client.SaveLastUsedCompanyCompleted += (s, e) =>
            {
                client.CloseAsync(e.UserState);
                client = null;

                // The result is read only after CheckErrors, so a faulted call is reported there.
                if (!ProjectCostServiceClient.CheckErrors(e)) return;
                if (e.Result.Success) return;

                MessageWindow.ShowResponseErrorMessage(e);
            };
            client.SaveLastUsedCompanyAsync(request);
        }
    }
}
