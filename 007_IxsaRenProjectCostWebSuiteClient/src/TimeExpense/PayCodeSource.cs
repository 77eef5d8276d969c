/*
 * Says where a pay code comes from, with None as the default value zero.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    public enum PayCodeSource
    {
        None,
        PC,
        UPR,
    }
}
