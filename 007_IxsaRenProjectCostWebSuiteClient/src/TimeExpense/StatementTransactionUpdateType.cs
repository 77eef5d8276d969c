/*
 * Says how a statement transaction is handled: not at all, updated or excluded, with None as the
 * default value.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    public enum StatementTransactionUpdateType
    {
        None,
        Update,
        Exclude,
    }
}
