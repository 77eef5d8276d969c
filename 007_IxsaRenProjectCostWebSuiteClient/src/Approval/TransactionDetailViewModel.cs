/*
 * Wraps one approval transaction so an approval detail view can bind to it, using a fixed view
 * type and company, user and system settings read from App.Data. Most properties read through to
 * the wrapped transaction and fall back to false, zero or an empty string when none is set;
 * setters write back only when the value differs, and the approval-state flags also require
 * Editable. Setting Transaction moves the PropertyChanged and ErrorsChanged subscriptions from the
 * old object to the new one. Changes reported by the transaction are re-raised under this class's
 * property names, command availability is refreshed, and the reason is cleared when it stops being
 * enabled. Handlers on App.Data and App.Current are attached in the constructor and removed once
 * the main view is disposed.
 */
using System;
using System.Collections;
using IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{
    public class TransactionDetailViewModel : Observable
    {
        /// <summary>
        /// Raised through OnMoveFocus so a listening view can move keyboard focus to the control
        /// bound to a named property.
        /// </summary>
        public event EventHandler<MoveFocusEventArgs> MoveFocus;
        /// <summary>
        /// Backing field for Transaction; assign through the property so the event handlers move
        /// with the value.
        /// </summary>
        private TransactionViewModel transactionField;
        /// <summary>
        /// Fixed at construction; it selects the rule behind BillingUnapproveType and
        /// CostUnapproveType.
        /// </summary>
        private readonly ViewType viewType;

        public TransactionDetailViewModel(ViewType viewType)
        {
            this.viewType = viewType;
            // Each command pairs an execute method with a can-execute predicate from the Command
            // Methods region, and each execute method checks its predicate again before acting.
            LookupReasonCommand = new DelegateCommand(LookupReasonCommandExecute, LookupReasonCommandCanExecute);
            OpenAttachmentsCommand = new DelegateCommand(OpenAttachmentsCommandExecute, OpenAttachmentsCommandCanExecute);
            OpenNoteCommand = new DelegateCommand(OpenNoteCommandExecute, OpenNoteCommandCanExecute);
            UndoChangesCommand = new DelegateCommand(UndoChangesCommandExecute, UndoChangesCommandCanExecute);

            // These handlers are attached to application-level objects, which keep a reference to
            // this instance until App_ViewDisposed removes them.
            App.Data.DisplayByChanged += Data_DisplayByChanged;
            App.Current.ViewDisposed += App_ViewDisposed;

            // Raises a change notification with no explicit property name once the commands and
            // subscriptions exist.
            OnPropertyChanged();
        }

        /// <summary>
        /// Detaches both application-level handlers, including itself, when the disposed view is
        /// View.Main; any other view leaves them attached.
        /// </summary>
        private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
        {
            if (e.View != View.Main) return;

            App.Data.DisplayByChanged -= Data_DisplayByChanged;
            App.Current.ViewDisposed -= App_ViewDisposed;
        }

        /// <summary>
        /// Pushes the new display mode into the wrapped transaction, if there is one, and then
        /// raises a refresh notification so bound values are read again.
        /// </summary>
        private void Data_DisplayByChanged(object sender, DisplayByChangedEventArgs e)
        {
            if (Transaction != null) Transaction.DisplayBy = e.NewDisplayBy;
            OnPropertyChanged();
        }

        #region Command Properties
        public DelegateCommand LookupReasonCommand { get; private set; }

        public DelegateCommand OpenAttachmentsCommand { get; private set; }

        public DelegateCommand OpenNoteCommand { get; private set; }

        public DelegateCommand UndoChangesCommand { get; private set; }
        #endregion

        #region Properties
        /// <summary>
        /// Company setting that BillingUnitAmountReadOnly and BillingExtendedAmountReadOnly read.
        /// </summary>
        public bool ApproverAllowRateEdit
        {
            get { return App.Data.CurrentLoginUserCompany.ApprovalTimeAmountsEditable; }
        }

        /// <summary>
        /// Expense transactions always show billing amounts; any other type needs the company
        /// setting.
        /// </summary>
        public bool BillingAmountsViewable
        {
            get { return TransactionType == TransactionType.Expense || App.Data.CurrentLoginUserCompany.ApprovalTimeBillingAmountsViewable; }
        }

        /// <summary>
        /// With no transaction this returns true, so approval controls are enabled while empty;
        /// with a transaction it needs Editable and the transaction's own permission.
        /// </summary>
        public bool BillingApprovalEnabled
        {
            get
            {
                if (Transaction == null) return true;

                return Editable && Transaction.CanChangeBillingApprovalState;
            }
        }

        public bool BillingApproved
        {
            get { return Transaction?.BillingApproved ?? false; }
            set
            {
                // Skips the write when nothing changes or the transaction is not editable, so a
                // bound control cannot move an approval flag on a locked transaction.
                if (Transaction != null && value != Transaction.BillingApproved && Editable)
                    Transaction.BillingApproved = value;
            }
        }

        public string BillingDescription
        {
            get { return Transaction?.BillingDescription ?? string.Empty; }
            // The text setters check only for a transaction and a changed value, not Editable.
            set
            {
                if (Transaction != null && value != Transaction.BillingDescription)
                    Transaction.BillingDescription = value;
            }
        }

        public bool BillingEditable
        {
            get { return Transaction?.BillingEditable ?? false; }
        }

        public bool BillingExcluded
        {
            get { return Transaction?.BillingExcluded ?? false; }
            set
            {
                if (Transaction != null && value != Transaction.BillingExcluded && Editable)
                    Transaction.BillingExcluded = value;
            }
        }

        /// <summary>
        /// Excluding from billing is allowed until billing is Completed; with no transaction it is
        /// disabled.
        /// </summary>
        public bool BillingExcludeEnabled
        {
            get
            {
                if (Transaction == null) return false;

                return Transaction.BillingWorkflowStatus != WorkflowStatus.Completed;
            }
        }

        public decimal BillingExtendedAmount
        {
            get { return Transaction?.BillingExtendedAmount ?? decimal.Zero; }
            // Compares against the wrapper getter, which already resolved the null case; amount
            // setters do not check Editable.
            set
            {
                if (Transaction != null && value != BillingExtendedAmount)
                    Transaction.BillingExtendedAmount = value;
            }
        }

        /// <summary>
        /// The last term requires an expense, so the rate-edit setting cannot change the result:
        /// only an expense transaction with BillingEditable true is writable. A time transaction is
        /// read-only here even when ApproverAllowRateEdit is true.
        /// </summary>
        public bool BillingExtendedAmountReadOnly
        {
            get
            {
                return !(Transaction != null && BillingEditable && (ApproverAllowRateEdit || TransactionType == TransactionType.Expense) && TransactionType == TransactionType.Expense);
            }
        }

        public decimal BillingQuantity
        {
            get { return Transaction?.BillingQuantity ?? decimal.Zero; }
            set
            {
                if (Transaction != null && value != BillingQuantity)
                    Transaction.BillingQuantity = value;
            }
        }

        public bool BillingRejected
        {
            get { return Transaction?.BillingRejected ?? false; }
            set
            {
                if (Transaction != null && value != Transaction.BillingRejected && Editable)
                    Transaction.BillingRejected = value;
            }
        }

        /// <summary>
        /// Billing can be rejected only while billing is neither Rejected nor Completed and cost is
        /// not Completed. For example, billing Approved with cost Completed gives false.
        /// </summary>
        public bool BillingRejectEnabled
        {
            get
            {
                if (Transaction == null) return false;

                return Transaction.BillingWorkflowStatus != WorkflowStatus.Rejected &&
                    Transaction.BillingWorkflowStatus != WorkflowStatus.Completed && Transaction.CostWorkflowStatus != WorkflowStatus.Completed;
            }
        }

        public bool BillingUnapproved
        {
            get { return Transaction?.BillingUnapproved ?? false; }
            set
            {
                if (Transaction != null && value != Transaction.BillingUnapproved && Editable)
                    Transaction.BillingUnapproved = value;
            }
        }

        /// <summary>
        /// The review-approved view always counts as the unapprove case; the invoice view does so
        /// only while billing is Approved. With no transaction the lifted comparison is false.
        /// </summary>
        public bool BillingUnapproveType
        {
            get { return viewType == ViewType.ReviewApprovedView || (viewType == ViewType.InvoiceView && Transaction?.BillingWorkflowStatus == WorkflowStatus.Approved); }
        }

        public decimal BillingUnitAmount
        {
            get { return Transaction?.BillingUnitAmount ?? decimal.Zero; }
            set
            {
                if (Transaction != null && value != BillingUnitAmount)
                    Transaction.BillingUnitAmount = value;
            }
        }

        /// <summary>
        /// Writable when a transaction exists, BillingEditable is true, and the company allows rate
        /// edits or the transaction is an expense. For example, a time entry with BillingEditable
        /// true and ApproverAllowRateEdit false stays read-only.
        /// </summary>
        public bool BillingUnitAmountReadOnly
        {
            get
            {
                return !(Transaction != null && BillingEditable && (ApproverAllowRateEdit || TransactionType == TransactionType.Expense));
            }
        }

        /// <summary>
        /// Same rule as BillingAmountsViewable, using the company's cost-amount setting.
        /// </summary>
        public bool CostAmountsViewable
        {
            get { return TransactionType == TransactionType.Expense || App.Data.CurrentLoginUserCompany.ApprovalTimeCostAmountsViewable; }
        }

        /// <summary>
        /// Mirrors BillingApprovalEnabled for the cost side, including returning true when no
        /// transaction is set.
        /// </summary>
        public bool CostApprovalEnabled
        {
            get
            {
                if (Transaction == null) return true;

                return Editable && Transaction.CanChangeCostApprovalState;
            }
        }

        public bool CostApproved
        {
            get { return Transaction?.CostApproved ?? false; }
            set
            {
                if (Transaction != null && value != Transaction.CostApproved && Editable)
                    Transaction.CostApproved = value;
            }
        }

        public bool CostEditable
        {
            get { return Transaction?.CostEditable ?? false; }
        }

        public decimal CostEnteredExtendedAmount
        {
            get { return Transaction?.CostEnteredExtendedAmount ?? decimal.Zero; }
        }

        public decimal CostExtendedAmount
        {
            get { return Transaction?.CostExtendedAmount ?? decimal.Zero; }
        }

        public decimal CostQuantity
        {
            get { return Transaction?.CostQuantity ?? decimal.Zero; }
        }

        public bool CostRejected
        {
            get { return Transaction?.CostRejected ?? false; }
            set
            {
                if (Transaction != null && value != Transaction.CostRejected && Editable)
                    Transaction.CostRejected = value;
            }
        }

        /// <summary>
        /// Mirrors BillingRejectEnabled with the roles swapped: cost must be neither Rejected nor
        /// Completed, and billing must not be Completed.
        /// </summary>
        public bool CostRejectEnabled
        {
            get
            {
                if (Transaction == null) return false;

                return Transaction.CostWorkflowStatus != WorkflowStatus.Rejected &&
                    Transaction.CostWorkflowStatus != WorkflowStatus.Completed && Transaction.BillingWorkflowStatus != WorkflowStatus.Completed;
            }
        }

        public bool CostUnapproved
        {
            get { return Transaction?.CostUnapproved ?? false; }
            set
            {
                if (Transaction != null && value != Transaction.CostUnapproved && Editable)
                    Transaction.CostUnapproved = value;
            }
        }

        /// <summary>
        /// Same rule as BillingUnapproveType, checked against the cost workflow status.
        /// </summary>
        public bool CostUnapproveType
        {
            get { return viewType == ViewType.ReviewApprovedView || (viewType == ViewType.InvoiceView && Transaction?.CostWorkflowStatus == WorkflowStatus.Approved); }
        }

        public decimal CostUnitAmount
        {
            get { return Transaction?.CostUnitAmount ?? decimal.Zero; }
        }

        public string CreditCardName
        {
            get { return Transaction?.CreditCardName ?? string.Empty; }
        }

        /// <summary>
        /// Currency and the other expense-only values below give an empty string, null or zero for
        /// non-expense transactions and when no transaction is set.
        /// </summary>
        public string Currency
        {
            get { return Transaction?.TransactionType == TransactionType.Expense ? Transaction.Currency : string.Empty; }
        }

        public string CurrencySumToolTip
        {
            get { return Transaction?.TransactionType == TransactionType.Expense ? Transaction.CurrencySumToolTip : null; }
        }

        /// <summary>
        /// Per-user approval defaults decide whether originating amounts and vendor invoice numbers
        /// are shown.
        /// </summary>
        public bool DisplayOriginating
        {
            get { return App.Data.LoginUser.UserDefaults.ApprovalDefaults.DisplayOriginating; }
        }

        public bool DisplayVendorInvoiceNumber
        {
            get { return App.Data.LoginUser.UserDefaults.ApprovalDefaults.DisplayVendorInvoiceNumber; }
        }

        public bool Editable
        {
            get { return Transaction?.Editable ?? false; }
        }

        public bool HasAttachment
        {
            get { return Transaction?.HasAttachment ?? false; }
        }

        public bool HasNote
        {
            get { return Transaction?.HasNote ?? false; }
        }

        /// <summary>
        /// Whitespace-only warnings count as none.
        /// </summary>
        public bool HasWarningMessage
        {
            get { return !string.IsNullOrWhiteSpace(WarningMessage); }
        }

        public decimal HoursEntered
        {
            get { return Transaction?.HoursEntered ?? decimal.Zero; }
        }

        public decimal HoursPaid
        {
            get { return Transaction?.HoursPaid ?? decimal.Zero; }
            set
            {
                if (Transaction != null && value != HoursPaid)
                    Transaction.HoursPaid = value;
            }
        }

        public bool IsChanged
        {
            get { return Transaction?.IsChanged ?? false; }
        }

        public int LinkedTransactionNumber
        {
            get { return Transaction?.LinkedTransactionNumber ?? 0; }
        }

        public decimal OriginatingExpenseAmount
        {
            get { return Transaction?.TransactionType == TransactionType.Expense ? Transaction.OriginatingExpenseAmount : decimal.Zero; }
        }

        public decimal OriginatingExpenseUnitAmount
        {
            get { return Transaction?.TransactionType == TransactionType.Expense ? Transaction.OriginatingExpenseUnitAmount : decimal.Zero; }
        }

        public string PayCodeDescription
        {
            get { return Transaction?.PayCodeDescription; }
        }

        public string PayCodeId
        {
            get { return Transaction?.PayCodeId; }
        }


        public string Project
        {
            get { return Transaction?.Project ?? string.Empty; }
        }

        public object ProjectToolTip
        {
            get { return Transaction?.ProjectToolTip; }
        }

        public string ReasonCodeId
        {
            get { return Transaction?.ReasonCodeId ?? string.Empty; }
            set
            {
                if (Transaction != null && value != ReasonCodeId)
                    Transaction.ReasonCodeId = value;
            }
        }

        /// <summary>
        /// The reason is editable only on an editable transaction that has been changed or has an
        /// exclusion, rejection or unapproval flag set. When this turns false,
        /// OnReasonIsEnabledChanged clears the reason.
        /// </summary>
        public bool ReasonIsEnabled
        {
            get
            {
                return Editable && (IsChanged ||
                    BillingExcluded || BillingRejected || BillingUnapproved || CostRejected || CostUnapproved);
            }
        }

        public string ReasonNote
        {
            get { return Transaction?.ReasonNote ?? string.Empty; }
            set
            {
                if (Transaction != null && value != Transaction.ReasonNote)
                    Transaction.ReasonNote = value;
            }
        }

        public string SubCostCategory
        {
            get { return Transaction?.SubCostCategory; }
        }

        public string Task
        {
            get { return Transaction?.Task ?? string.Empty; }
        }

        public object TaskToolTip
        {
            get { return Transaction?.TaskToolTip; }
        }

        /// <summary>
        /// Removes the handlers from the previous transaction before switching, so a replaced
        /// transaction no longer drives this view model, then attaches them to the new value. It
        /// then raises a refresh notification and re-evaluates the attachment and note commands,
        /// which depend only on the transaction's attachments and note.
        /// </summary>
        public TransactionViewModel Transaction
        {
            get { return transactionField; }
            set
            {
                if (Transaction != null)
                {
                    Transaction.PropertyChanged -= Transaction_PropertyChanged;
                    Transaction.ErrorsChanged -= Transaction_ErrorsChanged;
                }
                transactionField = value;
                if (Transaction != null)
                {
                    Transaction.PropertyChanged += Transaction_PropertyChanged;
                    Transaction.ErrorsChanged += Transaction_ErrorsChanged;
                }
                OnPropertyChanged();
                OpenAttachmentsCommand.OnCanExecuteChanged();
                OpenNoteCommand.OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Nullable date; the null-conditional read gives null when no transaction is set.
        /// </summary>
        public DateTime? TransactionDate
        {
            get { return Transaction?.TransactionDate; }
            set
            {
                if (Transaction != null && value != Transaction.TransactionDate)
                    Transaction.TransactionDate = value;
            }
        }

        public string TransactionDescription
        {
            get { return Transaction?.TransactionDescription ?? string.Empty; }
            set
            {
                if (Transaction != null && value != Transaction.TransactionDescription)
                    Transaction.TransactionDescription = value;
            }
        }

        public bool TransactionHasErrors
        {
            get { return Transaction?.TransactionHasErrors ?? false; }
        }

        public int TransactionNumber
        {
            get { return Transaction?.TransactionNumber ?? 0; }
        }

        public string TransactionNumberDisplay
        {
            get { return Transaction?.TransactionNumberDisplay; }
        }

        /// <summary>
        /// Always false, so the attachment and note windows opened below are never shown read-only.
        /// </summary>
        public bool TransactionReadOnly
        {
            get { return false; }
        }

        public TransactionType TransactionType
        {
            get { return Transaction?.TransactionType ?? TransactionType.None; }
        }

        public string User
        {
            get { return Transaction?.User ?? string.Empty; }
        }

        public object UserToolTip
        {
            get { return Transaction?.UserToolTip; }
        }

        public string VendorInvoiceNumber
        {
            get { return Transaction?.TransactionType == TransactionType.Expense ? Transaction.VendorInvoiceNumber : string.Empty; }
        }

        /// <summary>
        /// Feeds HasWarningMessage; both are re-raised whenever the transaction reports an error
        /// change.
        /// </summary>
        public string WarningMessage
        {
            get { return Transaction?.WarningMessage ?? string.Empty; }
        }

        /// <summary>
        /// Taken straight from a system setting; nothing else in this class reads it.
        /// </summary>
        public bool WarnOnBillingDescriptionOverflow
        {
            get { return App.Data.SystemSettings.StandardSalesOrderComments; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Iterator: nothing runs until the result is enumerated. It yields this object's own
        /// errors first and then the transaction's errors for the same property, skipping null
        /// entries in both and stopping early when there is no transaction or it returns no errors.
        /// </summary>
        public override IEnumerable GetErrors(string propertyName)
        {
            var baseErrors = base.GetErrors(propertyName);
            var transactionErrors = Transaction?.GetTransactionErrors(propertyName);
            if (baseErrors != null)
                foreach (var errors in baseErrors)
                    if (errors != null) yield return errors;
            if (transactionErrors == null) yield break;
            foreach (var errors in transactionErrors)
                if (errors != null) yield return errors;
        }
        #endregion

        #region Command Methods
        /// <summary>
        /// Tied to ReasonIsEnabled; Transaction_PropertyChanged re-raises CanExecuteChanged
        /// whenever an input to ReasonIsEnabled changes.
        /// </summary>
        private bool LookupReasonCommandCanExecute()
        {
            return ReasonIsEnabled;
        }

        private void LookupReasonCommandExecute()
        {
            // The lookup callback applies a selection only when it is not null, setting code and
            // note through the wrapper setters so both reach the transaction.
            if (LookupReasonCommand.CanExecute())
                Lookup.ReasonCode(ReasonCodeId, reasonCode =>
                {
                    if (reasonCode != null)
                    {
                        ReasonCodeId = reasonCode.ReasonCodeId;
                        ReasonNote = reasonCode.ReasonNote;
                    }
                });
        }

        /// <summary>
        /// Called only from the transaction event handler, which is attached only while Transaction
        /// is set. For example, clearing the last rejection on an unchanged transaction makes
        /// ReasonIsEnabled false, so the stored reason is removed.
        /// </summary>
        private void OnReasonIsEnabledChanged()
        {
            if (!ReasonIsEnabled) Transaction.ClearReason();
        }

        /// <summary>
        /// Enabled only when the transaction carries an attachments collection.
        /// </summary>
        private bool OpenAttachmentsCommandCanExecute()
        {
            return Transaction?.Attachments != null;
        }

        private void OpenAttachmentsCommandExecute()
        {
            // TransactionReadOnly is false, so the window opens writable and reports back through
            // the callback.
            if (OpenAttachmentsCommand.CanExecute() && Transaction != null)
                AttachmentsWindow.Show(Transaction.Attachments, Transaction.TransactionNumber, TransactionReadOnly, OpenAttachmentsWindowCallback);
        }

        /// <summary>
        /// After the window closes, the transaction is told its attachments changed; HasAttachment
        /// and IsChanged are re-raised and the undo command re-evaluated, since attachment edits
        /// can mark the transaction changed.
        /// </summary>
        private void OpenAttachmentsWindowCallback(AttachmentsCollection attachments)
        {
            Transaction.AttachmentsChanged();
            OnPropertyChanged("HasAttachment");
            OnPropertyChanged("IsChanged");
            UndoChangesCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// Enabled only when the transaction carries a record note.
        /// </summary>
        private bool OpenNoteCommandCanExecute()
        {
            return Transaction?.RecordNote != null;
        }

        private void OpenNoteCommandExecute()
        {
            if (OpenNoteCommand.CanExecute() && Transaction != null)
                RecordNoteWindow.Show(Transaction.RecordNote, TransactionReadOnly, OpenNoteWindowCallback);
        }

        /// <summary>
        /// Same steps as the attachments callback, for the note: tell the transaction, refresh
        /// HasNote and IsChanged, re-evaluate undo.
        /// </summary>
        private void OpenNoteWindowCallback(RecordNote recordNote)
        {
            Transaction.RecordNoteChanged();
            OnPropertyChanged("HasNote");
            OnPropertyChanged("IsChanged");
            UndoChangesCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// Forwards error changes for the three properties this view validates under its own names.
        /// A blank name is forwarded as is and matches no case. WarningMessage and
        /// HasWarningMessage are raised for every error change.
        /// </summary>
        private void Transaction_ErrorsChanged(object sender, System.ComponentModel.DataErrorsChangedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(e.PropertyName))
                OnErrorsChanged(e.PropertyName);
            switch (e.PropertyName)
            {
                case "ReasonCodeId":
                    OnErrorsChanged(nameof(ReasonCodeId));
                    break;
                case "ReasonNote":
                    OnErrorsChanged(nameof(ReasonNote));
                    break;
                case "TransactionDate":
                    OnErrorsChanged(nameof(TransactionDate));
                    break;
            }
            OnPropertyChanged("WarningMessage");
            OnPropertyChanged("HasWarningMessage");
        }

        /// <summary>
        /// A blank property name from the transaction means everything changed, so this raises a
        /// refresh notification, re-evaluates both commands and may clear the reason before the
        /// switch, which matches no case for a blank name.
        /// </summary>
        private void Transaction_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(e.PropertyName))
            {
                OnPropertyChanged();
                LookupReasonCommand.OnCanExecuteChanged();
                UndoChangesCommand.OnCanExecuteChanged();
                OnReasonIsEnabledChanged();
            }
            switch (e.PropertyName)
            {
                case nameof(Transaction.BillingApproved):
                    OnPropertyChanged("BillingApproved");
                    break;
                case nameof(Transaction.BillingDescription):
                    OnPropertyChanged("BillingDescription");
                    break;
                case nameof(Transaction.BillingExcluded):
                    OnPropertyChanged("BillingExcluded");
                    break;
                case nameof(Transaction.BillingExtendedAmount):
                    OnPropertyChanged("BillingExtendedAmount");
                    break;
                case nameof(Transaction.BillingQuantity):
                    OnPropertyChanged("BillingQuantity");
                    break;
                // Each flag that feeds ReasonIsEnabled also raises ReasonIsEnabled, re-evaluates
                // the lookup command and may clear the reason, so reason controls track the
                // approval choice.
                case nameof(Transaction.BillingRejected):
                    OnPropertyChanged("BillingRejected");
                    OnPropertyChanged("ReasonIsEnabled");
                    LookupReasonCommand.OnCanExecuteChanged();
                    OnReasonIsEnabledChanged();
                    break;
                case nameof(Transaction.BillingUnapproved):
                    OnPropertyChanged("BillingUnapproved");
                    OnPropertyChanged("ReasonIsEnabled");
                    LookupReasonCommand.OnCanExecuteChanged();
                    OnReasonIsEnabledChanged();
                    break;
                case nameof(Transaction.BillingUnitAmount):
                    OnPropertyChanged("BillingUnitAmount");
                    break;
                case nameof(Transaction.CostApproved):
                    OnPropertyChanged("CostApproved");
                    break;
                case nameof(Transaction.CostRejected):
                    OnPropertyChanged("CostRejected");
                    OnPropertyChanged("ReasonIsEnabled");
                    LookupReasonCommand.OnCanExecuteChanged();
                    OnReasonIsEnabledChanged();
                    break;
                case nameof(Transaction.CostUnapproved):
                    OnPropertyChanged("CostUnapproved");
                    OnPropertyChanged("ReasonIsEnabled");
                    LookupReasonCommand.OnCanExecuteChanged();
                    OnReasonIsEnabledChanged();
                    break;
                // Editability feeds approval enabling, reason enabling and the warning, so all of
                // them are raised together.
                case nameof(Transaction.Editable):
                    OnPropertyChanged("Editable");
                    OnPropertyChanged("BillingApprovalEnabled");
                    OnPropertyChanged("CostApprovalEnabled");
                    OnPropertyChanged("ReasonIsEnabled");
                    OnPropertyChanged("WarningMessage");
                    LookupReasonCommand.OnCanExecuteChanged();
                    OnReasonIsEnabledChanged();
                    break;
                case nameof(Transaction.HasErrors):
                    OnPropertyChanged("HasErrors");
                    break;
                case nameof(Transaction.HoursPaid):
                    OnPropertyChanged("HoursPaid");
                    break;
                // IsChanged feeds both ReasonIsEnabled and the undo command's predicate, so both
                // commands are re-evaluated here.
                case nameof(Transaction.IsChanged):
                    OnPropertyChanged("IsChanged");
                    OnPropertyChanged("ReasonIsEnabled");
                    LookupReasonCommand.OnCanExecuteChanged();
                    UndoChangesCommand.OnCanExecuteChanged();
                    OnReasonIsEnabledChanged();
                    break;
                case nameof(Transaction.ReasonCodeId):
                    OnPropertyChanged("ReasonCodeId");
                    break;
                case nameof(Transaction.ReasonNote):
                    OnPropertyChanged("ReasonNote");
                    break;
                case nameof(Transaction.TransactionDate):
                    OnPropertyChanged("TransactionDate");
                    break;
                case nameof(Transaction.TransactionDescription):
                    OnPropertyChanged("TransactionDescription");
                    break;
            }
        }

        /// <summary>
        /// Undo is available only while the transaction reports unsaved changes.
        /// </summary>
        private bool UndoChangesCommandCanExecute()
        {
            return IsChanged;
        }

        private void UndoChangesCommandExecute()
        {
            if (UndoChangesCommand.CanExecute())
                Transaction.UndoChanges();
        }
        #endregion

        #region Event Methods
        /// <summary>
        /// Shorthand that asks the view to focus the control bound to propertyName itself rather
        /// than the next control.
        /// </summary>
        protected void OnMoveFocus(string propertyName)
        {
            OnMoveFocus(propertyName, false);
        }

        protected void OnMoveFocus(string propertyName, bool nextControl)
        {
            // No MoveFocusEventArgs is allocated when nobody listens, because the null-conditional
            // call skips the whole invocation.
            MoveFocus?.Invoke(this, new MoveFocusEventArgs(propertyName, nextControl));
        }
        #endregion
    }
}
