/*
 * Edits one expense transaction, building on the base class's handling of the transaction, pay
 * codes and sub cost categories. The ExpenseSelected handler starts a new entry or loads an
 * existing one, but only while the current state is default, View or New. Typed project and task
 * ids are looked up asynchronously and accepted only when the returned record allows expenses;
 * validation errors are added to or removed from the ProjectId and TaskId fields. Choosing a
 * currency fetches an exchange rate. A new task reloads pay code rates, and a changed date in an
 * open period reloads both. The credit card and purchase tax live in fields, are copied into the
 * transaction by card name and tax id, and can carry into the next new entry.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using Shared.Extensions;
    using TransactionType = IxsaRen.ProjectCost.WebSuite.DataContracts.TransactionType;

    /// <summary>
    /// The Expense entry screen: an expense's project, task, pay code, sub cost category, date, amounts,
    /// currency (with its exchange rate), credit card and purchase tax. Opened from the other screens through
    /// the ExpenseSelected event, as the Time screen is through TimeSelected.
    /// </summary>
    public sealed class ExpenseEntryViewModel : TimeExpenseViewModelBase
    {
        /// <summary>
        /// Holds a typed id until the lookup finds a project. The ProjectId getter prefers the
        /// found project's id.
        /// </summary>
        private string projectIdField = string.Empty;
        private string taskIdField = string.Empty;
        private CreditCard creditCardField;
        private PurchaseTax purchaseTaxField;

        public ExpenseEntryViewModel()
        {
            CreditCardItems = new ObservableCollection<CreditCard>();
            CurrencyItems = new ObservableCollection<string>();
            PurchaseTaxItems = new ObservableCollection<PurchaseTax>();

            // The transaction and the item lists are set up before the date defaults to today and
            // the state is computed.
            CreateNewTransaction();
            UpdateItems();
            ClearTransaction(false);
            TransactionDate = DateTime.Today.ToUnspecifiedKind();
            SetTransactionState();
            App.Current.TimeExpenseWebSuiteModule.ExpenseSelected += App_TimeExpense_ExpenseSelected;
            App.Current.ViewDisposed += App_ViewDisposed;
        }

        public ObservableCollection<CreditCard> CreditCardItems { get; private set; }

        public ObservableCollection<string> CurrencyItems { get; private set; }

        public ObservableCollection<PurchaseTax> PurchaseTaxItems { get; private set; }

        public override bool BillingAmountsReadOnly
        {
            // Read-only if the transaction is read-only, the user may not edit expense amounts, or
            // the pay code rates are not editable.
            get { return TransactionReadOnly || !App.Data.CurrentUser.ExpenseAmountsEditable || !PayCodeRatesEditable; }
        }

        public override bool BillingAmountsViewable
        {
            // Hidden when the user may not view billing amounts. Otherwise the task's
            // BillingAllowed decides, and with no task yet the flag is true.
            get { return App.Data.CurrentUser.TimeExpenseBillingAmountsViewable ? Task?.BillingAllowed ?? true : false; }
        }

        public override bool BillingQuantityViewable
        {
            get { return Task?.BillingAllowed ?? true; }
        }

        /// <summary>A zero expense is refused; a negative one only when the user may enter negative expenses.</summary>
        public override bool CanSaveTransaction
        {
            get
            {
                // Example: an extended cost of 0 is refused. A cost of -15 passes only with
                // NegativeExpenseAllowed, and 15 passes whenever the base rules do.
                return base.CanSaveTransaction && CostExtendedAmount != decimal.Zero
                    && (CostExtendedAmount > decimal.Zero || App.Data.CurrentUser.NegativeExpenseAllowed);
            }
        }

        public override bool CostAmountsReadOnly
        {
            get { return TransactionReadOnly; }
        }

        public override bool CostAmountsViewable
        {
            get { return true; }
        }

        public CreditCard CreditCard
        {
            get { return creditCardField; }
            set
            {
                if (value != creditCardField)
                {
                    creditCardField = value;
                    if (CurrentTransaction != null)
                    {
                        // Clearing the card stores an empty card name rather than null.
                        CurrentTransaction.CreditCardName = value?.CardName ?? string.Empty;
                    }
                    OnPropertyChanged("CreditCard");
                    SetTransactionState(true);
                }
            }
        }

        /// <summary>The expense's currency; choosing one fetches its exchange rate for the date.</summary>
        public string Currency
        {
            get { return CurrentTransaction?.CurrencyId; }
            set
            {
                if (CurrentTransaction != null && value != CurrentTransaction.CurrencyId)
                {
                    // A null currency is stored as an empty string, and GetExchangeRate then
                    // returns without calling the service.
                    CurrentTransaction.CurrencyId = value ?? string.Empty;
                    OnPropertyChanged("Currency");
                    GetExchangeRate();
                    SetTransactionState(true);
                }
            }
        }

        public decimal ExchangeRate
        {
            // Reads 0 when there is no transaction.
            get { return CurrentTransaction?.ExchangeRate ?? 0m; }
        }

        public PurchaseTax PurchaseTax
        {
            get { return purchaseTaxField; }
            set
            {
                if (value != purchaseTaxField)
                {
                    purchaseTaxField = value;
                    if (CurrentTransaction != null)
                    {
                        // Clearing the tax stores an empty id, as with the credit card name.
                        CurrentTransaction.PurchaseTaxId = value?.PurchaseTaxId ?? string.Empty;
                    }
                    OnPropertyChanged("PurchaseTax");
                    SetTransactionState(true);
                }
            }
        }

        public string VendorInvoiceNumber
        {
            get { return CurrentTransaction?.VendorInvoiceNumber; }
            set
            {
                if (CurrentTransaction != null && value != CurrentTransaction.VendorInvoiceNumber)
                {
                    CurrentTransaction.VendorInvoiceNumber = value;
                    OnPropertyChanged("VendorInvoiceNumber");
                    SetTransactionState(true);
                }
            }
        }

        public override string ProjectId
        {
            get { return Project?.ProjectId ?? projectIdField; }
            set
            {
                // Compares against the effective id. A change drops the current project and task,
                // then either clears the not-found error for a blank id or starts the async
                // lookup.
                if (value != ProjectId)
                {
                    projectIdField = value;
                    Project = null;
                    // The task is cleared because a task id only means something under its
                    // project.
                    TaskId = string.Empty;
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        RemoveError(ViewModel.ProjectId, "Project ID not found or not allowed");
                    }
                    else
                    {
                        GetProject(value);
                    }
                    SetTransactionState(true);
                }
            }
        }

        public override Task Task
        {
            get { return base.Task; }
            protected set
            {
                // The change is detected before the base setter runs. Rates and the default
                // billing description reload only for a different, non-null task.
                bool refresh = value != Task;
                base.Task = value;
                if (Task != null && refresh)
                {
                    GetPayCodeRates(null);
                    GetDefaultBillingDescription();
                }
                // Both visibility flags read Task, so they are raised on every assignment.
                OnPropertyChanged(ViewModel.BillingAmountsViewable);
                OnPropertyChanged(ViewModel.BillingQuantityViewable);
            }
        }

        public override string TaskId
        {
            get { return Task?.TaskId ?? taskIdField; }
            set
            {
                // Uses the effective id, the found task's or the typed one, as the project setter
                // does.
                if (value != TaskId)
                {
                    taskIdField = value;
                    Task = null;
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        RemoveError(ViewModel.TaskId, "Task ID not found or not allowed");
                        RemoveError(ViewModel.TaskId, "Must select a Project ID first");
                    }
                    else if (Project == null)
                    {
                        AddError(ViewModel.TaskId, "Must select a Project ID first");
                    }
                    else
                    {
                        GetTask(value);
                    }
                    SetTransactionState(true);
                }
            }
        }

        public override DateTime? TransactionDate
        {
            get { return base.TransactionDate; }
            set
            {
                var originalTransactionDate = TransactionDate;
                // Null becomes today, which is why TransactionDate.Value is used without a check
                // below.
                base.TransactionDate = value ?? DateTime.Today.ToUnspecifiedKind();
                PayPeriodOpen = IsPayPeriodOpenForDate(TransactionDate.Value);
                // Rates and the exchange rate are refetched only when the period is open and the
                // date really changed.
                if (PayPeriodOpen && TransactionDate != originalTransactionDate)
                {
                    GetPayCodeRates(null);
                    GetExchangeRate();
                }
                ValidateTransactionDate();
            }
        }

        public override int UnitDecimalPlaces
        {
            // With no pay code, amounts use 2 decimal places.
            get { return PayCode?.DecimalPlaces ?? 2; }
        }

        protected override TransactionType TransactionType
        {
            get { return TransactionType.Expense; }
        }

        protected override void ClearTransaction(bool newTransaction)
        {
            // The previous card and tax are saved before the fields are cleared so Save and New
            // can restore them.
            var previousCreditCard = creditCardField;
            var previousPurchaseTax = purchaseTaxField;
            projectIdField = string.Empty;
            taskIdField = string.Empty;
            creditCardField = null;
            purchaseTaxField = null;
            base.ClearTransaction(newTransaction);
            if (newTransaction)
            {
                var carryOver = App.Data.LoginUser?.UserDefaults?.TimeExpenseDefaults;
                // The card and tax carry into a new entry only when the login user's defaults ask
                // for it. A missing defaults object carries nothing.
                if (carryOver?.SaveAndNewCreditCard == true)
                {
                    CreditCard = previousCreditCard;
                }
                if (carryOver?.SaveAndNewPurchaseTax == true)
                {
                    PurchaseTax = previousPurchaseTax;
                }
                SetTransactionStateToNew();
                GetPayCodeRates(null);
                SetTransactionStateToNew();
            }
            // A null property name tells bindings that every property may have changed.
            OnPropertyChanged((string)null);
        }

        protected override void CarryOver(Transaction previous, DataContracts.UserDefaults.TimeExpenseClass carryOver)
        {
            // The rate, table and time are copied together with the currency so the rate stays
            // tied to it.
            if (carryOver.SaveAndNewCurrency)
            {
                CurrentTransaction.CurrencyId = previous.CurrencyId;
                CurrentTransaction.ExchangeRate = previous.ExchangeRate;
                CurrentTransaction.ExchangeTableId = previous.ExchangeTableId;
                CurrentTransaction.ExchangeDateTime = previous.ExchangeDateTime;
            }
        }

        protected override void FillTransaction(DataContracts.TimeExpense.Transaction transaction)
        {
            base.FillTransaction(transaction);
            // For expenses the payroll quantity is always the cost quantity.
            transaction.PayrollQuantity = transaction.CostQuantity;
        }

        protected override bool IsPayPeriodOpenForDate(DateTime transactionDate)
        {
            return App.Data.IsPeriodOpen(transactionDate, TransactionType.Expense);
        }

        protected override void LookupProjectCommandExecute()
        {
            if (LookupProjectCommand.CanExecute())
            {
                Lookup.Project(TransactionType.Expense, ProjectId, project =>
                {
                    if (project != null)
                    {
                        Project = project;
                        OnMoveFocus(ViewModel.ProjectId, true);
                    }
                });
            }
        }

        protected override void LookupTaskCommandExecute()
        {
            if (LookupTaskCommand.CanExecute())
            {
                if (Project != null)
                {
                    Lookup.Task(ProjectId, TransactionType.Expense, TaskId, task =>
                    {
                        if (task != null)
                        {
                            OnMoveFocus(ViewModel.TaskId, true);
                            // Focus moves first; the Task assignment is queued on the UI
                            // dispatcher to run afterwards.
                            Action updateTask = () => Task = task;
                            Deployment.Current.Dispatcher.BeginInvoke(updateTask);
                        }
                    });
                }
                else
                {
                    MessageWindow.Show("Select a Project ID", "Warning", Images.Warning);
                }
            }
        }

        protected override void SetPayCode(PayCode payCode)
        {
            // A null pay code falls back to the user's expense pay code marked default. If none is
            // marked, null is passed on.
            base.SetPayCode(payCode ?? App.Data.CurrentUser.ExpensePayCodes.FirstOrDefault(p => p.DefaultPayCode));
        }

        protected override void SetSubCostCategory(SubCostCategory subCostCategory)
        {
            if (subCostCategory != null)
            {
                base.SetSubCostCategory(subCostCategory);
                return;
            }
            // Matches the user's DefaultExpenseSubCostCategory number, and passes null if no
            // category has it.
            var defaultSubCostCategory = App.Data.CurrentUser.ExpenseSubCostCategories
                .FirstOrDefault(scc => scc.SubCostCategoryNumber == App.Data.CurrentUser.DefaultExpenseSubCostCategory);
            base.SetSubCostCategory(defaultSubCostCategory);
        }

        protected override void UserChanged(object sender, UserChangedEventArgs e)
        {
            // After a user change, the lists, the default pay code and sub cost category, and the
            // transaction are all reset for the new user.
            base.UserChanged(sender, e);
            UpdateItems();
            SetPayCode(null);
            SetSubCostCategory(null);
            ClearTransaction(false);
        }

        private void App_TimeExpense_ExpenseSelected(object sender, OpenTransactionEventArgs e)
        {
            if (e.OpenTransaction == null)
            {
                return;
            }
            // Another transaction opens only when nothing is being edited. Any other state keeps
            // the current entry and shows a warning.
            if (TransactionState == default(TransactionState) || TransactionState == TransactionState.View || TransactionState == TransactionState.New)
            {
                ClearTransaction(false);
                switch (e.OpenTransaction.OpenType)
                {
                    case OpenType.NewForDate:
                        TransactionDate = e.OpenTransaction.TransactionDate;
                        SetTransactionState();
                        break;
                    case OpenType.NewForProjectTaskDate:
                        TransactionDate = e.OpenTransaction.TransactionDate;
                        // The project and task arrive in a callback, so they are filled in after
                        // the date.
                        App.Data.GetProjectAndTask(e.OpenTransaction.ProjectId, e.OpenTransaction.TaskId, (project, task) =>
                        {
                            Project = project;
                            Task = task;
                        });
                        break;
                    case OpenType.OpenExisting:
                    case OpenType.OpenRejected:
                        ReasonMessage = e.OpenTransaction.ReasonMessage;
                        // Transaction number 0 is treated as an error rather than sent.
                        if (e.OpenTransaction.TransactionNumber != 0)
                        {
                            GetTransaction(e.OpenTransaction.TransactionNumber);
                        }
                        else
                        {
                            MessageWindow.Show("GetTransaction(): TransactionNumber = 0", "Error", Images.Alert);
                        }
                        break;
                }
                // Records where to go after saving, and refreshes SaveAndReturnCommand since its
                // availability may depend on ReturnTo.
                ReturnTo = e.OpenTransaction.ReturnTo;
                SaveAndReturnCommand.OnCanExecuteChanged();
            }
            else
            {
                MessageWindow.Show("Please save transaction", "Warning", Images.Warning);
            }
        }

        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            if (e.View == View.Main)
            {
                App.Current.TimeExpenseWebSuiteModule.ExpenseSelected -= App_TimeExpense_ExpenseSelected;
                App.Current.ViewDisposed -= App_ViewDisposed;
            }
        }

        private void GetExchangeRate()
        {
            // Needs a transaction, a non-blank currency and a date, and otherwise does nothing.
            if (CurrentTransaction == null || string.IsNullOrWhiteSpace(Currency) || TransactionDate == null)
            {
                return;
            }
            App.Data.GetExchangeRate(Currency, App.Data.CurrentUser.RateTypeId, TransactionDate.Value, exchangeRate =>
            {
                // A null rate, or a transaction cleared before the reply, leaves the stored rate
                // unchanged.
                if (exchangeRate != null && CurrentTransaction != null)
                {
                    CurrentTransaction.ExchangeRate = exchangeRate.Rate;
                    CurrentTransaction.ExchangeTableId = exchangeRate.ExchangeTableId;
                    CurrentTransaction.ExchangeDateTime = exchangeRate.ExchangeDateTime;
                    OnPropertyChanged("ExchangeRate");
                }
            });
        }

        private void GetProject(string projectId)
        {
            App.Data.GetProject(projectId, project =>
            {
                // A null project and one that disallows expenses both count as not found. Once
                // Project holds the result, the ProjectId getter returns the same id, so the
                // assignment below changes nothing.
                if (project?.ExpenseAllowed == true)
                {
                    Project = project;
                    ProjectId = project.ProjectId;
                    TaskId = string.Empty;
                    RemoveError(ViewModel.ProjectId, "Project ID not found or not allowed");
                    RemoveError(ViewModel.TaskId, "Must select a Project ID first");
                }
                else
                {
                    AddError(ViewModel.ProjectId, "Project ID not found or not allowed");
                }
                OnPropertyChanged(ViewModel.ProjectId);
                OnPropertyChanged(ViewModel.ProjectDescription);
            });
        }

        private void GetTask(string taskId)
        {
            App.Data.GetTask(Project, taskId, task =>
            {
                // A task is accepted only if it allows expenses, the same rule the project lookup
                // uses.
                if (task?.ExpenseAllowed == true)
                {
                    Task = task;
                    TaskId = task.TaskId;
                    RemoveError(ViewModel.TaskId, "Task ID not found or not allowed");
                }
                else
                {
                    AddError(ViewModel.TaskId, "Task ID not found or not allowed");
                }
                OnPropertyChanged(ViewModel.TaskId, true);
                OnPropertyChanged(ViewModel.TaskDescription, true);
            });
        }

        private void GetTransaction(int transactionNumber)
        {
            var request = new DataContracts.TimeExpense.GetTransactionRequest
            {
                Context = App.Data.GetEncryptedSessionContext(),
                TransactionNumber = transactionNumber
            };
            var userState = new AsyncUserState();
            var client = new ProjectCostServiceClient();
            client.TimeExpense_GetTransactionCompleted += (s, e) =>
            {
                client.CloseAsync(e.UserState);
                client = null;
                // The busy indicator is cleared on every reply, before the reply is checked.
                App.Current.NotBusy();
                if (App.LoggedIn && userState.IsCurrentContext() && ProjectCostServiceClient.CheckErrors(e))
                {
                    if (e.Result.Success)
                    {
                        var transaction = e.Result.Transaction;
                        SubCostCategory subCostCategory = App.Data.CurrentUser.ExpenseSubCostCategories.FirstOrDefault(scc => scc.SubCostCategoryNumber == transaction.SubCostCategory);
                        PayCode payCode = App.Data.CurrentUser.ExpensePayCodes.FirstOrDefault(p => p.PayCodeId.Equals(transaction.PayCodeId));
                        SetTransaction(transaction, e.Result.Project, e.Result.Task, subCostCategory, payCode, e.Result.PayCodeRates);
                        // The fields are set directly, not through the setters, so the loaded card
                        // name and tax id are not rewritten and no state change runs. The
                        // notifications follow by hand.
                        creditCardField = CreditCardItems.FirstOrDefault(c => c.CardName == transaction.CreditCardName);
                        purchaseTaxField = PurchaseTaxItems.FirstOrDefault(p => p.PurchaseTaxId == transaction.PurchaseTaxId);
                        OnPropertyChanged("CreditCard");
                        OnPropertyChanged("PurchaseTax");
                    }
                    else
                    {
                        MessageWindow.ShowResponseErrorMessage(e);
                    }
                }
            };
            client.TimeExpense_GetTransactionAsync(request, userState);
            App.Current.Busy();
        }

        private void UpdateItems()
        {
            PayCodeItems.Clear();
            foreach (DataContracts.PayCode p in App.Data.CurrentUser.ExpensePayCodes)
            {
                PayCodeItems.Add(p);
            }
            SubCostCategoryItems.Clear();
            foreach (DataContracts.SubCostCategory s in App.Data.CurrentUser.ExpenseSubCostCategories)
            {
                SubCostCategoryItems.Add(s);
            }
            CreditCardItems.Clear();
            // A blank card and a blank tax head their lists so that none can be chosen. The
            // currency list has no blank entry.
            CreditCardItems.Add(new CreditCard());
            foreach (var creditCard in App.Data.CurrentUser.CreditCards)
            {
                CreditCardItems.Add(creditCard);
            }
            CurrencyItems.Clear();
            foreach (var currency in App.Data.CurrentCompany.Currencies)
            {
                CurrencyItems.Add(currency.CurrencyId);
            }
            PurchaseTaxItems.Clear();
            PurchaseTaxItems.Add(new PurchaseTax());
            foreach (var purchaseTax in App.Data.CurrentUser.PurchaseTaxes)
            {
                PurchaseTaxItems.Add(purchaseTax);
            }
            // Only the base class's lists are raised here.
            OnPropertyChanged(ViewModel.PayCodeItems);
            OnPropertyChanged(ViewModel.SubCostCategoryItems);
        }
    }
}
