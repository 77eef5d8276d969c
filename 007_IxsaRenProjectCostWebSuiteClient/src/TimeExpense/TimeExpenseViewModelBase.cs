/*
 * Holds the state a Time or Expense entry screen binds to, and drives a transaction through entry,
 * saving and deleting. Setters write into the client Transaction through SetValue or a lookup
 * field, then call SetTransactionState(true), which moves New or Blank to Enter and View to Edit.
 * Amount setters also recompute the extended amounts. Every state assignment re-evaluates the
 * commands. Save fills the contract and sends it with changed attachments, blocking further saves
 * until the answer arrives. It then saves new attachments, notifies the module and clears for the
 * next entry, carrying over what the user's defaults select. Subclasses supply lookups, read-only
 * rules and the pay period check.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Shared.Extensions;
    using ContractTransaction = IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.Transaction;
    using PayCodeRates = IxsaRen.ProjectCost.WebSuite.DataContracts.PayCodeRates;
    using TransactionType = IxsaRen.ProjectCost.WebSuite.DataContracts.TransactionType;

    /// <summary>
    /// What the Time and Expense entry screens share: the transaction being entered or viewed, its project,
    /// task, pay code, sub cost category and amounts, the entry state (Blank, View, Edit, Enter, New), and
    /// saving (TimeExpense_SaveTransaction), deleting (TimeExpense_DeleteTransaction), attachments and the
    /// record note. Cost and billing extended amounts follow quantity times unit amount.
    /// </summary>
    public abstract class TimeExpenseViewModelBase : Observable
    {
        /// <summary>Property names raised and checked by the entry screens.</summary>
        public static class ViewModel
        {
            public const string BillingAmountsReadOnly = "BillingAmountsReadOnly";
            public const string BillingAmountsViewable = "BillingAmountsViewable";
            public const string BillingDescription = "BillingDescription";
            public const string BillingExtendedAmount = "BillingExtendedAmount";
            public const string BillingQuantity = "BillingQuantity";
            public const string BillingQuantityViewable = "BillingQuantityViewable";
            public const string BillingUnitAmount = "BillingUnitAmount";
            public const string CostAmountsReadOnly = "CostAmountsReadOnly";
            public const string CostExtendedAmount = "CostExtendedAmount";
            public const string CostQuantity = "CostQuantity";
            public const string CostUnitAmount = "CostUnitAmount";
            public const string PayCode = "PayCode";
            public const string PayCodeItems = "PayCodeItems";
            public const string ProjectDescription = "ProjectDescription";
            public const string ProjectId = "ProjectId";
            public const string SubCostCategory = "SubCostCategory";
            public const string SubCostCategoryItems = "SubCostCategoryItems";
            public const string TaskDescription = "TaskDescription";
            public const string TaskId = "TaskId";
            public const string TransactionDate = "TransactionDate";
            public const string TransactionDescription = "TransactionDescription";
            public const string TransactionReadOnly = "TransactionReadOnly";
            public const string TransactionState = "TransactionState";
        }

        private Transaction transactionField;
        private Project projectField;
        private Task taskField;
        private PayCode payCodeField;
        private SubCostCategory subCostCategoryField;
        private PayCodeRates payCodeRatesField;
        private TransactionState transactionStateField;
        /// <summary>
        /// Starts true so a screen whose date has not been checked is not treated as closed;
        /// SetTransaction sets it from the pay period check of the loaded date.
        /// </summary>
        private bool payPeriodOpenField = true;
        /// <summary>
        /// Guid.Empty means no save is in flight. Save stores the request id here and
        /// CanSaveTransaction refuses while it is set, so a second click cannot send the
        /// transaction again before the first answer.
        /// </summary>
        private Guid currentSaveRequest = Guid.Empty;

        protected TimeExpenseViewModelBase()
        {
            PayCodeItems = new ObservableCollection<PayCode>();
            SubCostCategoryItems = new ObservableCollection<SubCostCategory>();
            Attachments = new AttachmentsCollection();
            RecordNote = new RecordNote();

            // Save and delete availability comes from these predicates; RefreshCommands raises
            // CanExecuteChanged after every state assignment so the buttons follow.
            SaveCommand = new DelegateCommand(() => Save(SaveFollowUp.None), () => CanSaveTransaction);
            SaveAndNewCommand = new DelegateCommand(() => Save(SaveFollowUp.New), () => CanSaveTransaction);
            // Save-and-return is offered only when a screen to go back to has been set.
            SaveAndReturnCommand = new DelegateCommand(() => Save(SaveFollowUp.Return), () => CanSaveTransaction && ReturnTo != null);
            // Delete needs a saved transaction (number other than 0) that is not read-only.
            DeleteCommand = new DelegateCommand(DeleteCommandExecute, () => TransactionNumber != 0 && !TransactionReadOnly);
            NewCommand = new DelegateCommand(() => ClearTransaction(true));
            LookupProjectCommand = new DelegateCommand(LookupProjectCommandExecute, () => !TransactionReadOnly);
            LookupTaskCommand = new DelegateCommand(LookupTaskCommandExecute, () => !TransactionReadOnly);
            AttachmentsCommand = new DelegateCommand(AttachmentsCommandExecute);
            RecordNoteCommand = new DelegateCommand(RecordNoteCommandExecute);

            // QueryUnsavedChanges lets App.Data ask this screen whether it holds pending edits;
            // UserChanged drops the return target.
            App.Data.UserChanged += UserChanged;
            App.Data.QueryUnsavedChanges += Data_QueryUnsavedChanges;
        }

        public event EventHandler<MoveFocusEventArgs> MoveFocus;

        #region Commands

        public DelegateCommand AttachmentsCommand { get; private set; }

        public DelegateCommand DeleteCommand { get; private set; }

        public DelegateCommand LookupProjectCommand { get; private set; }

        public DelegateCommand LookupTaskCommand { get; private set; }

        public DelegateCommand NewCommand { get; private set; }

        public DelegateCommand RecordNoteCommand { get; private set; }

        public DelegateCommand SaveAndNewCommand { get; private set; }

        public DelegateCommand SaveAndReturnCommand { get; private set; }

        public DelegateCommand SaveCommand { get; private set; }

        #endregion

        #region Screen state

        public abstract bool BillingAmountsReadOnly { get; }

        public abstract bool BillingAmountsViewable { get; }

        public abstract bool BillingQuantityViewable { get; }

        public abstract bool CostAmountsReadOnly { get; }

        public abstract bool CostAmountsViewable { get; }

        /// <summary>Changed or new, free of errors, open for its date, and not read-only.</summary>
        public virtual bool CanSaveTransaction
        {
            get
            {
                // Only Edit or Enter can save, so a freshly cleared New entry or a viewed one
                // stays unsaveable until a value changes. A project and a task are also required,
                // and no save may be pending.
                return (TransactionState == TransactionState.Edit || TransactionState == TransactionState.Enter)
                    && !HasErrors && !TransactionReadOnly && PayPeriodOpen
                    && Project != null && Task != null && currentSaveRequest == Guid.Empty;
            }
        }

        /// <summary>Approved, submitted-and-closed or out-of-period transactions are shown read-only.</summary>
        public virtual bool TransactionReadOnly
        {
            get
            {
                // An unsaved transaction (number 0) is never read-only. A saved one is read-only
                // when it is no longer open or when either its cost or its billing is approved.
                return transactionField != null && TransactionNumber != 0
                    && (!transactionField.IsOpen || transactionField.CostIsApproved || transactionField.BillingIsApproved);
            }
        }

        public TransactionState TransactionState
        {
            get { return transactionStateField; }
            private set
            {
                if (value != transactionStateField)
                {
                    transactionStateField = value;
                    OnPropertyChanged(ViewModel.TransactionState);
                }
                // Runs even when the value is unchanged, so assigning the current state doubles as
                // a way to re-evaluate the commands.
                RefreshCommands();
            }
        }

        public bool PayPeriodOpen
        {
            get { return payPeriodOpenField; }
            protected set
            {
                if (value != payPeriodOpenField)
                {
                    payPeriodOpenField = value;
                    OnPropertyChanged("PayPeriodOpen");
                }
            }
        }

        public bool PayCodeRatesEditable
        {
            // With no rates loaded, the rate fields stay editable.
            get { return PayCodeRates == null || PayCodeRates.Editable; }
        }

        public TabView? ReturnTo { get; protected set; }

        public DataContracts.ReasonMessage ReasonMessage { get; protected set; }

        public int RespondToMessageNumber
        {
            // A reason message on screen takes precedence over the number stored on the
            // transaction; with neither present the result is 0.
            get { return ReasonMessage?.RespondToMessageNumber ?? transactionField?.RespondToMessageNumber ?? 0; }
        }

        public abstract int UnitDecimalPlaces { get; }

        protected abstract TransactionType TransactionType { get; }

        #endregion

        #region Transaction values

        public ObservableCollection<PayCode> PayCodeItems { get; private set; }

        public ObservableCollection<SubCostCategory> SubCostCategoryItems { get; private set; }

        public AttachmentsCollection Attachments { get; private set; }

        public RecordNote RecordNote { get; private set; }

        public int TransactionNumber
        {
            get { return transactionField?.TransactionNumber ?? 0; }
        }

        public string TransactionNumberDisplay
        {
            get { return transactionField?.TransactionNumberDisplay; }
        }

        public Project Project
        {
            get { return projectField; }
            set
            {
                if (value != projectField)
                {
                    projectField = value;
                    // ProjectId and ProjectDescription derive from Project, so both are raised
                    // before the change moves the entry state.
                    OnPropertyChanged("Project");
                    OnPropertyChanged(ViewModel.ProjectId);
                    OnPropertyChanged(ViewModel.ProjectDescription);
                    SetTransactionState(true);
                }
            }
        }

        public string ProjectDescription
        {
            get { return Project?.ProjectDescription ?? string.Empty; }
        }

        public abstract string ProjectId { get; set; }

        public virtual Task Task
        {
            get { return taskField; }
            protected set
            {
                if (value != taskField)
                {
                    taskField = value;
                    OnPropertyChanged("Task");
                    OnPropertyChanged(ViewModel.TaskId);
                    OnPropertyChanged(ViewModel.TaskDescription);
                    SetTransactionState(true);
                }
            }
        }

        public string TaskDescription
        {
            get { return Task?.TaskDescription ?? string.Empty; }
        }

        public abstract string TaskId { get; set; }

        public virtual PayCode PayCode
        {
            get { return payCodeField; }
            set
            {
                if (value != payCodeField)
                {
                    payCodeField = value;
                    OnPropertyChanged(ViewModel.PayCode);
                    SetTransactionState(true);
                }
            }
        }

        public virtual PayCodeRates PayCodeRates
        {
            get { return payCodeRatesField; }
            set
            {
                // Unlike the other setters, this one assigns and raises even when the value is
                // unchanged, so reassigning the same rates applies them again.
                payCodeRatesField = value;
                OnPropertyChanged("PayCodeRates");
                OnPropertyChanged("PayCodeRatesEditable");
                // Rates fill the unit amounts only for an unsaved entry, leaving a saved
                // transaction's stored amounts alone. Those setters go through SetValue, so
                // filling them also moves the state to Enter and recomputes the extended amounts.
                // The billing rate is the markup of the cost rate when UseMarkup is set, otherwise
                // BillingRate.
                if (value != null && value.RateFound && TransactionNumber == 0)
                {
                    CostUnitAmount = value.CostRate;
                    BillingUnitAmount = value.UseMarkup ? value.Markup(value.CostRate) : value.BillingRate;
                }
            }
        }

        public SubCostCategory SubCostCategory
        {
            get { return subCostCategoryField; }
            set
            {
                if (value != subCostCategoryField)
                {
                    subCostCategoryField = value;
                    OnPropertyChanged(ViewModel.SubCostCategory);
                    SetTransactionState(true);
                }
            }
        }

        public virtual DateTime? TransactionDate
        {
            // DateTime.MinValue in the transaction means no date: the getter maps it to null and
            // the setter maps null back to it.
            get { return transactionField == null || transactionField.TransactionDate == DateTime.MinValue ? (DateTime?)null : transactionField.TransactionDate; }
            set
            {
                var date = value ?? DateTime.MinValue;
                if (transactionField != null && date != transactionField.TransactionDate)
                {
                    transactionField.TransactionDate = date;
                    OnPropertyChanged(ViewModel.TransactionDate);
                    SetTransactionState(true);
                }
            }
        }

        public string TransactionDescription
        {
            get { return transactionField?.TransactionDescription; }
            set { SetValue(value, t => t.TransactionDescription, (t, v) => t.TransactionDescription = v, ViewModel.TransactionDescription); }
        }

        public string BillingDescription
        {
            get { return transactionField?.BillingDescription; }
            set { SetValue(value, t => t.BillingDescription, (t, v) => t.BillingDescription = v, ViewModel.BillingDescription); }
        }

        public virtual decimal CostQuantity
        {
            get { return transactionField?.CostQuantity ?? 0m; }
            set
            {
                // UpdateExtendedAmounts runs even when SetValue made no change; it raises only
                // when a computed amount differs.
                SetValue(value, t => t.CostQuantity, (t, v) => t.CostQuantity = v, ViewModel.CostQuantity);
                UpdateExtendedAmounts();
            }
        }

        public decimal CostUnitAmount
        {
            get { return transactionField?.CostUnitAmount ?? 0m; }
            set
            {
                SetValue(value, t => t.CostUnitAmount, (t, v) => t.CostUnitAmount = v, ViewModel.CostUnitAmount);
                UpdateExtendedAmounts();
            }
        }

        public decimal CostExtendedAmount
        {
            get { return transactionField?.CostExtendedAmount ?? 0m; }
        }

        public decimal BillingQuantity
        {
            get { return transactionField?.BillingQuantity ?? 0m; }
            set
            {
                SetValue(value, t => t.BillingQuantity, (t, v) => t.BillingQuantity = v, ViewModel.BillingQuantity);
                UpdateExtendedAmounts();
            }
        }

        public decimal BillingUnitAmount
        {
            get { return transactionField?.BillingUnitAmount ?? 0m; }
            set
            {
                SetValue(value, t => t.BillingUnitAmount, (t, v) => t.BillingUnitAmount = v, ViewModel.BillingUnitAmount);
                UpdateExtendedAmounts();
            }
        }

        public decimal BillingExtendedAmount
        {
            get { return transactionField?.BillingExtendedAmount ?? 0m; }
        }

        public decimal PayrollQuantity
        {
            get { return transactionField?.PayrollQuantity ?? 0m; }
            // PayrollQuantity has no ViewModel constant, so its name is passed as a literal.
            set { SetValue(value, t => t.PayrollQuantity, (t, v) => t.PayrollQuantity = v, "PayrollQuantity"); }
        }

        /// <summary>The client transaction being entered (the save request sends its contract).</summary>
        protected Transaction CurrentTransaction
        {
            get { return transactionField; }
        }

        #endregion

        #region Entry state

        /// <summary>Starts a blank transaction of this screen's type.</summary>
        protected void CreateNewTransaction()
        {
            transactionField = new Transaction(TransactionType);
        }

        /// <summary>Works out the entry state from the transaction: Blank, New, View or Edit.</summary>
        protected void SetTransactionState()
        {
            if (transactionField == null)
            {
                TransactionState = TransactionState.Blank;
            }
            else if (TransactionNumber == 0)
            {
                // A new entry counts as Enter once a project or task is set, which
                // CanSaveTransaction needs; with neither set it is New.
                TransactionState = Project == null && Task == null ? TransactionState.New : TransactionState.Enter;
            }
            else
            {
                TransactionState = TransactionState.View;
            }
        }

        /// <summary>
        /// Called when a value changes: a change moves a new entry to Enter and a viewed one to Edit; without
        /// a change the state is worked out again.
        /// </summary>
        protected void SetTransactionState(bool changed)
        {
            if (!changed)
            {
                RefreshCommands();
                return;
            }
            // Blank counts as new here, so typing after a plain clear also reaches Enter. Enter
            // and Edit stay as they are and only refresh the commands.
            if (TransactionState == TransactionState.New || TransactionState == TransactionState.Blank)
            {
                TransactionState = TransactionState.Enter;
            }
            else if (TransactionState == TransactionState.View)
            {
                TransactionState = TransactionState.Edit;
            }
            else
            {
                RefreshCommands();
            }
        }

        protected void SetTransactionStateToNew()
        {
            TransactionState = TransactionState.New;
        }

        /// <summary>Empties the screen; <paramref name="newTransaction"/> starts a new entry with the defaults.</summary>
        protected virtual void ClearTransaction(bool newTransaction)
        {
            // carryOver is null when clearing without starting a new entry, or when the user has
            // no time and expense defaults; in both cases nothing from the previous entry is kept.
            var carryOver = newTransaction ? SaveAndNewCarryOver : null;
            // The previous values are captured first, because CreateNewTransaction and the field
            // resets below replace them.
            var previous = transactionField;
            var previousProject = projectField;
            var previousTask = taskField;
            var previousPayCode = payCodeField;
            var previousSubCostCategory = subCostCategoryField;

            CreateNewTransaction();
            // Backing fields are reset directly rather than through the setters. This keeps
            // SetTransactionState(true) from moving the cleared screen to Enter; the state is
            // assigned explicitly at the end.
            projectField = null;
            taskField = null;
            payCodeRatesField = null;
            ReasonMessage = null;
            Attachments.Clear();
            RecordNote.Clear();
            RemoveErrors();
            SetPayCode(null);
            SetSubCostCategory(null);

            if (previous != null && carryOver != null)
            {
                transactionField.TransactionDate = previous.TransactionDate;
                // The task is carried only when its project is carried as well.
                if (carryOver.SaveAndNewProject)
                {
                    projectField = previousProject;
                    if (carryOver.SaveAndNewTask)
                    {
                        taskField = previousTask;
                    }
                }
                if (carryOver.SaveAndNewPayCode && previousPayCode != null)
                {
                    SetPayCode(previousPayCode);
                }
                if (carryOver.SaveAndNewSubCostCategory && previousSubCostCategory != null)
                {
                    SetSubCostCategory(previousSubCostCategory);
                }
                if (carryOver.SaveAndNewTransactionDescription)
                {
                    transactionField.TransactionDescription = previous.TransactionDescription;
                }
                if (carryOver.SaveAndNewBillingDescription)
                {
                    transactionField.BillingDescription = previous.BillingDescription;
                }
                // Runs after the shared fields, so subclasses add their own carried values to the
                // already prepared new transaction.
                CarryOver(previous, carryOver);
            }

            if (newTransaction)
            {
                // Even with a carried project or task the state is New, so nothing can be saved
                // until the user changes a value.
                SetTransactionStateToNew();
            }
            else
            {
                TransactionState = TransactionState.Blank;
            }
        }

        /// <summary>Expense screens carry their own fields (currency, credit card, purchase tax) into the next entry.</summary>
        protected virtual void CarryOver(Transaction previous, DataContracts.UserDefaults.TimeExpenseClass carryOver)
        {
        }

        /// <summary>Shows a transaction read from the server (TimeExpense_GetTransaction).</summary>
        protected void SetTransaction(ContractTransaction transaction, DataContracts.Project project, DataContracts.Task task, SubCostCategory subCostCategory, PayCode payCode, PayCodeRates payCodeRates)
        {
            // Fields are assigned directly, without their setters, and the single
            // OnPropertyChanged(null) below then refreshes every binding at once.
            transactionField = new Transaction(transaction);
            projectField = project == null ? null : new Project(project);
            taskField = task == null ? null : new Task(task);
            payCodeField = payCode;
            subCostCategoryField = subCostCategory;
            payCodeRatesField = payCodeRates;
            RemoveErrors();
            Attachments.Clear();
            Attachments.AttachmentsState = transaction.HasAttachment ? AttachmentsState.Exists : AttachmentsState.None;
            RecordNote.Clear();
            RecordNote.TransactionNumber = transaction.TransactionNumber;
            RecordNote.NoteState = transaction.HasNote ? RecordNoteState.Exists : RecordNoteState.None;
            // Checked against the loaded transaction's own date; ValidateTransactionDate below
            // relies on the result.
            PayPeriodOpen = IsPayPeriodOpenForDate(transaction.TransactionDate);
            TransactionState = TransactionState.View;
            // A null property name is the INotifyPropertyChanged convention for all properties
            // having changed.
            OnPropertyChanged((string)null);
            // Runs last because it depends on PayPeriodOpen and TransactionReadOnly, both set from
            // the new transaction above.
            ValidateTransactionDate();
        }

        protected abstract bool IsPayPeriodOpenForDate(DateTime transactionDate);

        protected virtual void ValidateTransactionDate()
        {
            // Read-only transactions get no closed-date error. SetTransactionState(false)
            // afterwards re-evaluates the commands, because HasErrors may have changed.
            if (!TransactionReadOnly && !PayPeriodOpen)
            {
                AddError(ViewModel.TransactionDate, "This date is closed");
            }
            else
            {
                RemoveError(ViewModel.TransactionDate, "This date is closed");
            }
            SetTransactionState(false);
        }

        protected virtual void SetPayCode(PayCode payCode)
        {
            // Unlike the PayCode setter, this does not call SetTransactionState, so a value set
            // here does not move the entry state.
            payCodeField = payCode;
            OnPropertyChanged(ViewModel.PayCode);
        }

        protected virtual void SetSubCostCategory(SubCostCategory subCostCategory)
        {
            subCostCategoryField = subCostCategory;
            OnPropertyChanged(ViewModel.SubCostCategory);
        }

        protected virtual void UserChanged(object sender, UserChangedEventArgs e)
        {
            ReturnTo = null;
        }

        protected abstract void LookupProjectCommandExecute();

        protected abstract void LookupTaskCommandExecute();

        protected void OnMoveFocus(string propertyName, bool nextControl)
        {
            MoveFocus?.Invoke(this, new MoveFocusEventArgs(propertyName, nextControl));
        }

        /// <summary>Asks the server for the pay code's rates on the task and date; <paramref name="callback"/> gets them.</summary>
        protected void GetPayCodeRates(Action<PayCodeRates> callback)
        {
            // With any input missing, the rates are cleared and the callback gets null
            // immediately. Otherwise both happen when App.Data answers, and setting PayCodeRates
            // fills the unit amounts of an unsaved entry.
            if (Task == null || PayCode == null || TransactionDate == null)
            {
                PayCodeRates = null;
                callback?.Invoke(null);
                return;
            }
            App.Data.GetPayCodeRates(TransactionType, Task, PayCode, TransactionDate.Value, rates =>
            {
                PayCodeRates = rates;
                callback?.Invoke(rates);
            });
        }

        /// <summary>A new entry takes the task's default descriptions when it has none of its own.</summary>
        protected void GetDefaultBillingDescription()
        {
            // Only unsaved entries take defaults, and only into empty fields, so typed text is
            // kept. Assigning through the setters moves the state to Enter.
            if (Task == null || TransactionNumber != 0)
            {
                return;
            }
            if (string.IsNullOrEmpty(BillingDescription) && !string.IsNullOrEmpty(Task.DefaultBillingDescription))
            {
                BillingDescription = Task.DefaultBillingDescription;
            }
            if (string.IsNullOrEmpty(TransactionDescription) && !string.IsNullOrEmpty(Task.DefaultTransactionDescription))
            {
                TransactionDescription = Task.DefaultTransactionDescription;
            }
        }

        /// <summary>Fills the contract with the screen's values before it is sent.</summary>
        protected virtual void FillTransaction(ContractTransaction transaction)
        {
            transaction.TransactionType = TransactionType;
            // Missing lookups are sent as empty ids or 0 rather than null.
            transaction.ProjectId = Project?.ProjectId ?? string.Empty;
            transaction.TaskId = Task?.TaskId ?? string.Empty;
            transaction.TaskNumber = Task?.TaskNumber ?? 0;
            transaction.PayCodeId = PayCode?.PayCodeId ?? string.Empty;
            transaction.SubCostCategory = SubCostCategory?.SubCostCategoryNumber ?? 0;
            transaction.RespondToMessageNumber = RespondToMessageNumber;
            transaction.SubmittedDateTime = DateTime.Now.ToUnspecifiedKind();
            // An unchanged note sends None. A changed note marked Deleted sends Delete, and any
            // other change sends Save with the current text.
            transaction.RecordNote = new DataContracts.RecordNote
            {
                NoteOperation = !RecordNote.IsChanged ? DataContracts.NoteOperation.None
                    : RecordNote.NoteState == RecordNoteState.Deleted ? DataContracts.NoteOperation.Delete : DataContracts.NoteOperation.Save,
                NoteText = RecordNote.NoteText
            };
        }

        #endregion

        #region Save and delete

        private enum SaveFollowUp
        {
            None,
            New,
            Return
        }

        /// <summary>
        /// Null when nobody is logged in or the user has no defaults; ClearTransaction then carries
        /// nothing over.
        /// </summary>
        private DataContracts.UserDefaults.TimeExpenseClass SaveAndNewCarryOver
        {
            get { return App.Data.LoginUser?.UserDefaults?.TimeExpenseDefaults; }
        }

        private void Save(SaveFollowUp followUp)
        {
            // Guards direct calls as well as the command buttons.
            if (!CanSaveTransaction)
            {
                return;
            }
            // The contract sent is the screen's current transaction, completed by FillTransaction
            // with the lookup ids, message number, timestamp and note operation.
            ContractTransaction transaction = transactionField;
            FillTransaction(transaction);
            var request = new DataContracts.TimeExpense.SaveTransactionRequest
            {
                Context = App.Data.GetEncryptedSessionContext(),
                Transaction = transaction,
                ChangedAttachments = new DataContracts.ChangedAttachmentCollection(),
                UseDefaultValues = false
            };
            // Only attachments already stored on the server go in the request, as updates or
            // deletes. Newly added ones are saved after a successful answer, against the
            // transaction number the server returns.
            foreach (var attachment in Attachments.Where(a => !a.Added && (a.Removed || a.Updated)))
            {
                request.ChangedAttachments.Add(new DataContracts.ChangedAttachment
                {
                    AttachmentNumber = attachment.Number,
                    Comment = attachment.Comment,
                    Name = attachment.Name,
                    ChangeType = attachment.Removed ? DataContracts.AttachmentChangeType.Delete : DataContracts.AttachmentChangeType.Update
                });
            }

            var userState = new AsyncUserState();
            // Marks the save as in flight; CanSaveTransaction now returns false, and the
            // RefreshCommands call after sending disables the save buttons.
            currentSaveRequest = userState.CurrentRequest;
            // Captured now because AfterSave's ClearTransaction replaces the transaction, yet the
            // date is still needed for the module notification and for returning to the Week or
            // Day tab.
            var savedDate = transaction.TransactionDate;
            var client = new ProjectCostServiceClient();
            client.TimeExpense_SaveTransactionCompleted += (s, e) =>
            {
                client.CloseAsync(e.UserState);
                client = null;
                App.Current.NotBusy();
                // An answer that is not for the current request, or that fails the login or error
                // checks, only clears the pending marker in the else branch. Saving is therefore
                // re-enabled either way.
                if (App.LoggedIn && userState.IsCurrentContext(currentSaveRequest) && ProjectCostServiceClient.CheckErrors(e))
                {
                    currentSaveRequest = Guid.Empty;
                    if (e.Result.Success)
                    {
                        // e.Result.TransactionNumber ties the added attachments to the saved
                        // transaction, including one that had number 0 before this save.
                        var added = Attachments.Where(a => a.Added).ToList();
                        if (added.Count > 0)
                        {
                            var saveAttachments = new SaveAttachments();
                            saveAttachments.Add(e.Result.TransactionNumber, added);
                            saveAttachments.Save();
                        }
                        App.Current.TimeExpenseWebSuiteModule.OnTransactionChanged(this, savedDate);
                        if (e.Result.HasStatementTransactions)
                        {
                            App.Current.TimeExpenseWebSuiteModule.OnHasStatementsChanged(this, true);
                        }
                        AfterSave(followUp, savedDate);
                    }
                    else
                    {
                        MessageWindow.ShowResponseErrorMessage(e);
                    }
                }
                else
                {
                    currentSaveRequest = Guid.Empty;
                }
                // Re-enables the save buttons now that the pending marker is cleared.
                RefreshCommands();
            };
            client.TimeExpense_SaveTransactionAsync(request, userState);
            RefreshCommands();
            // The busy indicator is cleared by NotBusy at the start of the completion handler,
            // whatever the outcome.
            App.Current.Busy("Saving...");
        }

        private void AfterSave(SaveFollowUp followUp, DateTime savedDate)
        {
            // ReturnTo is read before ClearTransaction, which subclasses may override, and is
            // cleared only when actually returning. A plain Save or Save-and-new keeps it.
            var returnTo = ReturnTo;
            ClearTransaction(true);
            if (followUp == SaveFollowUp.Return && returnTo != null)
            {
                ReturnTo = null;
                var module = App.Current.TimeExpenseWebSuiteModule;
                switch (returnTo.Value)
                {
                    case TabView.Month:
                        // The Month, Submit, Statements and Reports tabs open without a date; Week
                        // and Day open at the saved transaction's date.
                        module.OnMonthSelected(this);
                        break;
                    case TabView.Week:
                        module.OnWeekSelected(this, savedDate);
                        break;
                    case TabView.Day:
                        module.OnDaySelected(this, savedDate);
                        break;
                    case TabView.Submit:
                        module.OnSubmitSelected(this);
                        break;
                    case TabView.Rejections:
                        module.OnRejectionsSelected(this, null);
                        break;
                    case TabView.Statements:
                        module.OnStatementsSelected(this);
                        break;
                    case TabView.Reports:
                        module.OnReportsSelected(this);
                        break;
                }
            }
        }

        private void DeleteCommandExecute()
        {
            // Guards direct calls so only a saved, editable transaction reaches the confirmation.
            if (!DeleteCommand.CanExecute())
            {
                return;
            }
            Action<object> confirmed = answer =>
            {
                // Only the Delete button passes true; Cancel passes null, and any answer other
                // than true stops here.
                if ((answer as bool?) != true)
                {
                    return;
                }
                // Captured before the request so the module can refresh that date after
                // ClearTransaction has reset the screen.
                var transactionDate = transactionField.TransactionDate;
                var request = new DataContracts.TimeExpense.DeleteTransactionRequest
                {
                    Context = App.Data.GetEncryptedSessionContext(),
                    TransactionNumber = TransactionNumber,
                    RespondToMessageNumber = RespondToMessageNumber,
                    ReasonCodeId = transactionField.ReasonCodeId ?? string.Empty,
                    ReasonNote = transactionField.ReasonNote ?? string.Empty
                };
                var userState = new AsyncUserState();
                var client = new ProjectCostServiceClient();
                client.TimeExpense_DeleteTransactionCompleted += (s, e) =>
                {
                    client.CloseAsync(e.UserState);
                    client = null;
                    App.Current.NotBusy();
                    if (App.LoggedIn && userState.IsCurrentContext() && ProjectCostServiceClient.CheckErrors(e))
                    {
                        if (e.Result.Success)
                        {
                            App.Current.TimeExpenseWebSuiteModule.OnTransactionChanged(this, transactionDate);
                            ClearTransaction(true);
                        }
                        else
                        {
                            MessageWindow.ShowResponseErrorMessage(e);
                        }
                    }
                };
                client.TimeExpense_DeleteTransactionAsync(request, userState);
                App.Current.Busy("Deleting...");
            };
            MessageWindow.Show("Delete this transaction?", "Confirm", Images.Warning, confirmed, new MessageWindowItem("Delete", true), new MessageWindowItem("Cancel", null));
        }

        private void AttachmentsCommandExecute()
        {
            // The window edits the shared Attachments collection; the entry state moves only if
            // something actually changed.
            AttachmentsWindow.Show(Attachments, TransactionNumber, TransactionReadOnly, attachments =>
            {
                OnPropertyChanged("Attachments");
                if (Attachments.IsChanged)
                {
                    SetTransactionState(true);
                }
            });
        }

        private void RecordNoteCommandExecute()
        {
            RecordNoteWindow.Show(RecordNote, TransactionReadOnly, note =>
            {
                OnPropertyChanged("RecordNote");
                if (RecordNote.IsChanged)
                {
                    SetTransactionState(true);
                }
            });
        }

        private void Data_QueryUnsavedChanges(object sender, QueryUnsavedChangesEventArgs e)
        {
            // Only sets true and never false, so one screen with pending edits is enough for the
            // answer to be yes when several handlers reply.
            if (TransactionState == TransactionState.Edit || TransactionState == TransactionState.Enter)
            {
                e.UnsavedChanges = true;
            }
        }

        #endregion

        private void SetValue<T>(T value, Func<Transaction, T> get, Action<Transaction, T> set, string propertyName)
        {
            // A missing transaction or an equal value makes this a no-op, so rebinding an
            // unchanged value does not move a viewed transaction to Edit.
            if (transactionField == null || EqualityComparer<T>.Default.Equals(get(transactionField), value))
            {
                return;
            }
            set(transactionField, value);
            OnPropertyChanged(propertyName);
            SetTransactionState(true);
        }

        /// <summary>Extended amounts are quantity times unit amount, rounded to two places.</summary>
        private void UpdateExtendedAmounts()
        {
            if (transactionField == null)
            {
                return;
            }
            // Midpoints round away from zero. A quantity of 2.5 at 0.05 gives 0.125, stored as
            // 0.13 where banker's rounding would give 0.12. A quantity of 7.5 at 12.345 gives
            // 92.5875, stored as 92.59.
            var cost = Math.Round(transactionField.CostQuantity * transactionField.CostUnitAmount, 2, MidpointRounding.AwayFromZero);
            var billing = Math.Round(transactionField.BillingQuantity * transactionField.BillingUnitAmount, 2, MidpointRounding.AwayFromZero);
            // Each amount is written and raised only when it differs, so repeated recomputation
            // raises no extra notifications.
            if (cost != transactionField.CostExtendedAmount)
            {
                transactionField.CostExtendedAmount = cost;
                OnPropertyChanged(ViewModel.CostExtendedAmount);
            }
            if (billing != transactionField.BillingExtendedAmount)
            {
                transactionField.BillingExtendedAmount = billing;
                OnPropertyChanged(ViewModel.BillingExtendedAmount);
            }
        }

        private void RefreshCommands()
        {
            SaveCommand?.OnCanExecuteChanged();
            SaveAndNewCommand?.OnCanExecuteChanged();
            SaveAndReturnCommand?.OnCanExecuteChanged();
            DeleteCommand?.OnCanExecuteChanged();
            // Also raises CanSaveTransaction, so anything bound to it updates together with the
            // buttons.
            OnPropertyChanged("CanSaveTransaction");
        }
    }
}
