using IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Time or Expense transaction kind, with None as the zero default.
    /// </summary>
    public enum TransactionType
    {
        None,
        Time,
        Expense
    }
}
