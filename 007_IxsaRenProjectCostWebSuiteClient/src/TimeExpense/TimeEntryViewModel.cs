/*
 * Manages entry of a single time transaction. It keeps the typed project and task IDs alongside
 * the Project and Task objects they resolve to. Lookups go through App.Data callbacks, which add
 * or remove validation errors as results arrive. Changing the pay code, task or transaction date
 * fetches pay code rates again, and new rates re-raise the cost and billing read-only flags. The
 * constructor subscribes to the module's TimeSelected event and to App.ViewDisposed, and both are
 * released when the main view is disposed. TimeSelected opens a blank, date-filled,
 * project-and-task-filled or existing transaction, but only when the state is unset, View or New.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    using System;
    using System.Linq;
    using System.Windows;

    using ProjectCostService;

    using Shared;
    using Shared.Extensions;
    using TransactionType = IxsaRen.ProjectCost.WebSuite.DataContracts.TransactionType;
    using ProjectCostServiceClient = IxsaRen.ProjectCost.WebSuite.Client.ProjectCostServiceClient;

    public sealed class TimeEntryViewModel : TimeExpenseViewModelBase
    {
        /// <summary>
        /// Holds the ID as typed until a Project resolves. After that, the ProjectId getter returns
        /// the project's own ID instead.
        /// </summary>
        private string projectIdField = string.Empty;
        private string taskIdField = string.Empty;

        /// <summary>
        /// The pick lists are filled before the transaction is cleared. Setting the date then runs
        /// the pay-period check in the TransactionDate setter. The two event subscriptions stay in
        /// place until App_ViewDisposed sees the main view go.
        /// </summary>
        public TimeEntryViewModel()
        {
            this.CreateNewTransaction();
            this.UpdatePayCodeItems();
            this.UpdateSubCostCategoryItems();
            this.ClearTransaction(false);
            this.TransactionDate = DateTime.Today.ToUnspecifiedKind();
            this.SetTransactionState();

            App.Current.TimeExpenseWebSuiteModule.TimeSelected += this.App_TimeExpense_TimeSelected;
            App.Current.ViewDisposed += this.App_ViewDisposed;
        }

        public override Boolean BillingAmountsReadOnly
        {
            get
            {
                // Any one of the three conditions makes billing amounts read-only. The last one
                // comes from the current pay code rates, so the PayCodeRates setter re-raises this
                // property.
                return this.TransactionReadOnly ||
                    !App.Data.CurrentUser.TimeBillingAmountsEditable ||
                    !this.PayCodeRatesEditable;
            }
        }

        public override Boolean BillingAmountsViewable
        {
            get
            {
                // If the user may not view billing amounts, the result is false. Otherwise it
                // follows the task's BillingAllowed, defaulting to true while no task is resolved:
                // with no task it is true, and with a task whose BillingAllowed is false it is
                // false.
                return App.Data.CurrentUser.TimeExpenseBillingAmountsViewable ? this.Task?.BillingAllowed ?? true : false;
            }
        }

        public override Boolean BillingQuantityViewable
        {
            get
            {
                return this.Task?.BillingAllowed ?? true;
            }
        }

        public override Boolean CanSaveTransaction
        {
            get
            {
                // A time entry with zero hours cannot be saved. Negative quantities pass this
                // check.
                return base.CanSaveTransaction && this.CostQuantity != decimal.Zero;
            }
        }

        public override Boolean CostAmountsReadOnly
        {
            get
            {
                return this.TransactionReadOnly ||
                    !App.Data.CurrentUser.TimeCostAmountsEditable ||
                    !this.PayCodeRatesEditable;
            }
        }

        public override Decimal CostQuantity
        {
            get
            {
                return base.CostQuantity;
            }
            set
            {
                base.CostQuantity = value;
                // Reads back through the getter after the base setter runs, so payroll quantity
                // always equals the stored cost quantity. For example, entering 7.5 sets both to
                // 7.5.
                this.PayrollQuantity = this.CostQuantity;
            }
        }

        public override Boolean CostAmountsViewable => App.Data.CurrentUser.TimeCostAmountsViewable;

        public Boolean NegativeTimeAllowed => App.Data.CurrentUser.NegativeTimeAllowed;

        public override PayCode PayCode
        {
            get
            {
                return base.PayCode;
            }
            set
            {
                // Compared before assigning, so rates are fetched only when the pay code really
                // changes. Assigning the same pay code again does no extra work.
                Boolean refresh = value != this.PayCode;

                base.PayCode = value;

                if (refresh)
                {
                    this.GetPayCodeRates(null);
                }
            }
        }

        public override DataContracts.PayCodeRates PayCodeRates
        {
            get
            {
                return base.PayCodeRates;
            }
            set
            {
                base.PayCodeRates = value;

                // Both read-only flags depend on PayCodeRatesEditable, so bindings must re-read
                // them whenever the rates are replaced.
                this.OnPropertyChanged(ViewModel.CostAmountsReadOnly);
                this.OnPropertyChanged(ViewModel.BillingAmountsReadOnly);
            }
        }

        public override String ProjectId
        {
            get
            {
                return this.Project?.ProjectId ?? this.projectIdField;
            }
            set
            {
                // Compares against the getter, so typing the ID of the already resolved project
                // does nothing.
                if (value != this.ProjectId)
                {
                    this.projectIdField = value;
                    // Clears the resolved project and, through the TaskId setter, the task. This
                    // keeps a task from the previous project from staying attached.
                    this.Project = null;
                    this.TaskId = string.Empty;

                    // An empty ID skips the lookup and just drops any earlier not-found error.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        this.RemoveError(ViewModel.ProjectId, "Project ID not found or not allowed");
                    }
                    else
                    {
                        // The lookup is asynchronous. Its outcome is applied later in GetProject's
                        // callback.
                        this.GetProject(value);
                    }

                    this.SetTransactionState(true);
                }
            }
        }

        public override Task Task
        {
            get { return base.Task; }
            protected set
            {
                // Computed before the base assignment, so the rate and description fetches below
                // run only for a different task.
                Boolean refresh = value != this.Task;
                base.Task = value;

                // Clearing the task to null skips both fetches.
                if (this.Task != null)
                {
                    if (refresh)
                    {
                        this.GetPayCodeRates(null);
                        this.GetDefaultBillingDescription();
                    }
                }

                // Raised on every assignment, including null, because both viewability getters
                // fall back to true when there is no task.
                this.OnPropertyChanged(ViewModel.BillingAmountsViewable);
                this.OnPropertyChanged(ViewModel.BillingQuantityViewable);
            }
        }

        public override String TaskId
        {
            get
            {
                return this.Task?.TaskId ?? this.taskIdField;
            }
            set
            {
                if (value != this.TaskId)
                {
                    this.taskIdField = value;
                    // Drops the resolved task so the getter falls back to the typed ID until a new
                    // lookup succeeds.
                    this.Task = null;

                    if (string.IsNullOrWhiteSpace(value))
                    {
                        // An empty ID clears both task errors, since neither condition can apply
                        // any more.
                        this.RemoveError(ViewModel.TaskId, "Task ID not found or not allowed");
                        this.RemoveError(ViewModel.TaskId, "Must select a Project ID first");

                    }
                    else
                    {
                        // A task can only be looked up within a resolved project. Without one, the
                        // typed ID only gets an error.
                        if (this.Project == null)
                        {
                            this.AddError(ViewModel.TaskId, "Must select a Project ID first");
                        }
                        else
                        {
                            this.GetTask(value);
                        }
                    }

                    this.SetTransactionState(true);
                }
            }
        }

        public override DateTime? TransactionDate
        {
            get
            {
                return base.TransactionDate;
            }
            set
            {
                // Captured first so rates are refetched only when the date actually changes.
                DateTime? originalTransactionDate = this.TransactionDate;

                // A null date becomes today, so the getter holds a value after any set and the
                // .Value below cannot fail.
                base.TransactionDate = value ?? DateTime.Today.ToUnspecifiedKind();

                // Rates are fetched only for a date inside an open pay period. A closed date sets
                // PayPeriodOpen to false, and validation then flags it.
                if (this.IsPayPeriodOpenForDate(this.TransactionDate.Value))
                {
                    this.PayPeriodOpen = true;

                    if (this.TransactionDate != originalTransactionDate)
                    {
                        this.GetPayCodeRates(null);
                    }
                }
                else
                {
                    this.PayPeriodOpen = false;
                }

                // Runs on every set so the closed-date error tracks PayPeriodOpen.
                this.ValidateTransactionDate();
            }
        }

        public override Boolean TransactionReadOnly
        {
            get
            {
                return base.TransactionReadOnly;
            }
        }

        public override int UnitDecimalPlaces
        {
            get
            {
                // Time quantities use two decimal places.
                return 2;
            }
        }

        protected override TransactionType TransactionType
        {
            get
            {
                return TransactionType.Time;
            }
        }

        protected override void ClearTransaction(Boolean newTransaction)
        {
            // Resets the typed IDs so both ID getters fall back to empty once the base has cleared
            // Project and Task.
            this.projectIdField = string.Empty;
            this.taskIdField = string.Empty;

            if (newTransaction)
            {
                base.ClearTransaction(newTransaction);
                // For a new transaction, the state is set to New both before and after the rate
                // request.
                this.SetTransactionStateToNew();
                this.GetPayCodeRates(null);
                this.SetTransactionStateToNew();
            }
            else
            {
                base.ClearTransaction(newTransaction);
            }

            // A null property name tells bindings that every property changed, so the whole form
            // refreshes.
            this.OnPropertyChanged((string)null);
        }

        protected override Boolean IsPayPeriodOpenForDate(DateTime transactionDate)
        {
            if (App.Data.CurrentPayGroup != null)
            {
                // Finds the period whose begin and end dates include the given date, with both
                // ends inclusive. If none matches, the null-conditional gives null, and null ==
                // false is false, so the date counts as closed. For example, a period from the 1st
                // to the 15th matches a date on the 15th.
                return App.Data.CurrentPayGroup.PayPeriods.SingleOrDefault(p => p.PeriodBegin <= transactionDate && transactionDate <= p.PeriodEnd)?.TimeClosed == false;
            }

            // With no pay group, the user is told and every date counts as closed.
            MessageWindow.Show("Pay Group missing", "Error", Images.Alert);
            return false;
        }

        protected override void LookupProjectCommandExecute()
        {
            if (this.LookupProjectCommand.CanExecute())
            {
                // A null result leaves the project unchanged. Project is set directly rather than
                // through ProjectId, so no second lookup runs.
                Action<Project> lookupAndSetProject = (Project project) =>
                {
                    if (project != null)
                    {
                        this.Project = project;
                        this.OnMoveFocus(ViewModel.ProjectId, true);
                    }
                };

                Lookup.Project(TransactionType.Time, this.ProjectId, lookupAndSetProject);
            }
        }

        protected override void LookupTaskCommandExecute()
        {
            if (this.LookupTaskCommand.CanExecute())
            {
                if (this.Project != null)
                {
                    Action<Task> lookupAndSetTask = (Task task) =>
                    {
                        if (task != null)
                        {
                            this.OnMoveFocus(ViewModel.TaskId, true);

                            // The assignment is posted to the dispatcher, so the task is set later
                            // on the UI thread, after the focus move has been requested.
                            Action updateTask = () => this.Task = task;

                            Deployment.Current.Dispatcher.BeginInvoke(updateTask);
                        }
                    };

                    Lookup.Task(this.ProjectId, TransactionType.Time, this.TaskId, lookupAndSetTask);
                }
                else
                {
                    MessageWindow.Show("Select a Project ID", "Warning", Images.Warning);
                }
            }
        }

        protected override void SetPayCode(PayCode payCode)
        {
            if (payCode != null)
            {
                base.SetPayCode(payCode);
            }
            else
            {
                // A null pay code falls back to the user's first time pay code flagged as default.
                // If none is flagged, null is passed on.
                base.SetPayCode(App.Data.CurrentUser.TimePayCodes.FirstOrDefault(p => p.DefaultPayCode));
            }
        }

        protected override void SetSubCostCategory(SubCostCategory subCostCategory)
        {
            if (subCostCategory != null)
            {
                base.SetSubCostCategory(subCostCategory);
            }
            else
            {
                // A null argument selects the user's time sub cost category whose number matches
                // their default. If none matches, FirstOrDefault passes null.
                var subCostCategories = from scc in App.Data.CurrentUser.TimeSubCostCategories
                    where scc.SubCostCategoryNumber == App.Data.CurrentUser.DefaultTimeSubCostCategory
                    select scc;

                base.SetSubCostCategory(subCostCategories.FirstOrDefault());
                subCostCategories = null;
            }
        }

        protected override void UserChanged(Object sender, UserChangedEventArgs e)
        {
            base.UserChanged(sender, e);

            // The lists are rebuilt before defaults are chosen from them. The transaction is then
            // cleared without entering the New state.
            this.UpdatePayCodeItems();
            this.UpdateSubCostCategoryItems();
            this.SetPayCode(null);
            this.SetSubCostCategory(null);
            this.ClearTransaction(false);
        }

        protected override void ValidateTransactionDate()
        {
            // The closed-date error applies only to an editable transaction in a closed period
            // while RespondToMessageNumber is zero. In every other case the error is removed.
            if(!this.TransactionReadOnly && !this.PayPeriodOpen && this.RespondToMessageNumber == 0)
            {
                this.AddError(ViewModel.TransactionDate, "This date is closed");
            }
            else
            {
                this.RemoveError(ViewModel.TransactionDate, "This date is closed");
            }

            this.SetTransactionState(false);
        }

        private void App_TimeExpense_TimeSelected(Object sender, OpenTransactionEventArgs e)
        {
            // Events without a transaction are ignored.
            if (e.OpenTransaction == null)
            {
                return;
            }

            // A transaction can be opened only when the state is unset, View or New. Any other
            // state keeps the current entry and asks the user to save.
            if (this.TransactionState == default(TransactionState) || this.TransactionState == TransactionState.View || this.TransactionState == TransactionState.New)
            {
                this.ClearTransaction(false);

                if (e.OpenTransaction.OpenType == OpenType.NewForDate)
                {
                    // Setting the date runs the pay-period check and rate fetch in the
                    // TransactionDate setter.
                    this.TransactionDate = e.OpenTransaction.TransactionDate;
                    this.SetTransactionState();
                    this.ValidateTransactionDate();
                }
                else if (e.OpenTransaction.OpenType == OpenType.NewForProjectTaskDate)
                {
                    this.TransactionDate = e.OpenTransaction.TransactionDate;
                    // The project and task come back together and are set directly. This bypasses
                    // the ID setters and their TimeAllowed checks.
                    this.GetProjectAndTask(e.OpenTransaction.ProjectId, e.OpenTransaction.TaskId);
                    this.ValidateTransactionDate();
                }
                else if (e.OpenTransaction.OpenType == OpenType.OpenExisting)
                {
                    this.ReasonMessage = e.OpenTransaction.ReasonMessage;

                    // Transaction number 0 is treated as invalid and is never requested.
                    if (e.OpenTransaction.TransactionNumber != 0)
                    {
                        this.GetTransaction(e.OpenTransaction.TransactionNumber);
                    }
                    else
                    {
                        MessageWindow.Show("GetTransaction(): TransactionNumber = 0", "Error", Images.Alert);
                    }
                }

                // ReturnTo is set for every open type, so the save-and-return command's
                // availability must be re-evaluated.
                this.ReturnTo = e.OpenTransaction.ReturnTo;

                this.SaveAndReturnCommand.OnCanExecuteChanged();
            }
            else
            {
                MessageWindow.Show("Please save transaction", "Warning", Images.Warning);
            }
        }

        private void App_ViewDisposed(Object sender, ViewDisposedEventArgs e)
        {
            // Only disposal of the main view releases both subscriptions. Other views leave them
            // in place.
            if(e.View == View.Main)
            {
                App.Current.TimeExpenseWebSuiteModule.TimeSelected -= this.App_TimeExpense_TimeSelected;
                App.Current.ViewDisposed -= this.App_ViewDisposed;
            }
        }

        private void GetProject(String projectId)
        {
            Action<Project> setProject = (Project project) =>
            {
                // A missing project, or one whose TimeAllowed is not true, leaves Project
                // unresolved and flags the typed ID.
                if (project?.TimeAllowed == true)
                {
                    this.Project = project;
                    // Project is already set, so the getter returns this same ID. The setter's
                    // comparison is therefore equal and the lookup is not re-entered.
                    this.ProjectId = project.ProjectId;
                    this.TaskId = string.Empty;
                    this.RemoveError(ViewModel.ProjectId, "Project ID not found or not allowed");
                    this.RemoveError(ViewModel.TaskId, "Must select a Project ID first");
                }
                else
                {
                    this.AddError(ViewModel.ProjectId, "Project ID not found or not allowed");
                }

                this.OnPropertyChanged(ViewModel.ProjectId);
                this.OnPropertyChanged(ViewModel.ProjectDescription);
            };

            App.Data.GetProject(projectId, setProject);
        }

        private void GetProjectAndTask(String projectId, String taskId)
        {
            Action<Project, Task> showPayPeriodOpennessAndSetProjectAndTask = (Project project, Task task) =>
            {
                this.Project = project;
                this.Task = task;
            };

            App.Data.GetProjectAndTask(projectId, taskId, showPayPeriodOpennessAndSetProjectAndTask);
        }

        private void GetTask(String taskId)
        {
            Action<Task> setTask = (Task task) =>
            {
                if (task?.TimeAllowed == true)
                {
                    this.Task = task;
                    // As in GetProject, Task is set first, so the TaskId getter already matches
                    // and the setter does nothing.
                    this.TaskId = task.TaskId;

                    this.RemoveError(ViewModel.TaskId, "Task ID not found or not allowed");
                }
                else
                {
                    this.AddError(ViewModel.TaskId, "Task ID not found or not allowed");
                }

                this.OnPropertyChanged(ViewModel.TaskId, true);
                this.OnPropertyChanged(ViewModel.TaskDescription, true);
            };

            App.Data.GetTask(this.Project, taskId, setTask);
        }

        private void GetTransaction(Int32 transactionNumber)
        {
            var request = new DataContracts.TimeExpense.GetTransactionRequest
            {
                Context = App.Data.GetEncryptedSessionContext(),
                TransactionNumber = transactionNumber
            };

            // The result is applied only if this state still reports the current context when the
            // call completes.
            var userState = new AsyncUserState();

            var client = new ProjectCostServiceClient();

            client.TimeExpense_GetTransactionCompleted += (s, e) =>
            {
                // The client is closed as soon as the call completes, before any result checks.
                client.CloseAsync(e.UserState);
                client = null;

                // The busy indicator is cleared before the checks, so it ends even when the result
                // is discarded.
                App.Current.NotBusy();

                if (App.LoggedIn && userState.IsCurrentContext() && ProjectCostServiceClient.CheckErrors(e))
                {
                    if (e.Result.Success)
                    {
                        // Sub cost category and pay code are matched from the user's own lists by
                        // number and ID. No match yields null.
                        SubCostCategory subCostCategory = App.Data.CurrentUser.TimeSubCostCategories.FirstOrDefault(scc => scc.SubCostCategoryNumber == e.Result.Transaction.SubCostCategory);

                        PayCode payCode = App.Data.CurrentUser.TimePayCodes.FirstOrDefault(payCode1 => payCode1.PayCodeId.Equals(e.Result.Transaction.PayCodeId));

                        this.SetTransaction(e.Result.Transaction, e.Result.Project, e.Result.Task, subCostCategory, payCode, e.Result.PayCodeRates);
                    }
                    else
                    {
                        MessageWindow.ShowResponseErrorMessage(e);
                    }
                }
            };

            // Busy is set right after the call starts and cleared in the completion handler.
            client.TimeExpense_GetTransactionAsync(request, userState);
            App.Current.Busy();
        }

        private void UpdatePayCodeItems()
        {
            // Cleared and refilled, so the list mirrors the current user's time pay codes.
            this.PayCodeItems.Clear();

            foreach (DataContracts.PayCode p in App.Data.CurrentUser.TimePayCodes)
            {
                PayCode payCode = p;
                this.PayCodeItems.Add(payCode);
            }

            this.OnPropertyChanged(ViewModel.PayCodeItems);
        }

        private void UpdateSubCostCategoryItems()
        {
            // Cleared and refilled from the current user's time sub cost categories, as with pay
            // codes.
            this.SubCostCategoryItems.Clear();

            foreach (DataContracts.SubCostCategory s in App.Data.CurrentUser.TimeSubCostCategories)
            {
                SubCostCategory subCostCategory = s;
                this.SubCostCategoryItems.Add(subCostCategory);
            }

            this.OnPropertyChanged(ViewModel.SubCostCategoryItems);
        }
    }
}
