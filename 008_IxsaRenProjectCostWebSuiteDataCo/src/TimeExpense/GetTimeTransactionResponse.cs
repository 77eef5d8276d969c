/*
 * Returns a time transaction with its project, task and pay code rates, and the constructor stores
 * each as given while the properties remain settable.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    public class GetTimeTransactionResponse
    {
        /// <summary>
        /// Takes no exchange rate, unlike the expense response.
        /// </summary>
        public GetTimeTransactionResponse(TimeTransaction transaction, Project project, Task task, PayCodeRates payCodeRates)
        {
            this.PayCodeRates = payCodeRates;
            this.Project = project;
            this.Task = task;
            Transaction = transaction;
        }

        public PayCodeRates PayCodeRates { get; set; }

        public Project Project { get; set; }

        public Task Task { get; set; }

        public TimeTransaction Transaction { get; set; }
    }
}
