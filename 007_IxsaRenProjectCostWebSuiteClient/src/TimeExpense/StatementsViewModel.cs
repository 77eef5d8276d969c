/*
 * Shows the user's statement lines, leaving out excluded ones and sorting by transaction date. The
 * list loads on construction, on Refresh, after a successful import, and when the module raises
 * StatementsSelected. The view copies the grid selection into SelectedStatementTransactions, which
 * seeds the edit fields from the first selected line. The ProjectId and TaskId setters look the
 * IDs up asynchronously and record errors that disable Update. UpdateSelected writes either the
 * edit fields or the Exclude flag into every selected line, sends them in one save request and
 * then reloads the list. Loading and saving both write the one currentRequest field that their
 * replies are checked against.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using DataContracts.TimeExpense;
    using TransactionType = IxsaRen.ProjectCost.WebSuite.DataContracts.TransactionType;

    /// <summary>
    /// The Statements screen: the user's imported credit-card statement lines
    /// (TimeExpense_GetStatementTransactions). Lines selected in the grid get a project, task and descriptions
    /// in one go, or are excluded, and are saved with TimeExpense_SaveStatementTransactions (Update). Import
    /// opens the OFX import window.
    /// </summary>
    public class StatementsViewModel : Observable
    {
        /// <summary>
        /// Errors are added and removed by their exact text, so the add and remove calls must use
        /// these same constants.
        /// </summary>
        private const string ProjectNotFound = "Project ID not found or not allowed";
        private const string TaskNotFound = "Task ID not found or not allowed";
        private const string SelectProjectFirst = "Must select a Project ID first";

        /// <summary>
        /// Never null, because the setter substitutes an empty list for null.
        /// </summary>
        private List<StatementTransaction> selectedStatementTransactionsField = new List<StatementTransaction>();
        /// <summary>
        /// Set only by a successful lookup in the ProjectId setter. The TaskId setter needs this
        /// non-null before it will look up a task.
        /// </summary>
        private Project project;
        private Task task;
        private string projectIdField = string.Empty;
        private string taskIdField = string.Empty;
        private string billingDescriptionField = string.Empty;
        private string transactionDescriptionField = string.Empty;
        private bool isBusyField;
        private Guid currentRequest = Guid.Empty;

        public StatementsViewModel()
        {
            StatementTransactions = new SortableObservableCollection<StatementTransaction>();
            RefreshCommand = new DelegateCommand(GetStatementTransactions);
            ImportCommand = new DelegateCommand(() => StatementImportChildWindow.Show(imported =>
            {
                if (imported)
                {
                    GetStatementTransactions();
                }
            }));
            // Update needs a selection and no validation errors, while Exclude needs only a
            // selection. The selection and ID setters call OnCanExecuteChanged so these conditions
            // are checked again.
            UpdateCommand = new DelegateCommand(() => UpdateSelected(StatementTransactionUpdateType.Update), () => SelectedStatementTransactions.Count > 0 && !HasErrors);
            ExcludeCommand = new DelegateCommand(() => UpdateSelected(StatementTransactionUpdateType.Exclude), () => SelectedStatementTransactions.Count > 0);
            LookupProjectCommand = new DelegateCommand(LookupProjectCommandExecute);
            LookupTaskCommand = new DelegateCommand(LookupTaskCommandExecute);

            App.Current.TimeExpenseWebSuiteModule.StatementsSelected += App_TimeExpense_StatementsSelected;
            App.Current.ViewDisposed += App_ViewDisposed;
            GetStatementTransactions();
        }

        public event EventHandler<MoveFocusEventArgs> MoveFocus;

        public DelegateCommand ExcludeCommand { get; private set; }

        public DelegateCommand ImportCommand { get; private set; }

        public DelegateCommand LookupProjectCommand { get; private set; }

        public DelegateCommand LookupTaskCommand { get; private set; }

        public DelegateCommand RefreshCommand { get; private set; }

        public DelegateCommand UpdateCommand { get; private set; }

        public SortableObservableCollection<StatementTransaction> StatementTransactions { get; private set; }

        /// <summary>The grid's selection (copied in by the view); the edit fields start from the first selected line.</summary>
        public List<StatementTransaction> SelectedStatementTransactions
        {
            get { return selectedStatementTransactionsField; }
            set
            {
                // Passing null clears the selection, which is how every reload resets the edit
                // fields.
                selectedStatementTransactionsField = value ?? new List<StatementTransaction>();
                var first = selectedStatementTransactionsField.FirstOrDefault();
                // The backing fields are set directly, bypassing the setters, so no project or
                // task lookup or validation runs for the seeded values.
                projectIdField = first?.ProjectId ?? string.Empty;
                taskIdField = first?.TaskId ?? string.Empty;
                billingDescriptionField = first?.BillingDescription ?? string.Empty;
                transactionDescriptionField = first?.TransactionDescription ?? string.Empty;
                project = null;
                task = null;
                RemoveErrors();
                // A null property name signals that every property has changed, refreshing all
                // bound edit fields at once.
                OnPropertyChanged((string)null);
                UpdateCommand.OnCanExecuteChanged();
                ExcludeCommand.OnCanExecuteChanged();
            }
        }

        public bool IsBusy
        {
            get { return isBusyField; }
            private set
            {
                if (value != isBusyField)
                {
                    isBusyField = value;
                    OnPropertyChanged("IsBusy");
                }
            }
        }

        public string BillingDescription
        {
            get { return billingDescriptionField; }
            set
            {
                // There is no equality check here, so every assignment raises a notification.
                billingDescriptionField = value ?? string.Empty;
                OnPropertyChanged("BillingDescription");
            }
        }

        public string ProjectId
        {
            get { return projectIdField; }
            set
            {
                value = value ?? string.Empty;
                if (value != projectIdField)
                {
                    projectIdField = value;
                    project = null;
                    // Changing the project clears the task through its setter, which also removes
                    // any task errors.
                    TaskId = string.Empty;
                    RemoveError("ProjectId", ProjectNotFound);
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        // The callback can arrive after the setter returns. It accepts only a
                        // found project with ExpenseAllowed true, stores that project's own ID in
                        // the field without re-running the setter, and clears the task's
                        // SelectProjectFirst error.
                        App.Data.GetProject(value, found =>
                        {
                            if (found?.ExpenseAllowed == true)
                            {
                                project = found;
                                projectIdField = found.ProjectId;
                                RemoveError("TaskId", SelectProjectFirst);
                            }
                            else
                            {
                                AddError("ProjectId", ProjectNotFound);
                            }
                            OnPropertyChanged("ProjectId");
                            UpdateCommand.OnCanExecuteChanged();
                        });
                    }
                    // Listeners are notified now and again when the lookup answers.
                    OnPropertyChanged("ProjectId");
                    UpdateCommand.OnCanExecuteChanged();
                }
            }
        }

        public string TaskId
        {
            get { return taskIdField; }
            set
            {
                value = value ?? string.Empty;
                if (value != taskIdField)
                {
                    taskIdField = value;
                    task = null;
                    RemoveError("TaskId", TaskNotFound);
                    RemoveError("TaskId", SelectProjectFirst);
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        // A task is only checked against a resolved project. Until a project
                        // lookup succeeds, any non-blank task ID gets SelectProjectFirst.
                        if (project == null)
                        {
                            AddError("TaskId", SelectProjectFirst);
                        }
                        else
                        {
                            App.Data.GetTask(project, value, found =>
                            {
                                if (found?.ExpenseAllowed == true)
                                {
                                    task = found;
                                    taskIdField = found.TaskId;
                                }
                                else
                                {
                                    AddError("TaskId", TaskNotFound);
                                }
                                OnPropertyChanged("TaskId");
                                UpdateCommand.OnCanExecuteChanged();
                            });
                        }
                    }
                    OnPropertyChanged("TaskId");
                    UpdateCommand.OnCanExecuteChanged();
                }
            }
        }

        public string TransactionDescription
        {
            get { return transactionDescriptionField; }
            set
            {
                transactionDescriptionField = value ?? string.Empty;
                OnPropertyChanged("TransactionDescription");
            }
        }

        /// <summary>
        /// Applies the edit fields (Update) or the exclusion (Exclude) to every selected line and saves them.
        /// </summary>
        public void UpdateSelected(StatementTransactionUpdateType updateType)
        {
            // The None type or an empty selection sends nothing.
            if (updateType == StatementTransactionUpdateType.None || SelectedStatementTransactions.Count == 0)
            {
                return;
            }
            // The action is Update even when excluding, because exclusion travels in each line's
            // Exclude flag.
            var request = new SaveStatementTransactionsRequest(SaveStatementTransactionsAction.Update)
            {
                Context = App.Data.GetEncryptedSessionContext(),
                StatementTransactions = new Collection<DataContracts.TimeExpense.StatementTransaction>()
            };
            foreach (var line in SelectedStatementTransactions)
            {
                if (updateType == StatementTransactionUpdateType.Exclude)
                {
                    line.Exclude = true;
                }
                else
                {
                    // All four fields are overwritten on every selected line, including with empty
                    // strings.
                    line.ProjectId = ProjectId;
                    line.TaskId = TaskId;
                    line.BillingDescription = BillingDescription;
                    line.TransactionDescription = TransactionDescription;
                }
                // The implicit conversion adds the wrapped contract, which is the same object just
                // edited.
                request.StatementTransactions.Add(line);
            }

            var userState = new AsyncUserState();
            currentRequest = userState.CurrentRequest;
            var client = new ProjectCostServiceClient();
            client.TimeExpense_SaveStatementTransactionsCompleted += (s, e) =>
            {
                client.CloseAsync(e.UserState);
                client = null;
                if (App.LoggedIn && userState.IsCurrentContext(currentRequest) && ProjectCostServiceClient.CheckErrors(e))
                {
                    IsBusy = false;
                    if (!e.Result.Success)
                    {
                        MessageWindow.ShowResponseErrorMessage(e);
                    }
                    // The list reloads whether or not the save succeeded, so the grid shows what
                    // the server now holds, and excluded lines drop out.
                    GetStatementTransactions();
                }
            };
            client.TimeExpense_SaveStatementTransactionsAsync(request, userState);
            IsBusy = true;
        }

        private void GetStatementTransactions()
        {
            var request = new DataContracts.Request { Context = App.Data.GetEncryptedSessionContext() };
            var userState = new AsyncUserState();
            currentRequest = userState.CurrentRequest;
            var client = new ProjectCostServiceClient();
            client.TimeExpense_GetStatementTransactionsCompleted += (s, e) =>
            {
                client.CloseAsync(e.UserState);
                client = null;
                if (App.LoggedIn && userState.IsCurrentContext(currentRequest) && ProjectCostServiceClient.CheckErrors(e))
                {
                    IsBusy = false;
                    if (e.Result.Success)
                    {
                        StatementTransactions.Clear();
                        // The wrappers get a null callback, so ticking IsSelected notifies nothing
                        // in this view model.
                        foreach (var line in e.Result.StatementTransactions.Where(t => !t.Exclude).OrderBy(t => t.TransactionDate))
                        {
                            StatementTransactions.Add(new StatementTransaction(line, null));
                        }
                        // Every successful reload clears the selection and the edit fields.
                        SelectedStatementTransactions = null;
                        // Tells the module whether any non-excluded lines remain.
                        App.Current.TimeExpenseWebSuiteModule.OnHasStatementsChanged(this, StatementTransactions.Count > 0);
                    }
                    else
                    {
                        MessageWindow.ShowResponseErrorMessage(e);
                    }
                }
            };
            client.TimeExpense_GetStatementTransactionsAsync(request, userState);
            IsBusy = true;
        }

        private void LookupProjectCommandExecute()
        {
            // The lookup is limited to expense projects. Assigning the result goes through the
            // setter, which validates it again.
            Lookup.Project(TransactionType.Expense, ProjectId, found =>
            {
                if (found != null)
                {
                    ProjectId = found.ProjectId;
                    MoveFocus?.Invoke(this, new MoveFocusEventArgs("ProjectId", true));
                }
            });
        }

        private void LookupTaskCommandExecute()
        {
            // Only the ProjectId text is checked here, not whether the lookup has resolved it.
            if (string.IsNullOrWhiteSpace(ProjectId))
            {
                MessageWindow.Show("Select a Project ID", "Warning", Images.Warning);
                return;
            }
            Lookup.Task(ProjectId, TransactionType.Expense, TaskId, found =>
            {
                if (found != null)
                {
                    TaskId = found.TaskId;
                    MoveFocus?.Invoke(this, new MoveFocusEventArgs("TaskId", true));
                }
            });
        }

        private void App_TimeExpense_StatementsSelected(object sender, EventArgs e)
        {
            GetStatementTransactions();
        }

        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            // Only disposal of the Main view removes the subscriptions.
            if (e.View == View.Main)
            {
                App.Current.TimeExpenseWebSuiteModule.StatementsSelected -= App_TimeExpense_StatementsSelected;
                App.Current.ViewDisposed -= App_ViewDisposed;
            }
        }
    }
}
