using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService;
using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    /// <summary>
    /// One row of the Submit screen's submission list: the unsubmitted batch (no submission time), a batch
    /// submitted at SubmissionDateTime, the "get more" paging row, or the placeholder shown while the first
    /// page loads. A batch loads its transactions (TimeExpense_GetSubmissionTransactions) when first asked
    /// for them.
    /// </summary>
    public class Submission : Observable
    {
        private readonly ObservableCollection<SubmissionTransaction> allTransactions = new ObservableCollection<SubmissionTransaction>();
        private readonly ICollection<int> selectedTransactionNumbers;
        private bool hasSubmittedField;
        private bool loadRequested;
        private bool includeTime = true;
        private bool includeExpense = true;
        private DateTime? dateRangeStart;
        private DateTime? dateRangeEnd;

        /// <summary>The placeholder row shown while the first page loads.</summary>
        public Submission()
        {
            IsLoading = true;
            Transactions = new ObservableCollection<SubmissionTransaction>();
        }

        /// <summary>The paging row: picks up after the batch submitted at <paramref name="startFrom"/>.</summary>
        public Submission(DateTime? startFrom)
            : this()
        {
            IsLoading = false;
            IsGetMoreSubmissions = true;
            LastSubmissionDateTime = startFrom;
        }

        /// <summary>
        /// A batch from the server. For the unsubmitted batch, <paramref name="selectedTransactionNumbers"/>
        /// holds the transaction numbers ticked before the last refresh, ticked again once loaded.
        /// </summary>
        public Submission(GetSubmissionListResponse.Submission submission, ICollection<int> selectedTransactionNumbers)
            : this()
        {
            IsLoading = false;
            SubmissionDateTime = submission.SubmissionDateTime;
            TransactionCount = submission.TransactionCount;
            this.selectedTransactionNumbers = selectedTransactionNumbers == null ? null : new List<int>(selectedTransactionNumbers);
        }

        public bool IsLoading { get; private set; }

        public bool IsGetMoreSubmissions { get; private set; }

        /// <summary>For the paging row: the submission time of the last batch shown, where the next page starts.</summary>
        public DateTime? LastSubmissionDateTime { get; private set; }

        /// <summary>For the paging row: true once selecting it has asked for the next page.</summary>
        public bool RetrievingSubmissions { get; private set; }

        public bool IsUnsubmitted
        {
            get { return !IsLoading && !IsGetMoreSubmissions && SubmissionDateTime == null; }
        }

        public DateTime? SubmissionDateTime { get; private set; }

        public int TransactionCount { get; private set; }

        /// <summary>True while any transaction of the batch is ticked for submission.</summary>
        public bool HasSubmitted
        {
            get { return hasSubmittedField; }
            private set
            {
                if (value != hasSubmittedField)
                {
                    hasSubmittedField = value;
                    OnPropertyChanged(nameof(HasSubmitted));
                }
            }
        }

        /// <summary>The transactions the current type and date filter lets through.</summary>
        public ObservableCollection<SubmissionTransaction> Transactions { get; private set; }

        public override string ToString()
        {
            if (IsLoading)
            {
                return "Loading...";
            }
            if (IsGetMoreSubmissions)
            {
                return RetrievingSubmissions ? "Retrieving..." : "More...";
            }
            if (IsUnsubmitted)
            {
                return string.Format("Unsubmitted ({0})", TransactionCount);
            }
            return string.Format("{0:g} ({1})", SubmissionDateTime, TransactionCount);
        }

        /// <summary>Called when the row is selected: a paging row notes that its page is being retrieved.</summary>
        public void Selected()
        {
            if (IsGetMoreSubmissions && !RetrievingSubmissions)
            {
                RetrievingSubmissions = true;
                OnPropertyChanged(nameof(RetrievingSubmissions));
            }
        }

        /// <summary>
        /// Filters the batch by type and date (either end may be open) and, on first use, loads it.
        /// </summary>
        public void SetActiveTransactions(bool includeTime, bool includeExpense, DateTime? dateRangeStart, DateTime? dateRangeEnd)
        {
            this.includeTime = includeTime;
            this.includeExpense = includeExpense;
            this.dateRangeStart = dateRangeStart;
            this.dateRangeEnd = dateRangeEnd;
            if (!loadRequested && !IsLoading && !IsGetMoreSubmissions)
            {
                loadRequested = true;
                GetTransactions();
            }
            ApplyFilter();
        }

        /// <summary>Replaces the batch's transactions (the answer to GetSubmissionTransactions).</summary>
        public void SetTransactions(IEnumerable<DataContracts.TimeExpense.SubmissionTransaction> transactions, DisplayBy displayBy)
        {
            loadRequested = true;
            foreach (var transaction in allTransactions)
            {
                transaction.PropertyChanged -= Transaction_PropertyChanged;
            }
            allTransactions.Clear();
            foreach (var item in transactions)
            {
                var transaction = new SubmissionTransaction(item, IsUnsubmitted) { DisplayBy = displayBy };
                if (IsUnsubmitted && selectedTransactionNumbers != null && selectedTransactionNumbers.Contains(item.TransactionNumber))
                {
                    transaction.Submit = true;
                }
                transaction.PropertyChanged += Transaction_PropertyChanged;
                allTransactions.Add(transaction);
            }
            TransactionCount = allTransactions.Count;
            OnPropertyChanged(nameof(TransactionCount));
            UpdateHasSubmitted();
            ApplyFilter();
        }

        private void ApplyFilter()
        {
            Transactions.Clear();
            foreach (var transaction in allTransactions.Where(t =>
                ((t.TransactionType == DataContracts.TransactionType.Time && includeTime) ||
                 (t.TransactionType == DataContracts.TransactionType.Expense && includeExpense)) &&
                (dateRangeStart == null || t.TransactionDate >= dateRangeStart.Value.Date) &&
                (dateRangeEnd == null || t.TransactionDate <= dateRangeEnd.Value.Date)))
            {
                Transactions.Add(transaction);
            }
        }

        private void GetTransactions()
        {
            var request = new GetSubmissionTransactionsRequest
            {
                Context = App.Data.GetEncryptedSessionContext(),
                SubmissionDateTime = SubmissionDateTime
            };
            var userState = new AsyncUserState();
            var client = new ProjectCostServiceClient();
            client.TimeExpense_GetSubmissionTransactionsCompleted += (s, e) =>
            {
                client.CloseAsync(e.UserState);
                client = null;
                if (App.LoggedIn && ProjectCostServiceClient.CheckErrors(e) && userState.IsCurrentContext())
                {
                    if (e.Result.Success)
                    {
                        SetTransactions(e.Result.SubmissionTransactions, App.Data.DisplayBy);
                    }
                    else
                    {
                        loadRequested = false;
                        MessageWindow.ShowResponseErrorMessage(e);
                    }
                }
            };
            client.TimeExpense_GetSubmissionTransactionsAsync(request, userState);
        }

        private void Transaction_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SubmissionTransaction.Submit))
            {
                UpdateHasSubmitted();
            }
        }

        private void UpdateHasSubmitted()
        {
            HasSubmitted = IsUnsubmitted && allTransactions.Any(t => t.Submit);
        }
    }
}
