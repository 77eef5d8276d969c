/*
 * Returns an expense transaction together with its project, task, pay code rates and exchange
 * rate, each stored by the constructor.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    public class GetExpenseTransactionResponse
    {
        /// <summary>
        /// Unlike the time response, this also takes an exchange rate, and every property stays
        /// settable after construction.
        /// </summary>
        public GetExpenseTransactionResponse(ExpenseTransaction transaction, Project project, Task task, PayCodeRates payCodeRates, ExchangeRate exchangeRate)
        {
            this.ExchangeRate = exchangeRate;
            this.PayCodeRates = payCodeRates;
            this.Project = project;
            this.Task = task;
            Transaction = transaction;
        }

        public ExchangeRate ExchangeRate { get; set; }

        public PayCodeRates PayCodeRates { get; set; }

        public Project Project { get; set; }

        public Task Task { get; set; }

        public ExpenseTransaction Transaction { get; set; }
    }
}
