/*
 * Defines the JSON request and response contracts for time and expense operations. Requests mostly
 * carry a companyId and userId pair plus the query or save parameters, and responses wrap single
 * records or typed collections. Newtonsoft's JsonProperty attributes fix every camelCase wire
 * name, so renaming a C# property leaves the JSON unchanged, but editing an attribute string
 * changes the contract. Date fields are split: some go through DateOnlyConverter, while timestamp
 * fields such as submissionDateTime, reportDateTime and submittedDateTime use the serializer's
 * default DateTime handling. The collection types are empty Collection<T> subclasses, so they read
 * and write as plain JSON arrays.
 */
using System;
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    /// <summary>
    /// Returns an expense transaction together with its project, task, pay-code rates and exchange
    /// rate. Only this response carries exchangeRate; GetTimeTransactionResponse has the same shape
    /// without it. Any key missing from the JSON leaves its property null.
    /// </summary>
    public class GetExpenseTransactionResponse
    {
        [JsonProperty("exchangeRate")]
        public ExchangeRate ExchangeRate { get; set; }
        [JsonProperty("payCodeRates")]
        public PayCodeRates PayCodeRates { get; set; }
        [JsonProperty("project")]
        public Project Project { get; set; }
        [JsonProperty("task")]
        public Task Task { get; set; }
        [JsonProperty("transaction")]
        public ExpenseTransaction Transaction { get; set; }
    }

    /// <summary>
    /// Describes a date range by StartDate and EndDate, both passed through DateOnlyConverter. The
    /// class does not check that StartDate precedes EndDate or that either date is set; an unset
    /// date stays default(DateTime).
    /// </summary>
    public class GetMonthSummaryRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }
        [JsonProperty("endDate"), JsonConverter(typeof(DateOnlyConverter))]
        public DateTime EndDate { get; set; }
        [JsonProperty("startDate"), JsonConverter(typeof(DateOnlyConverter))]
        public DateTime StartDate { get; set; }
        [JsonProperty("userId")]
        public string UserId { get; set; }
    }

    /// <summary>
    /// DaySummaries is null rather than empty when the daySummaries key is missing, so callers
    /// should check for null before enumerating.
    /// </summary>
    public class GetMonthSummaryResponse
    {
        [JsonProperty("daySummaries")]
        public DaySummaryCollection DaySummaries { get; set; }
    }

    /// <summary>
    /// RejectedTransactions follows the same rule: it is null when its key is missing and an empty
    /// collection when the JSON holds [].
    /// </summary>
    public class GetRejectedTransactionsResponse
    {
        [JsonProperty("rejectedTransactions")]
        public RejectedTransactionCollection RejectedTransactions { get; set; }
    }

    public class GetReportsResponse
    {
        [JsonProperty("reports")]
        public ReportCollection Reports { get; set; }
    }

    /// <summary>
    /// The OFX document travels as one opaque string. This contract does no parsing or validation
    /// of its content.
    /// </summary>
    public class GetStatementTransactionsFromOfxRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }
        [JsonProperty("ofxDocument")]
        public string OfxDocument { get; set; }
        [JsonProperty("userId")]
        public string UserId { get; set; }
    }

    /// <summary>
    /// Returns statement lines in the same StatementTransaction shape that
    /// SaveStatementTransactionsRequest sends back, so a fetched list can be edited and resubmitted
    /// without mapping.
    /// </summary>
    public class GetStatementTransactionsResponse
    {
        [JsonProperty("statementTransactions")]
        public StatementTransactionCollection StatementTransactions { get; set; }
    }

    /// <summary>
    /// StartFrom is nullable and has no DateOnlyConverter, so it keeps its full date and time on
    /// the wire. An unset value stays null instead of becoming DateTime.MinValue.
    /// </summary>
    public class GetSubmissionListRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }
        [JsonProperty("startFrom")]
        public DateTime? StartFrom { get; set; }
        [JsonProperty("userId")]
        public string UserId { get; set; }
    }

    /// <summary>
    /// HasMoreSubmissions is a plain bool, so a response that omits the key reads as false.
    /// </summary>
    public class GetSubmissionListResponse
    {
        [JsonProperty("hasMoreSubmissions")]
        public bool HasMoreSubmissions { get; set; }
        [JsonProperty("submissions")]
        public SubmissionCollection Submissions { get; set; }
    }

    /// <summary>
    /// SubmissionDateTime is nullable here, while SaveSubmissionTransactionsRequest declares the
    /// same wire name as a non-nullable DateTime. Null can therefore be sent on this request but
    /// not on the save.
    /// </summary>
    public class GetSubmissionTransactionsRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }
        [JsonProperty("submissionDateTime")]
        public DateTime? SubmissionDateTime { get; set; }
        [JsonProperty("userId")]
        public string UserId { get; set; }
    }

    public class GetSubmissionTransactionsResponse
    {
        [JsonProperty("submissionTransactions")]
        public SubmissionTransactionCollection SubmissionTransactions { get; set; }
    }

    /// <summary>
    /// Same layout as GetExpenseTransactionResponse minus exchangeRate, with Transaction typed as
    /// TimeTransaction.
    /// </summary>
    public class GetTimeTransactionResponse
    {
        [JsonProperty("payCodeRates")]
        public PayCodeRates PayCodeRates { get; set; }
        [JsonProperty("project")]
        public Project Project { get; set; }
        [JsonProperty("task")]
        public Task Task { get; set; }
        [JsonProperty("transaction")]
        public TimeTransaction Transaction { get; set; }
    }

    /// <summary>
    /// TransactionNumber is a non-nullable int, so a request built without setting it sends 0.
    /// </summary>
    public class GetTransactionRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }
        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }
        [JsonProperty("userId")]
        public string UserId { get; set; }
    }

    /// <summary>
    /// Carries only a StartDate; the week's extent is not part of the contract. The date goes
    /// through DateOnlyConverter like the month request's bounds.
    /// </summary>
    public class GetWeekSummaryRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }
        [JsonProperty("startDate"), JsonConverter(typeof(DateOnlyConverter))]
        public DateTime StartDate { get; set; }
        [JsonProperty("userId")]
        public string UserId { get; set; }
    }

    /// <summary>
    /// Holds two separate collections under two keys, each of which may be null independently if
    /// its key is absent.
    /// </summary>
    public class GetWeekSummaryResponse
    {
        [JsonProperty("projectTaskSummaries")]
        public WeekSummaryProjectTaskCollection ProjectTaskSummaries { get; set; }
        [JsonProperty("recentProjectTaskSummaries")]
        public WeekSummaryRecentProjectTaskCollection RecentProjectTaskSummaries { get; set; }
    }

    /// <summary>
    /// The DateBegin and DateEnd bounds use DateOnlyConverter, but ReportDateTime does not and
    /// keeps its time component. IncludeExpense and IncludeTime both default to false, so a request
    /// that sets neither sends false for both.
    /// </summary>
    public class PrepareReportRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }
        [JsonProperty("dateBegin"), JsonConverter(typeof(DateOnlyConverter))]
        public DateTime DateBegin { get; set; }
        [JsonProperty("dateEnd"), JsonConverter(typeof(DateOnlyConverter))]
        public DateTime DateEnd { get; set; }
        [JsonProperty("includeExpense")]
        public bool IncludeExpense { get; set; }
        [JsonProperty("includeTime")]
        public bool IncludeTime { get; set; }
        [JsonProperty("projectId")]
        public string ProjectId { get; set; }
        [JsonProperty("reportDateTime")]
        public DateTime ReportDateTime { get; set; }
        [JsonProperty("userId")]
        public string UserId { get; set; }
        /// <summary>
        /// Builds a six-line text dump with string.Format, one "  Name: value\n" line per field in
        /// fixed order. CompanyId and UserId are not included. Dates format with the current
        /// culture and bools render as True or False. For example, with IncludeExpense true and
        /// ProjectId "P1", the output contains "  IncludeExpense: True\n" and "  ProjectId: P1\n".
        /// A null ProjectId produces "  ProjectId: \n" because string.Format writes null arguments
        /// as empty text.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
"  DateBegin: {0}\n" +
"  DateEnd: {1}\n" +
"  IncludeExpense: {2}\n" +
"  IncludeTime: {3}\n" +
"  ProjectId: {4}\n" +
"  ReportDateTime: {5}\n",
new object[] {
    this.DateBegin,
    this.DateEnd,
    this.IncludeExpense,
    this.IncludeTime,
    this.ProjectId,
    this.ReportDateTime
});
        }
    }

    /// <summary>
    /// Context is returned as a single string. This contract attaches no structure to it.
    /// </summary>
    public class PrepareReportResponse
    {
        [JsonProperty("context")]
        public string Context { get; set; }
    }

    /// <summary>
    /// The three Allow*CostCategory flags are independent bools with no rule tying them together,
    /// and each reads as false when its key is missing. TaskNumber is an int beside the string
    /// TaskId, so both identifiers travel together.
    /// </summary>
    public class RecentDaySummaryTransaction
    {
        [JsonProperty("allowLaborCostCategory")]
        public bool AllowLaborCostCategory { get; set; }
        [JsonProperty("allowPurchaseCostCategory")]
        public bool AllowPurchaseCostCategory { get; set; }
        [JsonProperty("allowSubcontractCostCategory")]
        public bool AllowSubcontractCostCategory { get; set; }
        [JsonProperty("projectDescription")]
        public string ProjectDescription { get; set; }
        [JsonProperty("projectId")]
        public string ProjectId { get; set; }
        [JsonProperty("taskDescription")]
        public string TaskDescription { get; set; }
        [JsonProperty("taskId")]
        public string TaskId { get; set; }
        [JsonProperty("taskNumber")]
        public int TaskNumber { get; set; }
    }

    /// <summary>
    /// Adds nothing to Collection&lt;T&gt;, so it accepts duplicates and null elements and
    /// serializes as a JSON array. The same holds for every other *Collection class in this
    /// namespace.
    /// </summary>
    public class RecentDaySummaryTransactionCollection : System.Collections.ObjectModel.Collection<RecentDaySummaryTransaction>
    {
    }

    /// <summary>
    /// Carries both ExpenseAmount and Hours as decimals, with TransactionType alongside them.
    /// Neither amount is nullable, so an unused one arrives as 0 rather than null.
    /// </summary>
    public class RejectedTransaction
    {
        [JsonProperty("expenseAmount")]
        public decimal ExpenseAmount { get; set; }
        [JsonProperty("hours")]
        public decimal Hours { get; set; }
        [JsonProperty("projectDescription")]
        public string ProjectDescription { get; set; }
        [JsonProperty("projectId")]
        public string ProjectId { get; set; }
        [JsonProperty("taskDescription")]
        public string TaskDescription { get; set; }
        [JsonProperty("taskId")]
        public string TaskId { get; set; }
        [JsonProperty("taskNumber")]
        public int TaskNumber { get; set; }
        /// <summary>
        /// TransactionDate uses DateOnlyConverter, which matches the transactionDate field on
        /// StatementTransaction, SubmissionTransaction and TimeTransaction.
        /// </summary>
        [JsonProperty("transactionDate"), JsonConverter(typeof(DateOnlyConverter))]
        public DateTime TransactionDate { get; set; }
        [JsonProperty("transactionDescription")]
        public string TransactionDescription { get; set; }
        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }
        [JsonProperty("transactionType")]
        public TransactionType TransactionType { get; set; }
        [JsonProperty("userId")]
        public string UserId { get; set; }
    }

    public class RejectedTransactionCollection : System.Collections.ObjectModel.Collection<RejectedTransaction>
    {
    }

    /// <summary>
    /// Id, Title and ReportDescription are all strings; each is null when its key is absent.
    /// </summary>
    public class Report
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("title")]
        public string Title { get; set; }
        [JsonProperty("reportDescription")]
        public string ReportDescription { get; set; }
    }

    public class ReportCollection : System.Collections.ObjectModel.Collection<Report>
    {
    }

    /// <summary>
    /// Pairs an ExpenseTransaction with an optional RecordNote. RecordNote is a reference type, so
    /// it is sent as null when not set.
    /// </summary>
    public class SaveExpenseTransactionRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }
        [JsonProperty("recordNote")]
        public RecordNote RecordNote { get; set; }
        [JsonProperty("transaction")]
        public ExpenseTransaction Transaction { get; set; }
        [JsonProperty("userId")]
        public string UserId { get; set; }
    }

    /// <summary>
    /// Each of the three fields is non-nullable, so an omitted linkedTransactionNumber or
    /// transactionNumber reads as 0 and hasStatementTransactions reads as false.
    /// </summary>
    public class SaveExpenseTransactionResponse
    {
        [JsonProperty("hasStatementTransactions")]
        public bool HasStatementTransactions { get; set; }
        [JsonProperty("linkedTransactionNumber")]
        public int LinkedTransactionNumber { get; set; }
        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }
    }

    /// <summary>
    /// Sends back a StatementTransactionCollection, the same type GetStatementTransactionsResponse
    /// returns.
    /// </summary>
    public class SaveStatementTransactionsRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }
        [JsonProperty("statementTransactions")]
        public StatementTransactionCollection StatementTransactions { get; set; }
        [JsonProperty("userId")]
        public string UserId { get; set; }
    }

    /// <summary>
    /// TransactionNumbers is an IntCollection. SubmissionDateTime is non-nullable without a
    /// converter, so an unset value serializes as DateTime.MinValue with its time component.
    /// </summary>
    public class SaveSubmissionTransactionsRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }
        [JsonProperty("submissionDateTime")]
        public DateTime SubmissionDateTime { get; set; }
        [JsonProperty("transactionNumbers")]
        public IntCollection TransactionNumbers { get; set; }
        [JsonProperty("userId")]
        public string UserId { get; set; }
    }

    /// <summary>
    /// Mirrors SaveExpenseTransactionRequest but carries a TimeTransaction. Its response,
    /// SaveTimeTransactionResponse, returns only the transaction number.
    /// </summary>
    public class SaveTimeTransactionRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }
        [JsonProperty("recordNote")]
        public RecordNote RecordNote { get; set; }
        [JsonProperty("transaction")]
        public TimeTransaction Transaction { get; set; }
        [JsonProperty("userId")]
        public string UserId { get; set; }
    }

    public class SaveTimeTransactionResponse
    {
        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }
    }

    /// <summary>
    /// Carries only identity, TaskNumber, CostQuantity and two dates, a small subset of
    /// TimeTransaction's fields. TransactionDate uses DateOnlyConverter, but SubmittedDateTime does
    /// not.
    /// </summary>
    public class SaveTimeTransactionUsingDefaultsRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }
        [JsonProperty("costQuantity")]
        public decimal CostQuantity { get; set; }
        [JsonProperty("submittedDateTime")]
        public DateTime SubmittedDateTime { get; set; }
        [JsonProperty("taskNumber")]
        public int TaskNumber { get; set; }
        [JsonProperty("transactionDate"), JsonConverter(typeof(DateOnlyConverter))]
        public DateTime TransactionDate { get; set; }
        [JsonProperty("userId")]
        public string UserId { get; set; }
    }

    /// <summary>
    /// TransactionType is a string here, while RejectedTransaction and SubmissionTransaction type
    /// the same wire name as TransactionType. Values are not interchangeable between these classes
    /// without conversion. Both PostedDate and TransactionDate go through DateOnlyConverter.
    /// </summary>
    public class StatementTransaction
    {
        [JsonProperty("accountType")]
        public string AccountType { get; set; }
        [JsonProperty("billingDescription")]
        public string BillingDescription { get; set; }
        [JsonProperty("cardName")]
        public string CardName { get; set; }
        /// <summary>
        /// The bool flags Exclude, IsCredit, IsDuplicate, IsUserImported, ProjectInvalid and
        /// TaskInvalid are independent. The contract enforces no combination, and each reads as
        /// false when absent.
        /// </summary>
        [JsonProperty("exclude")]
        public bool Exclude { get; set; }
        [JsonProperty("financialInstitution")]
        public string FinancialInstitution { get; set; }
        [JsonProperty("isCredit")]
        public bool IsCredit { get; set; }
        [JsonProperty("isDuplicate")]
        public bool IsDuplicate { get; set; }
        [JsonProperty("isUserImported")]
        public bool IsUserImported { get; set; }
        [JsonProperty("last4")]
        public string Last4 { get; set; }
        [JsonProperty("nameOnCard")]
        public string NameOnCard { get; set; }
        [JsonProperty("originalDescription")]
        public string OriginalDescription { get; set; }
        [JsonProperty("postedDate"), JsonConverter(typeof(DateOnlyConverter))]
        public DateTime PostedDate { get; set; }
        [JsonProperty("projectDescription")]
        public string ProjectDescription { get; set; }
        [JsonProperty("projectId")]
        public string ProjectId { get; set; }
        [JsonProperty("projectInvalid")]
        public bool ProjectInvalid { get; set; }
        [JsonProperty("taskDescription")]
        public string TaskDescription { get; set; }
        [JsonProperty("taskId")]
        public string TaskId { get; set; }
        [JsonProperty("taskInvalid")]
        public bool TaskInvalid { get; set; }
        [JsonProperty("taskNumber")]
        public int TaskNumber { get; set; }
        /// <summary>
        /// TransactionAmount is a decimal; its sign and IsCredit are separate fields, and nothing
        /// here links them.
        /// </summary>
        [JsonProperty("transactionAmount")]
        public decimal TransactionAmount { get; set; }
        [JsonProperty("transactionDate"), JsonConverter(typeof(DateOnlyConverter))]
        public DateTime TransactionDate { get; set; }
        [JsonProperty("transactionDescription")]
        public string TransactionDescription { get; set; }
        /// <summary>
        /// TransactionId and TransactionIdHash are two separate strings. This class neither
        /// computes nor checks the hash.
        /// </summary>
        [JsonProperty("transactionId")]
        public string TransactionId { get; set; }
        [JsonProperty("transactionIdHash")]
        public string TransactionIdHash { get; set; }
        [JsonProperty("transactionType")]
        public string TransactionType { get; set; }
        [JsonProperty("userId")]
        public string UserId { get; set; }
    }

    public class StatementTransactionCollection : System.Collections.ObjectModel.Collection<StatementTransaction>
    {
    }

    /// <summary>
    /// SubmissionDateTime is nullable, so a Submission can exist with a TransactionCount but no
    /// time.
    /// </summary>
    public class Submission
    {
        [JsonProperty("submissionDateTime")]
        public DateTime? SubmissionDateTime { get; set; }
        [JsonProperty("transactionCount")]
        public int TransactionCount { get; set; }
    }

    public class SubmissionCollection : System.Collections.ObjectModel.Collection<Submission>
    {
    }

    /// <summary>
    /// Combines time and expense amounts with voucher data for both the transaction and a linked
    /// voucher. All amounts are non-nullable decimals that read as 0 when absent. StatusChangedDate
    /// is a non-nullable date through DateOnlyConverter, while SubmittedDateTime is nullable and
    /// keeps its time.
    /// </summary>
    public class SubmissionTransaction
    {
        [JsonProperty("billingDescription")]
        public string BillingDescription { get; set; }
        [JsonProperty("creditCardName")]
        public string CreditCardName { get; set; }
        [JsonProperty("expenseAmount")]
        public decimal ExpenseAmount { get; set; }
        /// <summary>
        /// LinkedTransactionNumber is an int, so 0 is what arrives when no link is sent.
        /// </summary>
        [JsonProperty("linkedTransactionNumber")]
        public int LinkedTransactionNumber { get; set; }
        [JsonProperty("linkedVoucherDocumentAmount")]
        public decimal LinkedVoucherDocumentAmount { get; set; }
        [JsonProperty("linkedVoucherNumber")]
        public string LinkedVoucherNumber { get; set; }
        [JsonProperty("linkedVoucherRemainingAmount")]
        public decimal LinkedVoucherRemainingAmount { get; set; }
        [JsonProperty("linkedVoucherStatus")]
        public string LinkedVoucherStatus { get; set; }
        [JsonProperty("payCodeDescription")]
        public string PayCodeDescription { get; set; }
        [JsonProperty("payCodeId")]
        public string PayCodeId { get; set; }
        [JsonProperty("projectDescription")]
        public string ProjectDescription { get; set; }
        [JsonProperty("projectId")]
        public string ProjectId { get; set; }
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("statusChangedDate"), JsonConverter(typeof(DateOnlyConverter))]
        public DateTime StatusChangedDate { get; set; }
        [JsonProperty("submittedDateTime")]
        public DateTime? SubmittedDateTime { get; set; }
        [JsonProperty("taskDescription")]
        public string TaskDescription { get; set; }
        [JsonProperty("taskId")]
        public string TaskId { get; set; }
        [JsonProperty("timeAmount")]
        public decimal TimeAmount { get; set; }
        [JsonProperty("transactionDate"), JsonConverter(typeof(DateOnlyConverter))]
        public DateTime TransactionDate { get; set; }
        [JsonProperty("transactionDescription")]
        public string TransactionDescription { get; set; }
        /// <summary>
        /// TransactionIsRejected is a bool, separate from the Status string; the contract does not
        /// keep the two consistent.
        /// </summary>
        [JsonProperty("transactionIsRejected")]
        public bool TransactionIsRejected { get; set; }
        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }
        [JsonProperty("transactionType")]
        public TransactionType TransactionType { get; set; }
        [JsonProperty("userId")]
        public string UserId { get; set; }
        [JsonProperty("vendorInvoiceNumber")]
        public string VendorInvoiceNumber { get; set; }
        [JsonProperty("voucherDocumentAmount")]
        public decimal VoucherDocumentAmount { get; set; }
        [JsonProperty("voucherNumber")]
        public string VoucherNumber { get; set; }
        [JsonProperty("voucherRemainingAmount")]
        public decimal VoucherRemainingAmount { get; set; }
        [JsonProperty("voucherStatus")]
        public string VoucherStatus { get; set; }
    }

    public class SubmissionTransactionCollection : System.Collections.ObjectModel.Collection<SubmissionTransaction>
    {
    }

    /// <summary>
    /// Full time-entry record sent on save and returned on get. It embeds a StatementTransaction,
    /// which is null when absent. CostCategory and SubCostCategory are ints carried next to their
    /// string forms, and nothing here keeps each pair in agreement.
    /// </summary>
    public class TimeTransaction
    {
        [JsonProperty("billingDescription")]
        public string BillingDescription { get; set; }
        [JsonProperty("billingIsApproved")]
        public bool BillingIsApproved { get; set; }
        /// <summary>
        /// The billing and cost sides each hold Quantity, UnitAmount and ExtendedAmount as separate
        /// decimals. The class does not derive ExtendedAmount from the other two, so all three must
        /// be set by whoever builds the record.
        /// </summary>
        [JsonProperty("billingExtendedAmount")]
        public decimal BillingExtendedAmount { get; set; }
        [JsonProperty("billingQuantity")]
        public decimal BillingQuantity { get; set; }
        [JsonProperty("billingUnitAmount")]
        public decimal BillingUnitAmount { get; set; }
        [JsonProperty("costCategory")]
        public int CostCategory { get; set; }
        [JsonProperty("costCategoryString")]
        public string CostCategoryString { get; set; }
        [JsonProperty("costExtendedAmount")]
        public decimal CostExtendedAmount { get; set; }
        [JsonProperty("costIsApproved")]
        public bool CostIsApproved { get; set; }
        [JsonProperty("costQuantity")]
        public decimal CostQuantity { get; set; }
        [JsonProperty("costUnitAmount")]
        public decimal CostUnitAmount { get; set; }
        [JsonProperty("hasAttachment")]
        public bool HasAttachment { get; set; }
        [JsonProperty("hasNote")]
        public bool HasNote { get; set; }
        [JsonProperty("isOpen")]
        public bool IsOpen { get; set; }
        [JsonProperty("isRejected")]
        public bool IsRejected { get; set; }
        [JsonProperty("payCodeId")]
        public string PayCodeId { get; set; }
        [JsonProperty("payGroupId")]
        public string PayGroupId { get; set; }
        [JsonProperty("payrollQuantity")]
        public decimal PayrollQuantity { get; set; }
        [JsonProperty("projectId")]
        public string ProjectId { get; set; }
        [JsonProperty("reasonCodeId")]
        public string ReasonCodeId { get; set; }
        [JsonProperty("reasonNote")]
        public string ReasonNote { get; set; }
        /// <summary>
        /// RespondToMessageNumber is a non-nullable int and reads as 0 when absent.
        /// </summary>
        [JsonProperty("respondToMessageNumber")]
        public int RespondToMessageNumber { get; set; }
        [JsonProperty("statementTransaction")]
        public StatementTransaction StatementTransaction { get; set; }
        [JsonProperty("subCostCategory")]
        public int SubCostCategory { get; set; }
        [JsonProperty("subCostCategoryString")]
        public string SubCostCategoryString { get; set; }
        /// <summary>
        /// SubmittedDateTime is non-nullable with no converter, unlike TransactionDate below, so it
        /// keeps its time and defaults to DateTime.MinValue.
        /// </summary>
        [JsonProperty("submittedDateTime")]
        public DateTime SubmittedDateTime { get; set; }
        [JsonProperty("taskId")]
        public string TaskId { get; set; }
        [JsonProperty("taskNumber")]
        public int TaskNumber { get; set; }
        [JsonProperty("transactionDate"), JsonConverter(typeof(DateOnlyConverter))]
        public DateTime TransactionDate { get; set; }
        [JsonProperty("transactionDescription")]
        public string TransactionDescription { get; set; }
        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }
        [JsonProperty("userDefinedCurrency1")]
        public decimal UserDefinedCurrency1 { get; set; }
        [JsonProperty("userDefinedCurrency2")]
        public decimal UserDefinedCurrency2 { get; set; }
        /// <summary>
        /// UserDefinedDate1 and UserDefinedDate2 are the only nullable properties in this file that
        /// go through DateOnlyConverter; a null value is sent as JSON null.
        /// </summary>
        [JsonProperty("userDefinedDate1"), JsonConverter(typeof(DateOnlyConverter))]
        public DateTime? UserDefinedDate1 { get; set; }
        [JsonProperty("userDefinedDate2"), JsonConverter(typeof(DateOnlyConverter))]
        public DateTime? UserDefinedDate2 { get; set; }
        [JsonProperty("userDefinedString1")]
        public string UserDefinedString1 { get; set; }
        [JsonProperty("userDefinedString2")]
        public string UserDefinedString2 { get; set; }
        [JsonProperty("userId")]
        public string UserId { get; set; }
    }
}
