/*
 * Wraps one approval Transaction for display in a single review screen (approval, invoice,
 * rejections or review-approved) and passes that screen's edits through to it. The constructor
 * checks the screen kind, subscribes to the transaction's PropertyChanged and ErrorsChanged
 * events, and builds the invoice billing text. Most getters read straight from the transaction.
 * Flag, reason and error values are shown only while this screen's kind holds the transaction's
 * LockedByView lock. Setters forward a value only when the lock is free or held by this screen,
 * and otherwise raise a change notification instead. Transaction events are turned into
 * notifications for the matching properties here, and a lock change refreshes every lock-dependent
 * property at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media.Imaging;
using IxsaRen.ProjectCost.WebSuite.DataContracts.Approval;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{
    /// <summary>
    /// Several view models can wrap the same Transaction, one per screen kind, and they are kept
    /// apart by comparing LockedByView with this instance's ViewType.
    /// </summary>
    public class TransactionViewModel : Observable
    {
        /// <summary>
        /// The wrapped transaction; it is set once in the constructor and is never null, so no
        /// member checks it.
        /// </summary>
        private Transaction transactionField;
        /// <summary>
        /// The screen kind this instance serves; it is one of the four kinds accepted by the
        /// constructor, and it is also what every setter passes to the transaction.
        /// </summary>
        private IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType viewTypeField;
        /// <summary>
        /// The only value held locally rather than read from the transaction; it stays zero until a
        /// caller assigns CurrencySum.
        /// </summary>
        private decimal currencySumField;

        /// <summary>
        /// Order matters here: both fields must be set before the event hookups and
        /// SetInvoiceBillingDescription, because those go through the Transaction property, which
        /// only reads transactionField.
        /// </summary>
        public TransactionViewModel(Transaction transaction, IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType viewType)
        {
            // The null check has to come first, because every member later dereferences the
            // transaction without checking it.
            if (transaction == null)
            {
                throw new System.ArgumentNullException("transaction");
            }

            // Only the four screen kinds are accepted, so ViewType.None and any other value throw;
            // as a result ViewType is never None after construction.
            if (((((viewType != IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.ApprovalView) && (viewType != IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.InvoiceView)) &&
                (viewType != IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.RejectionsView)) &&
                (viewType != IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.ReviewApprovedView)))
            {
                throw new System.ArgumentOutOfRangeException("viewType");
            }

            this.transactionField = transaction;
            this.viewTypeField = viewType;
            // The subscriptions keep this view model referenced by the transaction's events, so it
            // lives as long as the transaction does, and it is never unsubscribed.
            this.Transaction.PropertyChanged += this.Transaction_PropertyChanged;
            this.Transaction.ErrorsChanged += this.Transaction_ErrorsChanged;
            // Fills the three InvoiceBillingDescription properties, which have no backing in the
            // transaction and would otherwise start as null and false.
            this.SetInvoiceBillingDescription();
        }

        /// <summary>
        /// Three-state header checkbox value, which returns CheckedState values; only the approval
        /// and invoice screens show a live state, and they do so only while the lock is free or
        /// their own.
        /// </summary>
        public bool? AllApproved
        {
            get
            {
                // The approval and invoice branches are the same except for the screen kind they
                // test against the lock.
                if ((this.ViewType == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.ApprovalView))
                {
                    // While another screen holds the lock, this screen reports None instead of the
                    // other screen's approvals.
                    if (((this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.None)
                                || (this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.ApprovalView)))
                    {
                        // A transaction ApprovedState of AllApproved maps to All, SomeApproved
                        // maps to Some and NoneApproved maps to None.
                        switch (this.Transaction.ApprovedState)
                        {
                            case ApprovedState.AllApproved:
                                return CheckedState.All;

                            case ApprovedState.SomeApproved:
                                return CheckedState.Some;

                            case ApprovedState.NoneApproved:
                                return CheckedState.None;
                        }

                        // Any ApprovedState outside the three handled cases falls back to None.
                        return CheckedState.None;
                    }

                    return CheckedState.None;
                }

                if ((this.ViewType == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.InvoiceView))
                {
                    if (((this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.None)
                                || (this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.InvoiceView)))
                    {
                        switch (this.Transaction.ApprovedState)
                        {
                            case ApprovedState.AllApproved:
                                return CheckedState.All;

                            case ApprovedState.SomeApproved:
                                return CheckedState.Some;

                            case ApprovedState.NoneApproved:
                                return CheckedState.None;
                        }

                        return CheckedState.None;
                    }

                    return CheckedState.None;
                }

                // The rejections and review-approved screens always report None here.
                return CheckedState.None;
            }

            // A checkbox click is forwarded only on the approval or invoice screen, and only while
            // the lock is free or held by that screen.
            set
            {
                if (this.ViewType == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.ApprovalView)
                {
                    if ((this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.None)
                                || (this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.ApprovalView))
                    {
                        // `value == true` turns both null (the indeterminate state) and false into
                        // "not approved", so only an explicit true approves all.
                        this.Transaction.SetAllApproved(value == true, IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.ApprovalView);
                    }
                    else
                    {
                        // The write is refused while another screen holds the lock, so this
                        // notification prompts the binding to read the getter again and show the
                        // unchanged state.
                        this.OnPropertyChanged("AllApproved", true);
                    }
                }
                else if ((this.ViewType == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.InvoiceView))
                {
                    if ((this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.None)
                                || (this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.InvoiceView))
                    {
                        this.Transaction.SetAllApproved(value == true, IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.InvoiceView);
                    }
                    else
                    {
                        this.OnPropertyChanged("AllApproved", true);
                    }
                }
                else
                {
                    // The rejections and review-approved screens never change approvals; they only
                    // send the notification so the checkbox reverts.
                    this.OnPropertyChanged("AllApproved", true);
                }
            }
        }

        public AttachmentsCollection Attachments
        {
            get
            {
                return this.Transaction.Attachments;
            }
        }

        public IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.ApprovalState BillingApprovalState
        {
            get
            {
                return this.Transaction.BillingApprovalState;
            }
        }

        /// <summary>
        /// Per-transaction billing approval flag, built on the same lock rule as BillingExcluded,
        /// BillingRejected, BillingUnapproved and the Cost flags.
        /// </summary>
        public bool BillingApproved
        {
            get
            {
                // The getter needs the lock to be exactly this screen's, so a free lock (None)
                // reads as false even when the transaction's flag is true.
                return ((this.Transaction.LockedByView == this.ViewType)
                            && this.Transaction.BillingApproved);
            }

            set
            {
                // The setter is looser than the getter: it also accepts a free lock. The
                // transaction receives ViewType with the value.
                if (this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.None
                    || this.Transaction.LockedByView == this.ViewType)
                {
                    this.Transaction.SetBillingApproved(value, this.ViewType);
                }
                else
                {
                    // A refused write leaves the transaction untouched and re-notifies, so a bound
                    // checkbox goes back to the getter's value.
                    this.OnPropertyChanged("BillingApproved", true);
                }
            }
        }

        /// <summary>
        /// The getter shows the billing description no matter which screen holds the lock; only
        /// writes are gated.
        /// </summary>
        public string BillingDescription
        {
            get
            {
                return this.Transaction.BillingDescription;
            }

            // A write goes to the transaction only while the lock is free or this screen's;
            // otherwise the property is just re-notified.
            set
            {
                if (this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.None
                    || this.Transaction.LockedByView == this.ViewType)
                {
                    this.Transaction.SetBillingDescription(value, this.ViewType);
                }
                else
                {
                    this.OnPropertyChanged("BillingDescription", true);
                }

                // Runs whether or not the write was accepted, so the invoice text always matches
                // what BillingDescription now returns.
                this.SetInvoiceBillingDescription();
            }
        }

        /// <summary>
        /// Shows whether billing fields may be edited, based only on workflow status, not on the
        /// lock; Editable covers the lock separately.
        /// </summary>
        public bool BillingEditable
        {
            get
            {
                // Submitted, Rejected and Resubmitted are editable on every screen, while Approved
                // is editable only on the review-approved screen. For example, Approved on the
                // invoice screen gives false.
                return ((((this.BillingWorkflowStatus == IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Submitted)
                                 || (this.BillingWorkflowStatus == IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Rejected))
                                 || (this.BillingWorkflowStatus == IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Resubmitted))
                                 || (((this.ViewType == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.ReviewApprovedView)
                                     && (this.BillingWorkflowStatus == IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Approved))));
            }
        }

        public bool BillingExcluded
        {
            get
            {
                return ((this.Transaction.LockedByView == this.ViewType)
                            && this.Transaction.BillingExcluded);
            }

            set
            {
                if ((this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.None)
                            || (this.Transaction.LockedByView == this.ViewType))
                {
                    this.Transaction.SetBillingExcluded(value, this.ViewType);
                }
                else
                {
                    this.OnPropertyChanged("BillingExcluded", true);
                }
            }
        }

        /// <summary>
        /// Billing amounts and the quantity are read regardless of the lock but written only under
        /// the shared lock rule used by the flag setters.
        /// </summary>
        public decimal BillingExtendedAmount
        {
            get
            {
                return this.Transaction.BillingExtendedAmount;
            }

            set
            {
                if ((this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.None)
                            || (this.Transaction.LockedByView == this.ViewType))
                {
                    this.Transaction.SetBillingExtendedAmount(value, this.ViewType);
                }
                else
                {
                    this.OnPropertyChanged("BillingExtendedAmount", true);
                }
            }
        }

        public decimal BillingQuantity
        {
            get
            {
                return this.Transaction.BillingQuantity;
            }

            set
            {
                if ((this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.None)
                            || (this.Transaction.LockedByView == this.ViewType))
                {
                    this.Transaction.SetBillingQuantity(value, this.ViewType);
                }
                else
                {
                    this.OnPropertyChanged("BillingQuantity", true);
                }
            }
        }

        public bool BillingRejected
        {
            get
            {
                return ((this.Transaction.LockedByView == this.ViewType)
                            && this.Transaction.BillingRejected);
            }

            set
            {
                if ((this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.None)
                            || (this.Transaction.LockedByView == this.ViewType))
                {
                    this.Transaction.SetBillingRejected(value, this.ViewType);
                }
                else
                {
                    this.OnPropertyChanged("BillingRejected", true);
                }
            }
        }

        public bool BillingUnapproved
        {
            get
            {
                return ((this.Transaction.LockedByView == this.ViewType)
                            && this.Transaction.BillingUnapproved);
            }

            set
            {
                if ((this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.None)
                            || (this.Transaction.LockedByView == this.ViewType))
                {
                    this.Transaction.SetBillingUnapproved(value, this.ViewType);
                }
                else
                {
                    this.OnPropertyChanged("BillingUnapproved", true);
                }
            }
        }

        public decimal BillingUnitAmount
        {
            get
            {
                return this.Transaction.BillingUnitAmount;
            }

            set
            {
                if ((this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.None)
                            || (this.Transaction.LockedByView == this.ViewType))
                {
                    this.Transaction.SetBillingUnitAmount(value, this.ViewType);
                }
                else
                {
                    this.OnPropertyChanged("BillingUnitAmount", true);
                }
            }
        }

        public IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus BillingWorkflowStatus
        {
            get
            {
                return this.Transaction.BillingWorkflowStatus;
            }
        }

        /// <summary>
        /// Decides, for each screen kind, which billing workflow statuses let the approval state be
        /// changed.
        /// </summary>
        public bool CanChangeBillingApprovalState
        {
            get
            {
                // Approval allows Submitted only, invoice allows Submitted or Approved, rejections
                // allows Rejected or Resubmitted, and review-approved allows Approved only.
                switch (this.ViewType)
                {
                    case IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.ApprovalView:
                        return this.Transaction.BillingWorkflowStatus == IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Submitted;

                    case IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.InvoiceView:
                        return ((this.Transaction.BillingWorkflowStatus == IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Submitted)
                                        || (this.Transaction.BillingWorkflowStatus == IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Approved));

                    case IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.RejectionsView:
                        return ((this.Transaction.BillingWorkflowStatus == IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Rejected)
                                        || (this.Transaction.BillingWorkflowStatus == IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Resubmitted));

                    case IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.ReviewApprovedView:
                        return this.Transaction.BillingWorkflowStatus == IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Approved;
                }

                // This is reached only when ViewType is outside the four cases, which the
                // constructor prevents.
                return false;
            }
        }

        /// <summary>
        /// Uses the same per-screen status table as CanChangeBillingApprovalState, but applied to
        /// CostWorkflowStatus.
        /// </summary>
        public bool CanChangeCostApprovalState
        {
            get
            {
                switch (this.ViewType)
                {
                    case IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.ApprovalView:
                        return this.Transaction.CostWorkflowStatus == IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Submitted;

                    case IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.InvoiceView:
                        return ((this.Transaction.CostWorkflowStatus == IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Submitted)
                                        || (this.Transaction.CostWorkflowStatus == IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Approved));

                    case IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.RejectionsView:
                        return ((this.Transaction.CostWorkflowStatus == IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Rejected)
                                        || (this.Transaction.CostWorkflowStatus == IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Resubmitted));

                    case IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.ReviewApprovedView:
                        return this.Transaction.CostWorkflowStatus == IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Approved;
                }

                return false;
            }
        }

        /// <summary>
        /// Cost-side flags follow the billing flags: they read as true only under this screen's own
        /// lock, and they are written when the lock is free or this screen's.
        /// </summary>
        public bool CostApproved
        {
            get
            {
                return ((this.Transaction.LockedByView == this.ViewType)
                            && this.Transaction.CostApproved);
            }

            set
            {
                if ((this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.None)
                            || (this.Transaction.LockedByView == this.ViewType))
                {
                    this.Transaction.SetCostApproved(value, this.ViewType);
                }
                else
                {
                    this.OnPropertyChanged("CostApproved", true);
                }
            }
        }

        /// <summary>
        /// Cost counterpart of BillingEditable, using CostWorkflowStatus with the same four-status
        /// rule.
        /// </summary>
        public bool CostEditable
        {
            get
            {
                return ((((this.CostWorkflowStatus == IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Submitted)
                                 || (this.CostWorkflowStatus == IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Rejected))
                                 || (this.CostWorkflowStatus == IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Resubmitted))
                                 || (((this.ViewType == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.ReviewApprovedView)
                                     && (this.CostWorkflowStatus == IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Approved))));
            }
        }

        public decimal CostEnteredExtendedAmount
        {
            get
            {
                return this.Transaction.CostEnteredExtendedAmount;
            }
        }

        public decimal CostExtendedAmount
        {
            get
            {
                return this.Transaction.CostExtendedAmount;
            }
        }

        public decimal CostQuantity
        {
            get
            {
                return this.Transaction.CostQuantity;
            }
        }

        public bool CostRejected
        {
            get
            {
                return ((this.Transaction.LockedByView == this.ViewType)
                            && this.Transaction.CostRejected);
            }

            set
            {
                if ((this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.None)
                            || (this.Transaction.LockedByView == this.ViewType))
                {
                    this.Transaction.SetCostRejected(value, this.ViewType);
                }
                else
                {
                    this.OnPropertyChanged("CostRejected", true);
                }
            }
        }

        public bool CostUnapproved
        {
            get
            {
                return ((this.Transaction.LockedByView == this.ViewType)
                            && this.Transaction.CostUnapproved);
            }

            set
            {
                if ((this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.None)
                            || (this.Transaction.LockedByView == this.ViewType))
                {
                    this.Transaction.SetCostUnapproved(value, this.ViewType);
                }
                else
                {
                    this.OnPropertyChanged("CostUnapproved", true);
                }
            }
        }

        public decimal CostUnitAmount
        {
            get
            {
                return this.Transaction.CostUnitAmount;
            }
        }

        public IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus CostWorkflowStatus
        {
            get
            {
                return this.Transaction.CostWorkflowStatus;
            }
        }

        public string CreditCardName
        {
            get
            {
                return this.Transaction.CreditCardName;
            }
        }

        public string Currency
        {
            get
            {
                return this.Transaction.Currency;
            }
        }

        /// <summary>
        /// The total is supplied from outside this class, for example by code that adds up a
        /// currency group; it is never read from the transaction.
        /// </summary>
        public decimal CurrencySum
        {
            get
            {
                return this.currencySumField;
            }

            set
            {
                // Assigning the same value does nothing, so no extra notifications are raised.
                if ((value != this.CurrencySum))
                {
                    this.currencySumField = value;
                    this.OnPropertyChanged("CurrencySum");
                    // The tooltip is derived from CurrencySum, so it has to be re-notified
                    // whenever the sum changes.
                    this.OnPropertyChanged("CurrencySumToolTip");
                }
            }
        }

        /// <summary>
        /// Only a positive sum gives text. For example, 1234.5 formats as "Total Originating
        /// Expense for this currency: 1,234.50".
        /// </summary>
        public string CurrencySumToolTip
        {
            get
            {
                if ((this.CurrencySum > decimal.Zero))
                {
                    return string.Format("Total Originating Expense for this currency: {0:#,0.00}", this.CurrencySum);
                }

                // A sum of zero or below gives null.
                return null;
            }
        }

        /// <summary>
        /// This is not gated by the lock; any screen can change how the transaction is displayed.
        /// </summary>
        public IxsaRen.ProjectCost.WebSuite.Client.DisplayBy DisplayBy
        {
            get
            {
                return this.Transaction.DisplayBy;
            }

            set
            {
                // The transaction is assigned only when the value actually differs.
                if ((value != this.Transaction.DisplayBy))
                {
                    this.Transaction.DisplayBy = value;
                }
            }
        }

        /// <summary>
        /// The same condition each gated setter checks before writing: the lock is free or this
        /// screen's.
        /// </summary>
        public bool Editable
        {
            get
            {
                return ((this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.None)
                            || (this.Transaction.LockedByView == this.ViewType));
            }
        }

        public bool HasAttachment
        {
            get
            {
                return this.Transaction.HasAttachment;
            }
        }

        public bool HasNote
        {
            get
            {
                return this.Transaction.HasNote;
            }
        }

        public decimal HoursEntered
        {
            get
            {
                return this.Transaction.HoursEntered;
            }
        }

        /// <summary>
        /// Hours paid can be edited under the shared lock rule, while HoursEntered is read-only.
        /// </summary>
        public decimal HoursPaid
        {
            get
            {
                return this.Transaction.HoursPaid;
            }

            set
            {
                if (this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.None
                    || this.Transaction.LockedByView == this.ViewType)
                {
                    this.Transaction.SetHoursPaid(value, this.ViewType);
                }
                else
                {
                    this.OnPropertyChanged("HoursPaid", true);
                }
            }
        }

        /// <summary>
        /// Billing description prepared for invoice display; SetInvoiceBillingDescription is its
        /// only writer.
        /// </summary>
        public string InvoiceBillingDescription { get; private set; }

        /// <summary>
        /// True when the invoice text was cut to four lines and the full text is in the tooltip.
        /// </summary>
        public bool InvoiceBillingDescriptionOverflow { get; private set; }

        /// <summary>
        /// Full billing description re-wrapped for a tooltip; it is null unless the text
        /// overflowed.
        /// </summary>
        public string InvoiceBillingDescriptionToolTip { get; private set; }

        /// <summary>
        /// True when either the billing or the cost side is still Submitted. The lock and the
        /// screen kind are not checked here.
        /// </summary>
        public bool InvoiceCanApprove
        {
            get
            {
                return ((this.BillingWorkflowStatus == IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Submitted)
                                || (this.CostWorkflowStatus == IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus.Submitted));
            }
        }

        /// <summary>
        /// Whitespace-only invoice text counts as having no description.
        /// </summary>
        public bool InvoiceHasBillingDescription
        {
            get
            {
                return !string.IsNullOrWhiteSpace(this.InvoiceBillingDescription);
            }
        }

        public BitmapImage InvoiceWarningImage
        {
            get
            {
                return Images.Warning_Small;
            }
        }

        /// <summary>
        /// Pending changes are reported only to the screen holding the lock, so other screens show
        /// the transaction as unchanged.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                return ((this.Transaction.LockedByView == this.ViewType)
                            && this.Transaction.IsChanged);
            }
        }

        public int LinkedTransactionNumber
        {
            get
            {
                return this.Transaction.LinkedTransactionNumber;
            }
        }

        public decimal OriginatingExpenseAmount
        {
            get
            {
                return this.Transaction.OriginatingExpenseAmount;
            }
        }

        public decimal OriginatingExpenseUnitAmount
        {
            get
            {
                return this.Transaction.OriginatingExpenseUnitAmount;
            }
        }

        public string PayCode
        {
            get
            {
                return this.Transaction.PayCode;
            }
        }

        public string PayCodeDescription
        {
            get
            {
                return this.Transaction.PayCodeDescription;
            }
        }

        public string PayCodeId
        {
            get
            {
                return this.Transaction.PayCodeId;
            }
        }

        public string PayCodeToolTip
        {
            get
            {
                return this.Transaction.PayCodeToolTip;
            }
        }

        public string Project
        {
            get
            {
                return this.Transaction.Project;
            }
        }

        public object ProjectToolTip
        {
            get
            {
                return this.Transaction.ProjectToolTip;
            }
        }

        /// <summary>
        /// Reason code is stricter than the other gated values: reading and writing both need the
        /// lock to be exactly this screen's.
        /// </summary>
        public string ReasonCodeId
        {
            get
            {
                // A free lock or another screen's lock gives an empty string rather than the
                // stored code.
                if ((this.Transaction.LockedByView != this.ViewType))
                {
                    return string.Empty;
                }

                return this.Transaction.ReasonCodeId;
            }

            set
            {
                // A free lock (None) is not enough to write here, unlike most other setters; a
                // reason can be set only once this screen already holds the lock.
                if ((this.Transaction.LockedByView == this.ViewType))
                {
                    this.Transaction.SetReasonCodeId(value, this.ViewType);
                }
                else
                {
                    this.OnPropertyChanged("ReasonCodeId", true);
                }
            }
        }

        /// <summary>
        /// Uses the same strict lock rule as ReasonCodeId for both reading and writing.
        /// </summary>
        public string ReasonNote
        {
            get
            {
                if ((this.Transaction.LockedByView != this.ViewType))
                {
                    return string.Empty;
                }

                return this.Transaction.ReasonNote;
            }

            set
            {
                if ((this.Transaction.LockedByView == this.ViewType))
                {
                    this.Transaction.SetReasonNote(value, this.ViewType);
                }
                else
                {
                    this.OnPropertyChanged("ReasonNote", true);
                }
            }
        }

        public RecordNote RecordNote
        {
            get
            {
                return this.Transaction.RecordNote;
            }
        }

        public string SubCostCategory
        {
            get
            {
                return this.Transaction.SubCostCategory;
            }
        }

        public string Task
        {
            get
            {
                return this.Transaction.Task;
            }
        }

        public object TaskToolTip
        {
            get
            {
                return this.Transaction.TaskToolTip;
            }
        }

        /// <summary>
        /// Validation errors show only on the screen holding the lock, which matches
        /// GetTransactionErrors returning null elsewhere.
        /// </summary>
        public bool TransactionHasErrors
        {
            get
            {
                return ((this.Transaction.LockedByView == this.ViewType)
                            && this.Transaction.HasErrors);
            }
        }

        /// <summary>
        /// The transaction date is nullable and can be edited under the shared lock rule.
        /// </summary>
        public System.Nullable<System.DateTime> TransactionDate
        {
            get
            {
                return this.Transaction.TransactionDate;
            }

            set
            {
                if ((this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.None)
                            || (this.Transaction.LockedByView == this.ViewType))
                {
                    this.Transaction.SetTransactionDate(value, this.ViewType);
                }
                else
                {
                    this.OnPropertyChanged("TransactionDate", true);
                }
            }
        }

        public string TransactionDescription
        {
            get
            {
                return this.Transaction.TransactionDescription;
            }

            set
            {
                if ((this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.None)
                            || (this.Transaction.LockedByView == this.ViewType))
                {
                    this.Transaction.SetTransactionDescription(value, this.ViewType);
                }
                else
                {
                    this.OnPropertyChanged("TransactionDescription", true);
                }
            }
        }

        public int TransactionNumber
        {
            get
            {
                return this.Transaction.TransactionNumber;
            }
        }

        public string TransactionNumberDisplay
        {
            get
            {
                return this.Transaction.TransactionNumberDisplay;
            }
        }

        public IxsaRen.ProjectCost.WebSuite.DataContracts.TransactionType TransactionType
        {
            get
            {
                return this.Transaction.TransactionType;
            }
        }

        public string User
        {
            get
            {
                return this.Transaction.User;
            }
        }

        public object UserToolTip
        {
            get
            {
                return this.Transaction.UserToolTip;
            }
        }

        public string VendorInvoiceNumber
        {
            get
            {
                return this.Transaction.VendorInvoiceNumber;
            }
        }

        /// <summary>
        /// Tells this screen which other screen holds the transaction; it is empty when the lock is
        /// free or held here.
        /// </summary>
        public string WarningMessage
        {
            get
            {
                // All three conditions must hold. For example, with ViewType InvoiceView and
                // LockedByView ApprovalView, the result is "Modified in Approval".
                if ((this.ViewType != IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.None)
                            && (this.Transaction.LockedByView != IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.None)
                            && (this.ViewType != this.Transaction.LockedByView))
                {
                    // The rejections view is labelled "Exceptions" in this message; any lock value
                    // outside the four cases falls through to an empty string.
                    switch (this.Transaction.LockedByView)
                    {
                        case IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.ApprovalView:
                            return "Modified in Approval";

                        case IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.RejectionsView:
                            return "Modified in Exceptions";

                        case IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.InvoiceView:
                            return "Modified in Invoice";

                        case IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.ReviewApprovedView:
                            return "Modified in Review Approved";
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// True only when the lock is exactly this screen's; the Transaction Get and error members
        /// rely on this form.
        /// </summary>
        private bool IsLockedByCurrentView
        {
            get
            {
                return this.Transaction.LockedByView == this.ViewType;
            }
        }

        /// <summary>
        /// True when the lock is free or this screen's; the Set and IsChanged helper methods below
        /// rely on this form.
        /// </summary>
        private bool IsLockedByNoneOrCurrentView
        {
            get
            {
                return ((this.Transaction.LockedByView == IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType.None)
                            || (this.IsLockedByCurrentView));
            }
        }

        private IxsaRen.ProjectCost.WebSuite.Client.Approval.Transaction Transaction
        {
            get
            {
                return this.transactionField;
            }
        }

        private IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType ViewType
        {
            get
            {
                return this.viewTypeField;
            }
        }

        /// <summary>
        /// Marks attachments as changed on the transaction only when the shared lock rule allows
        /// it; otherwise the call does nothing.
        /// </summary>
        public void AttachmentsChanged()
        {
            if (this.IsLockedByNoneOrCurrentView)
            {
                this.Transaction.SetAttachmentsIsChanged(this.ViewType);
            }
        }

        /// <summary>
        /// Clears the reason code by setting an empty string. Unlike the ReasonCodeId setter, this
        /// also goes ahead when the lock is free.
        /// </summary>
        public void ClearReason()
        {
            if (this.IsLockedByNoneOrCurrentView)
            {
                this.Transaction.SetReasonCodeId(string.Empty, this.ViewType);
            }
        }

        /// <summary>
        /// Returns the transaction's errors for one property only when this screen holds the lock;
        /// otherwise it returns null, so other screens show no errors.
        /// </summary>
        public IEnumerable GetTransactionErrors(string propertyName)
        {
            if (this.IsLockedByCurrentView)
            {
                return this.Transaction.GetErrors(propertyName);
            }

            return null;
        }

        /// <summary>
        /// Marks the record note as changed on the transaction, under the same gate as
        /// AttachmentsChanged.
        /// </summary>
        public void RecordNoteChanged()
        {
            if (this.IsLockedByNoneOrCurrentView)
            {
                this.Transaction.SetRecordNoteIsChanged(this.ViewType);
            }
        }

        /// <summary>
        /// Has no lock check here; ViewType is passed so the transaction can decide which screen's
        /// changes to undo.
        /// </summary>
        public void UndoChanges()
        {
            this.Transaction.UndoChanges(this.ViewType);
        }

        /// <summary>
        /// Rebuilds the three invoice description properties from BillingDescription and then
        /// notifies all of them, plus InvoiceHasBillingDescription, which depends on them.
        /// </summary>
        private void SetInvoiceBillingDescription()
        {
            // A null description clears the text to empty, turns overflow off and sets the tooltip
            // to null.
            if (this.BillingDescription == null)
            {
                this.InvoiceBillingDescription = string.Empty;
                this.InvoiceBillingDescriptionOverflow = false;
                this.InvoiceBillingDescriptionToolTip = null;
            }
            else
            {
                List<string> wrapped = null;
                var overflow = false;

                // The setting decides whether the invoice text is limited to four lines of width
                // 50 or left effectively unwrapped.
                if (App.Data.SystemSettings.StandardSalesOrderComments)
                {
                    // Trailing empty lines are removed before counting, so blank lines at the end
                    // cannot by themselves push the text past four lines.
                    wrapped = this.BillingDescription.WordWrap(50, RemoveEmptyLines.Trailing).ToList();
                    // More than four wrapped lines counts as overflow. For example, a text that
                    // wraps into 6 lines gives overflow true and shows its first 4 lines.
                    overflow = (wrapped.Count > 4);
                }
                else
                {
                    // With int.MaxValue as the width there is no practical width limit, so
                    // overflow cannot happen on this branch.
                    wrapped = this.BillingDescription.WordWrap(int.MaxValue, RemoveEmptyLines.Trailing).ToList();
                    overflow = false;
                }

                if (overflow)
                {
                    // Joins the first four wrapped lines with "\n" for display; the remaining
                    // lines appear only in the tooltip.
                    this.InvoiceBillingDescription = string.Join("\n", wrapped.GetRange(0, Math.Min(wrapped.Count, 4)));
                    this.InvoiceBillingDescriptionOverflow = true;
                    // The tooltip wraps the full original description again at width 80, without
                    // the trailing-line option, and joins the lines with "\r".
                    this.InvoiceBillingDescriptionToolTip = string.Join("\r", this.BillingDescription.WordWrap(80));
                }
                else
                {
                    this.InvoiceBillingDescription = string.Join("\n", wrapped);
                    this.InvoiceBillingDescriptionOverflow = false;
                    this.InvoiceBillingDescriptionToolTip = null;
                }
            }

            // These notifications are raised on every call, even when nothing changed, so bindings
            // always pick up the result.
            this.OnPropertyChanged("InvoiceBillingDescription");
            this.OnPropertyChanged("InvoiceBillingDescriptionOverflow");
            this.OnPropertyChanged("InvoiceBillingDescriptionToolTip");
            this.OnPropertyChanged("InvoiceHasBillingDescription");
        }

        /// <summary>
        /// Passes the transaction's validation changes to this view model, but sends per-property
        /// error events only for the two reason fields.
        /// </summary>
        private void Transaction_ErrorsChanged(object sender, System.ComponentModel.DataErrorsChangedEventArgs e)
        {
            this.OnPropertyChanged("TransactionHasErrors");
            this.OnPropertyChanged("HasErrors");

            // A blank property name means errors for the whole object changed, so it is forwarded
            // as a null name.
            if (string.IsNullOrWhiteSpace(e.PropertyName))
            {
                this.OnErrorsChanged(null);
            }

            // A blank name matches no case here, so after the null forward nothing more is raised;
            // errors on other properties raise only the two notifications above.
            switch (e.PropertyName)
            {
                case "ReasonCodeId":
                    this.OnErrorsChanged("ReasonCodeId");
                    break;

                case "ReasonNote":
                    this.OnErrorsChanged("ReasonNote");
                    break;
            }
        }

        /// <summary>
        /// Translates transaction property names into this view model's property names, so bindings
        /// on this class refresh when the transaction changes underneath it.
        /// </summary>
        private void Transaction_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A blank name means all properties changed, so every binding is refreshed and nothing
            // more is needed.
            if (string.IsNullOrWhiteSpace(e.PropertyName))
            {
                this.OnPropertyChanged((string)null);
                return;
            }

            // Names not listed here, such as the cost amounts or workflow statuses, raise no
            // notification on this view model.
            switch (e.PropertyName)
            {
                // Both names affect only the AllApproved checkbox, so each maps to that one
                // property.
                case "ApproveType":
                case "ApprovedState":
                    this.OnPropertyChanged("AllApproved", true);
                    break;

                case "BillingApprovalState":
                    this.OnPropertyChanged("BillingApprovalState");
                    break;

                case "BillingApproved":
                    this.OnPropertyChanged("BillingApproved");
                    break;

                // The invoice description is rebuilt before BillingDescription is notified, so
                // bindings that read both see matching values.
                case "BillingDescription":
                    this.SetInvoiceBillingDescription();
                    this.OnPropertyChanged("BillingDescription");
                    break;

                case "BillingExcluded":
                    this.OnPropertyChanged("BillingExcluded");
                    break;

                case "BillingExtendedAmount":
                    this.OnPropertyChanged("BillingExtendedAmount");
                    break;

                case "BillingQuantity":
                    this.OnPropertyChanged("BillingQuantity");
                    break;

                case "BillingRejected":
                    this.OnPropertyChanged("BillingRejected");
                    break;

                case "BillingUnapproved":
                    this.OnPropertyChanged("BillingUnapproved");
                    break;

                case "BillingUnitAmount":
                    this.OnPropertyChanged("BillingUnitAmount");
                    break;

                case "CostApproved":
                    this.OnPropertyChanged("CostApproved");
                    break;

                case "CostRejected":
                    this.OnPropertyChanged("CostRejected");
                    break;

                case "CostUnapproved":
                    this.OnPropertyChanged("CostUnapproved");
                    break;

                case "HasAttachment":
                    this.OnPropertyChanged("HasAttachment");
                    break;

                // WarningMessage is included here together with the two error properties.
                case "HasErrors":
                    this.OnPropertyChanged("HasErrors");
                    this.OnPropertyChanged("TransactionHasErrors");
                    this.OnPropertyChanged("WarningMessage");
                    break;

                case "HasNote":
                    this.OnPropertyChanged("HasNote");
                    break;

                case "HoursPaid":
                    this.OnPropertyChanged("HoursPaid");
                    break;

                case "IsChanged":
                    this.OnPropertyChanged("IsChanged");
                    break;

                // A lock change alters the result of every lock-gated getter, so each of them is
                // re-notified together with Editable, BillingEditable and WarningMessage.
                case "LockedByView":
                    this.OnPropertyChanged("BillingApproved");
                    this.OnPropertyChanged("BillingEditable");
                    this.OnPropertyChanged("BillingExcluded");
                    this.OnPropertyChanged("BillingRejected");
                    this.OnPropertyChanged("BillingUnapproved");
                    this.OnPropertyChanged("CostApproved");
                    this.OnPropertyChanged("CostRejected");
                    this.OnPropertyChanged("CostUnapproved");
                    this.OnPropertyChanged("Editable");
                    this.OnPropertyChanged("IsChanged");
                    this.OnPropertyChanged("ReasonCodeId");
                    this.OnPropertyChanged("ReasonNote");
                    this.OnPropertyChanged("TransactionHasErrors");
                    this.OnPropertyChanged("WarningMessage");
                    break;

                case "PayCode":
                    this.OnPropertyChanged("PayCode");
                    break;

                case "PayCodeToolTip":
                    this.OnPropertyChanged("PayCodeToolTip");
                    break;

                case "Project":
                    this.OnPropertyChanged("Project");
                    break;

                case "ProjectToolTip":
                    this.OnPropertyChanged("ProjectToolTip");
                    break;

                case "ReasonCodeId":
                    this.OnPropertyChanged("ReasonCodeId");
                    break;

                case "ReasonNote":
                    this.OnPropertyChanged("ReasonNote");
                    break;

                case "Task":
                    this.OnPropertyChanged("Task");
                    break;

                case "TaskToolTip":
                    this.OnPropertyChanged("TaskToolTip");
                    break;

                case "TransactionDate":
                    this.OnPropertyChanged("TransactionDate");
                    break;

                case "TransactionDescription":
                    this.OnPropertyChanged("TransactionDescription");
                    break;

                case "User":
                    this.OnPropertyChanged("User");
                    break;

                case "UserToolTip":
                    this.OnPropertyChanged("UserToolTip");
                    break;
            }
        }
    }
}
