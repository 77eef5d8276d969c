/*
 * Carries the company, the user and an OFX document held as a string, for extracting statement
 * transactions.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    public class GetStatementTransactionsFromOfxRequest
    {
        public string CompanyId { get; set; }

        public string OfxDocument { get; set; }

        public string UserId { get; set; }
    }
}
