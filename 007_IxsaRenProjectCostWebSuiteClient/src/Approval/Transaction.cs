/*
 * Keeps a served approval contract, plus a copy of its editable values as served, and writes edits
 * straight into the contract; comparing the two tells what changed. Every change goes through a
 * method that takes the acting view. CanChange admits it only when the transaction is free or
 * already held by that view; the value is then stored and its properties notified.
 * UpdateLockAndErrors then recomputes IsChanged, the lock and the reason-code error.
 * SaveTransaction turns the differences into a save request, UndoChanges writes the served copy
 * back, and AddTransactionDetail replaces the contract and its copy only while nothing is pending.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.Approval;

namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{
    /// <summary>
    /// A transaction under approval (wraps the Approval Transaction contract). One instance per transaction
    /// number is shared by every Approval tab; each tab reads it through its own TransactionViewModel.
    /// The first tab that changes it locks it (LockedByView) until its changes are saved or undone, so two
    /// tabs never hold different pending changes for one transaction.
    /// Cost and billing each carry one approval state: approved, rejected or unapproved (billing may also be
    /// excluded); setting one clears the others. Rejecting needs a reason code, and so does any other change
    /// when the company requires reason codes.
    /// </summary>
    public class Transaction : Observable
    {
        /// <summary>
        /// Text of the single error that UpdateLockAndErrors adds to or removes from ReasonCodeId.
        /// </summary>
        private const string ReasonCodeRequiredError = "Reason Code is required";

        /// <summary>
        /// The served contract. Edits are written into it directly, so after an edit it no longer
        /// holds what was served; the original fields below do.
        /// </summary>
        private DataContracts.Approval.Transaction transactionField;
        /// <summary>
        /// Pending cost decision. None means nothing is pending for cost, which IsChanged and
        /// OnlyApproved rely on.
        /// </summary>
        private ApprovalState costApprovalStateField;
        private ApprovalState billingApprovalStateField;
        /// <summary>
        /// Which sides ApprovedState and SetAllApproved cover; the constructor starts it at Both.
        /// </summary>
        private ApproveType approveTypeField;
        private ViewType lockedByViewField;
        /// <summary>
        /// Null until DisplayBy is set, so until then the app-wide choice in App.Data is followed.
        /// </summary>
        private DisplayBy? displayByField;
        /// <summary>
        /// Created on first use by the view properties; each wraps this same instance with its own
        /// ViewType.
        /// </summary>
        private TransactionViewModel approvalViewField;
        private TransactionViewModel invoiceViewField;
        private TransactionViewModel rejectionsViewField;
        private TransactionViewModel reviewApprovedViewField;
        /// <summary>
        /// Starts empty rather than null, to match the setters, which turn null into an empty
        /// string before comparing.
        /// </summary>
        private string reasonCodeIdField = string.Empty;
        private string reasonNoteField = string.Empty;

        // Values as served, for UndoChanges and to send only what changed.
        private string originalBillingDescription;
        private decimal originalBillingExtendedAmount;
        private decimal originalBillingQuantity;
        private decimal originalBillingUnitAmount;
        private decimal originalHoursPaid;
        private DateTime originalTransactionDate;
        private string originalTransactionDescription;

        public Transaction(DataContracts.Approval.Transaction transaction)
        {
            // Refused here because every served property reads through the contract.
            if (transaction == null)
            {
                throw new ArgumentNullException("transaction");
            }

            // These must exist before SetContract runs, since it writes the served attachment and
            // note state into them.
            Attachments = new AttachmentsCollection();
            RecordNote = new RecordNote();
            ReasonMessages = new ObservableCollection<ReasonMessage>();
            approveTypeField = ApproveType.Both;
            SetContract(transaction);
        }

        #region Views

        /// <summary>The transaction as the Approval tab shows it (made when first asked for).</summary>
        public TransactionViewModel ApprovalView
        {
            // Created once and kept, so each call for this tab returns the same view model for
            // this transaction.
            get { return approvalViewField ?? (approvalViewField = new TransactionViewModel(this, ViewType.ApprovalView)); }
        }

        public TransactionViewModel InvoiceView
        {
            get { return invoiceViewField ?? (invoiceViewField = new TransactionViewModel(this, ViewType.InvoiceView)); }
        }

        public TransactionViewModel RejectionsView
        {
            get { return rejectionsViewField ?? (rejectionsViewField = new TransactionViewModel(this, ViewType.RejectionsView)); }
        }

        public TransactionViewModel ReviewApprovedView
        {
            get { return reviewApprovedViewField ?? (reviewApprovedViewField = new TransactionViewModel(this, ViewType.ReviewApprovedView)); }
        }

        #endregion

        #region Served values

        public int CustomerNumber { get { return transactionField.CustomerNumber; } }

        public string CreditCardName { get { return transactionField.CreditCardName; } }

        public string Currency { get { return transactionField.CurrencyId; } }

        public string CurrencyId { get { return transactionField.CurrencyId; } }

        public decimal CostEnteredExtendedAmount { get { return transactionField.CostEnteredExtendedAmount; } }

        public decimal CostExtendedAmount { get { return transactionField.CostExtendedAmount; } }

        public decimal CostQuantity { get { return transactionField.CostQuantity; } }

        public decimal CostUnitAmount { get { return transactionField.CostUnitAmount; } }

        public WorkflowStatus BillingWorkflowStatus { get { return transactionField.BillingWorkflowStatus; } }

        public WorkflowStatus CostWorkflowStatus { get { return transactionField.CostWorkflowStatus; } }

        public decimal HoursEntered { get { return transactionField.HoursEntered; } }

        public int LinkedTransactionNumber { get { return transactionField.LinkedTransactionNumber; } }

        public bool MyRejection { get { return transactionField.MyRejection; } }

        public decimal OriginatingExpenseAmount { get { return transactionField.OriginatingCostExtendedAmount; } }

        public decimal OriginatingExpenseUnitAmount { get { return transactionField.OriginatingCostUnitAmount; } }

        public string PayCodeDescription { get { return transactionField.PayCodeDescription; } }

        public string PayCodeId { get { return transactionField.PayCodeId; } }

        public string ProjectDescription { get { return transactionField.ProjectDescription; } }

        public string ProjectId { get { return transactionField.ProjectId; } }

        public string SubCostCategory { get { return transactionField.SubCostCategory; } }

        public string TaskDescription { get { return transactionField.TaskDescription; } }

        public string TaskId { get { return transactionField.TaskId; } }

        public int TaskNumber { get { return transactionField.TaskNumber; } }

        public int TransactionNumber { get { return transactionField.TransactionNumber; } }

        /// <summary>The number, with the linked transaction's number when there is one: "1234 (1200)".</summary>
        public string TransactionNumberDisplay
        {
            get
            {
                // A linked number of 0 means no link, so only the number shows.
                return LinkedTransactionNumber != 0
                    ? string.Format("{0} ({1})", TransactionNumber, LinkedTransactionNumber)
                    : TransactionNumber.ToString();
            }
        }

        public TransactionType TransactionType { get { return transactionField.TransactionType; } }

        public string UserId { get { return transactionField.UserId; } }

        public string UserName { get { return transactionField.UserName; } }

        public int UserNumber { get { return transactionField.UserNumber; } }

        public string VendorInvoiceNumber { get { return transactionField.VendorInvoiceNumber; } }

        #endregion

        #region Display

        /// <summary>Whether project, task, user and pay code show their ids or their descriptions (the user's choice until set).</summary>
        public DisplayBy DisplayBy
        {
            // Falls back to App.Data.DisplayBy while no per-transaction choice is set; once one is
            // set, the global choice is no longer followed.
            get { return displayByField ?? App.Data.DisplayBy; }
            set
            {
                // The field starts null, so the first set always stores a value, even one equal to
                // the fallback. The id/description pairs are renotified because Shown and Hidden
                // read DisplayBy.
                if (value != displayByField)
                {
                    displayByField = value;
                    OnPropertyChanged("DisplayBy");
                    OnPropertyChanged("PayCode");
                    OnPropertyChanged("PayCodeToolTip");
                    OnPropertyChanged("Project");
                    OnPropertyChanged("ProjectToolTip");
                    OnPropertyChanged("Task");
                    OnPropertyChanged("TaskToolTip");
                    OnPropertyChanged("User");
                    OnPropertyChanged("UserToolTip");
                }
            }
        }

        /// <summary>
        /// Under DisplayBy.Id, Shown gives the id and Hidden the description, and the other way
        /// round otherwise. For example, a project shows its id, with its description in the
        /// tooltip.
        /// </summary>
        public string PayCode { get { return Shown(PayCodeId, PayCodeDescription); } }

        public string PayCodeToolTip { get { return Hidden(PayCodeId, PayCodeDescription); } }

        public string Project { get { return Shown(ProjectId, ProjectDescription); } }

        public object ProjectToolTip { get { return Hidden(ProjectId, ProjectDescription); } }

        public string Task { get { return Shown(TaskId, TaskDescription); } }

        public object TaskToolTip { get { return Hidden(TaskId, TaskDescription); } }

        public string User { get { return Shown(UserId, UserName); } }

        public object UserToolTip { get { return Hidden(UserId, UserName); } }

        #endregion

        #region Editable values

        public string BillingDescription { get { return transactionField.BillingDescription; } }

        public decimal BillingExtendedAmount { get { return transactionField.BillingExtendedAmount; } }

        public decimal BillingQuantity { get { return transactionField.BillingQuantity; } }

        public decimal BillingUnitAmount { get { return transactionField.BillingUnitAmount; } }

        public decimal HoursPaid { get { return transactionField.HoursPaid; } }

        public DateTime? TransactionDate { get { return transactionField.TransactionDate; } }

        public string TransactionDescription { get { return transactionField.TransactionDescription; } }

        public string ReasonCodeId { get { return reasonCodeIdField; } }

        public string ReasonNote { get { return reasonNoteField; } }

        public AttachmentsCollection Attachments { get; private set; }

        public RecordNote RecordNote { get; private set; }

        public bool HasAttachment { get { return Attachments.HasAttachment; } }

        public bool HasNote
        {
            get
            {
                // A note deleted in this session shows as absent even if one was served. A changed
                // note counts only if its text is non-empty. Otherwise the served flag answers.
                if (RecordNote.NoteState == RecordNoteState.Deleted)
                {
                    return false;
                }
                return RecordNote.NoteState == RecordNoteState.Changed ? !string.IsNullOrEmpty(RecordNote.NoteText) : transactionField.HasNote;
            }
        }

        #endregion

        #region Approval state

        public ApproveType ApproveType
        {
            get { return approveTypeField; }
            set
            {
                if (value != approveTypeField)
                {
                    // ApprovedState depends on which sides count, so it is renotified too.
                    approveTypeField = value;
                    OnPropertyChanged("ApproveType");
                    OnPropertyChanged("ApprovedState");
                }
            }
        }

        public ApprovalState BillingApprovalState { get { return billingApprovalStateField; } }

        public ApprovalState CostApprovalState { get { return costApprovalStateField; } }

        public bool BillingApproved { get { return billingApprovalStateField == ApprovalState.Approved; } }

        public bool BillingExcluded { get { return billingApprovalStateField == ApprovalState.BillingExcluded; } }

        public bool BillingRejected { get { return billingApprovalStateField == ApprovalState.Rejected; } }

        public bool BillingUnapproved { get { return billingApprovalStateField == ApprovalState.Unapproved; } }

        public bool CostApproved { get { return costApprovalStateField == ApprovalState.Approved; } }

        public bool CostRejected { get { return costApprovalStateField == ApprovalState.Rejected; } }

        public bool CostUnapproved { get { return costApprovalStateField == ApprovalState.Unapproved; } }

        /// <summary>
        /// How far the sides that ApproveType covers (cost, billing or both) are approved.
        /// </summary>
        public ApprovedState ApprovedState
        {
            get
            {
                // Collects the approval flags of the covered sides only: Cost gives [cost],
                // Billing gives [billing], and any other ApproveType gives both. Example: Both,
                // with cost approved and billing rejected, gives [true, false], so SomeApproved.
                var sides = new List<bool>();
                if (ApproveType != ApproveType.Billing)
                {
                    sides.Add(CostApproved);
                }
                if (ApproveType != ApproveType.Cost)
                {
                    sides.Add(BillingApproved);
                }
                if (sides.All(approved => approved))
                {
                    return ApprovedState.AllApproved;
                }
                return sides.Any(approved => approved) ? ApprovedState.SomeApproved : ApprovedState.NoneApproved;
            }
        }

        /// <summary>The view holding this transaction's pending changes, or None.</summary>
        public ViewType LockedByView { get { return lockedByViewField; } }

        public bool IsChanged
        {
            get
            {
                // Pending means any of these: an approval state other than None, an edited value,
                // a reason code or note, or an attachment or note change. UpdateLockAndErrors uses
                // this to hold or free the lock.
                return costApprovalStateField != ApprovalState.None
                    || billingApprovalStateField != ApprovalState.None
                    || ValuesChanged
                    || !string.IsNullOrEmpty(reasonCodeIdField)
                    || !string.IsNullOrEmpty(reasonNoteField)
                    || Attachments.IsChanged
                    || RecordNote.IsChanged;
            }
        }

        /// <summary>Changed and free of errors: SaveTransactions sends it.</summary>
        public bool CanSaveTransaction
        {
            // HasErrors includes the reason-code error that UpdateLockAndErrors keeps.
            get { return IsChanged && !HasErrors; }
        }

        /// <summary>The pending changes, as the save request takes them.</summary>
        public SaveTransaction SaveTransaction
        {
            get
            {
                // Approval states, reason code and reason note are always filled in. The editable
                // values below are set only when they differ from the served copy.
                var save = new SaveTransaction
                {
                    TransactionNumber = TransactionNumber,
                    CostApprovalState = costApprovalStateField,
                    BillingApprovalState = billingApprovalStateField,
                    ReasonCodeId = reasonCodeIdField,
                    ReasonNote = reasonNoteField,
                    AttachmentsChanged = Attachments.IsChanged,
                    ChangedAttachments = new ChangedAttachmentCollection(),
                    NoteOperation = NoteOperation.None,
                    NoteText = null
                };
                // Each edited value is compared with its served copy. For example, a billing
                // quantity changed from 2 to 3 is set on the request, while an untouched
                // description is left unset.
                if (BillingDescription != originalBillingDescription)
                {
                    save.BillingDescription = BillingDescription;
                }
                if (BillingExtendedAmount != originalBillingExtendedAmount)
                {
                    save.BillingExtendedAmount = BillingExtendedAmount;
                }
                if (BillingQuantity != originalBillingQuantity)
                {
                    save.BillingQuantity = BillingQuantity;
                }
                if (BillingUnitAmount != originalBillingUnitAmount)
                {
                    save.BillingUnitAmount = BillingUnitAmount;
                }
                if (HoursPaid != originalHoursPaid)
                {
                    save.HoursPaid = HoursPaid;
                }
                // Compares the contract's own date rather than the nullable TransactionDate
                // property.
                if (transactionField.TransactionDate != originalTransactionDate)
                {
                    save.TransactionDate = transactionField.TransactionDate;
                }
                if (TransactionDescription != originalTransactionDescription)
                {
                    save.TransactionDescription = TransactionDescription;
                }
                // Only attachments that existed before are listed. A removed one becomes Delete
                // even if it was also updated; an updated one becomes Update.
                foreach (var attachment in Attachments.Where(a => !a.Added && (a.Removed || a.Updated)))
                {
                    save.ChangedAttachments.Add(new ChangedAttachment
                    {
                        AttachmentNumber = attachment.Number,
                        Comment = attachment.Comment,
                        Name = attachment.Name,
                        ChangeType = attachment.Removed ? AttachmentChangeType.Delete : AttachmentChangeType.Update
                    });
                }
                if (RecordNote.IsChanged)
                {
                    // A deleted note becomes Delete and any other changed note becomes Save; the
                    // note text is sent in both cases.
                    save.NoteOperation = RecordNote.NoteState == RecordNoteState.Deleted ? NoteOperation.Delete : NoteOperation.Save;
                    save.NoteText = RecordNote.NoteText;
                }
                return save;
            }
        }

        #endregion

        #region Details and reasons

        /// <summary>True once the full details (Approval_GetTransactions) have been added.</summary>
        public bool DetailsRetrieved { get; private set; }

        /// <summary>
        /// Becomes true after AddReasonMessages, even when that call received null.
        /// </summary>
        public bool ReasonMessagesRetrieved { get; private set; }

        public ObservableCollection<ReasonMessage> ReasonMessages { get; private set; }

        public static explicit operator Transaction(DataContracts.Approval.Transaction transaction)
        {
            // A null contract converts to null instead of reaching the constructor, which would
            // throw.
            return transaction == null ? null : new Transaction(transaction);
        }

        /// <summary>
        /// Takes the full details served for this transaction. Pending changes are kept: the served values
        /// replace the current ones only while nothing is changed.
        /// </summary>
        public void AddTransactionDetail(Transaction detail)
        {
            // Null details, or details for another transaction number, are ignored, and
            // DetailsRetrieved stays as it was.
            if (detail == null || detail.TransactionNumber != TransactionNumber)
            {
                return;
            }
            // While changes are pending the served copy is not replaced, so SaveTransaction and
            // UndoChanges still compare with the values the edits started from.
            if (!IsChanged)
            {
                SetContract(detail.transactionField);
                // A null property name reports every property as changed, since the whole contract
                // was replaced.
                OnPropertyChanged((string)null);
            }
            // Set even when the details were not taken because changes were pending.
            DetailsRetrieved = true;
            OnPropertyChanged("DetailsRetrieved");
        }

        public void AddReasonMessages(IEnumerable<DataContracts.ReasonMessage> reasonMessages)
        {
            // Replaces the list rather than appending to it; a null sequence leaves it empty.
            ReasonMessages.Clear();
            if (reasonMessages != null)
            {
                foreach (var reasonMessage in reasonMessages)
                {
                    ReasonMessages.Add(new ReasonMessage(reasonMessage));
                }
            }
            ReasonMessagesRetrieved = true;
            OnPropertyChanged("ReasonMessages");
        }

        #endregion

        #region Changes made through a view

        /// <summary>
        /// How far this transaction is approved as <paramref name="view"/> sees it: a transaction another view
        /// holds counts as not approved there.
        /// </summary>
        public ApprovedState GetApprovedStateForView(ViewType view)
        {
            // Example: while the Approval tab holds the transaction, the Invoice tab sees
            // NoneApproved whatever the real state is. A free transaction, or the holding view,
            // gets the real ApprovedState.
            if (LockedByView != ViewType.None && LockedByView != view)
            {
                return ApprovedState.NoneApproved;
            }
            return ApprovedState;
        }

        /// <summary>Approves (or clears the approval of) every side ApproveType covers that the view may change.</summary>
        public void SetAllApproved(bool approved, ViewType view)
        {
            // A view other than the holder, or None, changes nothing and raises nothing.
            if (!CanChange(view))
            {
                return;
            }
            // Besides ApproveType, the side's workflow status must be one this view acts on; for
            // example, the Approval tab approves only Submitted cost.
            if (ApproveType != ApproveType.Billing && CanChangeCost(view))
            {
                // With false, Toggle clears only an Approved state, so a rejected side stays
                // rejected. With true, any state is overwritten with Approved.
                costApprovalStateField = Toggle(costApprovalStateField, ApprovalState.Approved, approved);
            }
            if (ApproveType != ApproveType.Cost && CanChangeBilling(view))
            {
                billingApprovalStateField = Toggle(billingApprovalStateField, ApprovalState.Approved, approved);
            }
            // Notifies and recomputes the lock even when neither side changed.
            ApprovalStatesChanged(view);
        }

        /// <summary>
        /// Each approval-state setter maps a check box onto Toggle: true sets the state, and false
        /// clears it only if it is the current one. Example: with cost Approved,
        /// SetCostRejected(false) leaves it Approved and raises nothing.
        /// </summary>
        public void SetCostApproved(bool value, ViewType view)
        {
            SetCostApprovalState(ApprovalState.Approved, value, view);
        }

        public void SetCostRejected(bool value, ViewType view)
        {
            SetCostApprovalState(ApprovalState.Rejected, value, view);
        }

        public void SetCostUnapproved(bool value, ViewType view)
        {
            SetCostApprovalState(ApprovalState.Unapproved, value, view);
        }

        public void SetBillingApproved(bool value, ViewType view)
        {
            SetBillingApprovalState(ApprovalState.Approved, value, view);
        }

        public void SetBillingExcluded(bool value, ViewType view)
        {
            SetBillingApprovalState(ApprovalState.BillingExcluded, value, view);
        }

        public void SetBillingRejected(bool value, ViewType view)
        {
            SetBillingApprovalState(ApprovalState.Rejected, value, view);
        }

        public void SetBillingUnapproved(bool value, ViewType view)
        {
            SetBillingApprovalState(ApprovalState.Unapproved, value, view);
        }

        public void SetBillingDescription(string value, ViewType view)
        {
            // As in every value setter, a view that may not change the transaction is ignored. An
            // equal value is a no-op, so it neither takes the lock nor raises events.
            if (CanChange(view) && value != transactionField.BillingDescription)
            {
                transactionField.BillingDescription = value;
                ValueChanged("BillingDescription", view);
            }
        }

        public void SetBillingExtendedAmount(decimal value, ViewType view)
        {
            if (CanChange(view) && value != transactionField.BillingExtendedAmount)
            {
                transactionField.BillingExtendedAmount = value;
                ValueChanged("BillingExtendedAmount", view);
            }
        }

        public void SetBillingQuantity(decimal value, ViewType view)
        {
            if (CanChange(view) && value != transactionField.BillingQuantity)
            {
                transactionField.BillingQuantity = value;
                ValueChanged("BillingQuantity", view);
            }
        }

        public void SetBillingUnitAmount(decimal value, ViewType view)
        {
            if (CanChange(view) && value != transactionField.BillingUnitAmount)
            {
                transactionField.BillingUnitAmount = value;
                ValueChanged("BillingUnitAmount", view);
            }
        }

        public void SetHoursPaid(decimal value, ViewType view)
        {
            if (CanChange(view) && value != transactionField.HoursPaid)
            {
                transactionField.HoursPaid = value;
                ValueChanged("HoursPaid", view);
            }
        }

        public void SetTransactionDate(DateTime? value, ViewType view)
        {
            // A null date is ignored, so the date can be changed but not cleared.
            if (CanChange(view) && value.HasValue && value.Value != transactionField.TransactionDate)
            {
                transactionField.TransactionDate = value.Value;
                ValueChanged("TransactionDate", view);
            }
        }

        public void SetTransactionDescription(string value, ViewType view)
        {
            if (CanChange(view) && value != transactionField.TransactionDescription)
            {
                transactionField.TransactionDescription = value;
                ValueChanged("TransactionDescription", view);
            }
        }

        public void SetReasonCodeId(string value, ViewType view)
        {
            // Null is stored as empty, so an empty value matches the empty start and does not
            // count as a reason code for IsChanged or the error check.
            value = value ?? string.Empty;
            if (CanChange(view) && value != reasonCodeIdField)
            {
                reasonCodeIdField = value;
                ValueChanged("ReasonCodeId", view);
            }
        }

        public void SetReasonNote(string value, ViewType view)
        {
            value = value ?? string.Empty;
            if (CanChange(view) && value != reasonNoteField)
            {
                reasonNoteField = value;
                ValueChanged("ReasonNote", view);
            }
        }

        public void SetAttachmentsIsChanged(ViewType view)
        {
            // The collection is not changed here. This call only renotifies HasAttachment and lets
            // UpdateLockAndErrors take or drop the lock according to Attachments.IsChanged.
            if (CanChange(view))
            {
                OnPropertyChanged("HasAttachment");
                ValueChanged("Attachments", view);
            }
        }

        public void SetRecordNoteIsChanged(ViewType view)
        {
            // The note itself is not changed here. This call renotifies HasNote and recomputes the
            // lock from RecordNote.IsChanged.
            if (CanChange(view))
            {
                OnPropertyChanged("HasNote");
                ValueChanged("RecordNote", view);
            }
        }

        /// <summary>Drops the changes <paramref name="view"/> holds and frees the transaction.</summary>
        public void UndoChanges(ViewType view)
        {
            // Only the holding view, or any view while the transaction is free, can undo.
            if (!CanChange(view))
            {
                return;
            }
            // Approval states go back to None, and the editable values go back to their served
            // copies.
            costApprovalStateField = ApprovalState.None;
            billingApprovalStateField = ApprovalState.None;
            transactionField.BillingDescription = originalBillingDescription;
            transactionField.BillingExtendedAmount = originalBillingExtendedAmount;
            transactionField.BillingQuantity = originalBillingQuantity;
            transactionField.BillingUnitAmount = originalBillingUnitAmount;
            transactionField.HoursPaid = originalHoursPaid;
            transactionField.TransactionDate = originalTransactionDate;
            transactionField.TransactionDescription = originalTransactionDescription;
            reasonCodeIdField = string.Empty;
            reasonNoteField = string.Empty;
            // Attachments added in this session are dropped. ToList copies them first, so the
            // collection is not modified while it is being enumerated.
            foreach (var attachment in Attachments.Where(a => a.Added).ToList())
            {
                Attachments.Remove(attachment);
            }
            // Attachments marked for removal are kept.
            foreach (var attachment in Attachments)
            {
                attachment.Removed = false;
            }
            // A changed note is reset to its served state: Exists if the contract has a note, None
            // otherwise.
            if (RecordNote.IsChanged)
            {
                RecordNote.Clear();
                RecordNote.TransactionNumber = TransactionNumber;
                RecordNote.NoteState = transactionField.HasNote ? RecordNoteState.Exists : RecordNoteState.None;
            }
            // Recomputes the lock and reason-code error from whatever is still pending, then
            // reports every property as changed.
            UpdateLockAndErrors(view);
            OnPropertyChanged((string)null);
        }

        #endregion

        #region Rules

        private bool ValuesChanged
        {
            get
            {
                // Compares the contract's current values with the copies SetContract took. Reason,
                // note and attachments are not part of this check.
                return transactionField.BillingDescription != originalBillingDescription
                    || transactionField.BillingExtendedAmount != originalBillingExtendedAmount
                    || transactionField.BillingQuantity != originalBillingQuantity
                    || transactionField.BillingUnitAmount != originalBillingUnitAmount
                    || transactionField.HoursPaid != originalHoursPaid
                    || transactionField.TransactionDate != originalTransactionDate
                    || transactionField.TransactionDescription != originalTransactionDescription;
            }
        }

        private bool CanChange(ViewType view)
        {
            // ViewType.None can never change anything. Any other view may change a free
            // transaction, but only the holder may change a held one.
            return view != ViewType.None && (LockedByView == ViewType.None || LockedByView == view);
        }

        /// <summary>The cost workflow states each view may act on (as TransactionViewModel.CanChangeCostApprovalState).</summary>
        private bool CanChangeCost(ViewType view)
        {
            return CanActOn(CostWorkflowStatus, view);
        }

        private bool CanChangeBilling(ViewType view)
        {
            return CanActOn(BillingWorkflowStatus, view);
        }

        private static bool CanActOn(WorkflowStatus status, ViewType view)
        {
            // Example: a cost side already Approved can be acted on from the Invoice or Review
            // Approved tab, but not from the Approval tab.
            switch (view)
            {
                case ViewType.ApprovalView:
                    return status == WorkflowStatus.Submitted;
                case ViewType.InvoiceView:
                    return status == WorkflowStatus.Submitted || status == WorkflowStatus.Approved;
                case ViewType.RejectionsView:
                    return status == WorkflowStatus.Rejected || status == WorkflowStatus.Resubmitted;
                case ViewType.ReviewApprovedView:
                    return status == WorkflowStatus.Approved;
            }
            // Any other view, including None, may act on no status.
            return false;
        }

        private static ApprovalState Toggle(ApprovalState current, ApprovalState state, bool value)
        {
            // Examples: (Rejected, Approved, true) gives Approved; (Approved, Approved, false)
            // gives None; (Rejected, Approved, false) keeps Rejected.
            if (value)
            {
                return state;
            }
            return current == state ? ApprovalState.None : current;
        }

        private void SetCostApprovalState(ApprovalState state, bool value, ViewType view)
        {
            if (!CanChange(view))
            {
                return;
            }
            var newState = Toggle(costApprovalStateField, state, value);
            // An unchanged state raises nothing and leaves the lock as it is.
            if (newState != costApprovalStateField)
            {
                costApprovalStateField = newState;
                ApprovalStatesChanged(view);
            }
        }

        private void SetBillingApprovalState(ApprovalState state, bool value, ViewType view)
        {
            if (!CanChange(view))
            {
                return;
            }
            var newState = Toggle(billingApprovalStateField, state, value);
            if (newState != billingApprovalStateField)
            {
                billingApprovalStateField = newState;
                ApprovalStatesChanged(view);
            }
        }

        private void ApprovalStatesChanged(ViewType view)
        {
            // One field backs all the per-state flags of a side, so every flag is renotified; then
            // the lock and the reason-code error are recomputed.
            OnPropertyChanged("CostApproved");
            OnPropertyChanged("CostRejected");
            OnPropertyChanged("CostUnapproved");
            OnPropertyChanged("BillingApprovalState");
            OnPropertyChanged("BillingApproved");
            OnPropertyChanged("BillingExcluded");
            OnPropertyChanged("BillingRejected");
            OnPropertyChanged("BillingUnapproved");
            OnPropertyChanged("ApprovedState");
            UpdateLockAndErrors(view);
        }

        private void ValueChanged(string propertyName, ViewType view)
        {
            OnPropertyChanged(propertyName);
            UpdateLockAndErrors(view);
        }

        /// <summary>
        /// A changed transaction is held by the view that changed it; once nothing is changed it is free.
        /// A rejection needs a reason code; so does any change when the company requires reason codes.
        /// </summary>
        private void UpdateLockAndErrors(ViewType view)
        {
            // The lock follows IsChanged. A change takes it for the acting view, which CanChange
            // has already admitted, and undoing the last change frees it.
            var changed = IsChanged;
            var lockedBy = changed ? view : ViewType.None;
            if (lockedBy != lockedByViewField)
            {
                lockedByViewField = lockedBy;
                OnPropertyChanged("LockedByView");
            }
            OnPropertyChanged("IsChanged");

            // A rejection on either side always needs a reason. Other changes need one only when
            // the company setting is on and something beyond approvals is pending. Example: with
            // the setting on, approving cost needs no reason, but editing the billing quantity
            // raises the error until a reason code is set.
            var rejected = CostRejected || BillingRejected;
            var reasonRequired = rejected || (changed && !OnlyApproved && ReasonCodeRequiredForChanges);
            // HasErrors is renotified only when it flips, judged against its value before the
            // error update.
            var hadErrors = HasErrors;
            if (reasonRequired && string.IsNullOrEmpty(reasonCodeIdField))
            {
                AddError("ReasonCodeId", ReasonCodeRequiredError);
            }
            else
            {
                RemoveError("ReasonCodeId", ReasonCodeRequiredError);
            }
            if (hadErrors != HasErrors)
            {
                OnPropertyChanged("HasErrors");
            }
        }

        /// <summary>Only approvals pending (no rejection, unapproval, exclusion or edit): these need no reason.</summary>
        private bool OnlyApproved
        {
            get
            {
                // Example: cost Approved with billing None, and no edited values, counts as only
                // approved.
                return (costApprovalStateField == ApprovalState.None || costApprovalStateField == ApprovalState.Approved)
                    && (billingApprovalStateField == ApprovalState.None || billingApprovalStateField == ApprovalState.Approved)
                    && !ValuesChanged;
            }
        }

        private static bool ReasonCodeRequiredForChanges
        {
            // With no app data or no current company, ordinary changes need no reason code.
            get { return App.Data?.CurrentCompany?.ReasonCodeRequired ?? false; }
        }

        private void SetContract(DataContracts.Approval.Transaction transaction)
        {
            // The contract becomes the working copy. The original fields become the baseline for
            // ValuesChanged, SaveTransaction and UndoChanges.
            transactionField = transaction;
            originalBillingDescription = transaction.BillingDescription;
            originalBillingExtendedAmount = transaction.BillingExtendedAmount;
            originalBillingQuantity = transaction.BillingQuantity;
            originalBillingUnitAmount = transaction.BillingUnitAmount;
            originalHoursPaid = transaction.HoursPaid;
            originalTransactionDate = transaction.TransactionDate;
            originalTransactionDescription = transaction.TransactionDescription;

            // Attachment state is always reset from the served flag.
            Attachments.AttachmentsState = transaction.HasAttachment ? AttachmentsState.Exists : AttachmentsState.None;
            // A note edited in this session is kept; only an untouched note takes the served
            // number and state.
            if (!RecordNote.IsChanged)
            {
                RecordNote.TransactionNumber = transaction.TransactionNumber;
                RecordNote.NoteState = transaction.HasNote ? RecordNoteState.Exists : RecordNoteState.None;
            }
        }

        private string Shown(string id, string description)
        {
            return DisplayBy == DisplayBy.Id ? id : description;
        }

        private string Hidden(string id, string description)
        {
            return DisplayBy == DisplayBy.Id ? description : id;
        }

        #endregion
    }
}
