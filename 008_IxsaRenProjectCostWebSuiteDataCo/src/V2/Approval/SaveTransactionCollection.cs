/*
 * Batch of edits that SaveTransactionsRequest sends under the transactions key.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Approval
{
    public class SaveTransactionCollection : Collection<SaveTransaction>
    {
    }
}
