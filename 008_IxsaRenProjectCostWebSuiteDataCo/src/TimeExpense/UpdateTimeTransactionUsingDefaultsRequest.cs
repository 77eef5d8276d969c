/*
 * Identifies a time transaction by number and carries a new cost quantity, reason code and note,
 * plus company and user.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    public class UpdateTimeTransactionUsingDefaultsRequest
    {
        public string CompanyId { get; set; }

        public decimal CostQuantity { get; set; }

        public string ReasonCodeId { get; set; }

        public string ReasonNote { get; set; }

        public int TransactionNumber { get; set; }

        public string UserId { get; set; }
    }
}
