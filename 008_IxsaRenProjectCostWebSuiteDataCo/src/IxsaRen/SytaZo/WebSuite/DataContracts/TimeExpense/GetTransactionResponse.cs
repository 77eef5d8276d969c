/*
 * Returns a single transaction together with its project, task, pay code rates and exchange rate,
 * each as a separate member.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
    public class GetTransactionResponse : Response
    {
        /// <summary>
        /// Sets none of the five parts, so all of them are null in a message-only response.
        /// </summary>
        public GetTransactionResponse(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Stores the five arguments as given; the assignment order differs from the parameter
        /// order, but each value lands in its matching property.
        /// </summary>
        public GetTransactionResponse(Transaction transaction, Project project, Task task, PayCodeRates payCodeRates, ExchangeRate exchangeRate)
        {
            this.ExchangeRate = exchangeRate;
            this.PayCodeRates = payCodeRates;
            this.Project = project;
            this.Task = task;
            this.Transaction = transaction;
        }

        [DataMember]
        public ExchangeRate ExchangeRate { get; set; }

        [DataMember]
        public PayCodeRates PayCodeRates { get; set; }

        [DataMember]
        public Project Project { get; set; }

        [DataMember]
        public Task Task { get; set; }

        [DataMember]
        public Transaction Transaction { get; set; }
    }
}
