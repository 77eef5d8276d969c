/*
 * Wraps a single integer count returned by the service.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    public class CountResponse
    {
        public CountResponse(int count)
        {
            Count = count;
        }

        public int Count { get; set; }
    }
}
