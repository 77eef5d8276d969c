/*
 * Converts statement-transaction lists between the V1 and V2 contracts in both directions,
 * converting each transaction through its field-by-field implicit conversion into a new
 * collection.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    public class StatementTransactionCollection : Collection<StatementTransaction>
    {
        public static implicit operator DataContracts.V2.TimeExpense.StatementTransactionCollection(StatementTransactionCollection v1)
        {
            // A null list converts to null, matching the per-transaction conversion's null
            // handling.
            if (v1 == null)
            {
                return null;
            }

            DataContracts.V2.TimeExpense.StatementTransactionCollection v2 =
                 new DataContracts.V2.TimeExpense.StatementTransactionCollection();

            foreach (StatementTransaction o1 in v1)
            {
                // Each V1 transaction becomes a new V2 transaction here, so the result shares no
                // transaction objects with the source.
                v2.Add(o1);
            }

            return v2;
        }

        public static implicit operator StatementTransactionCollection(DataContracts.V2.TimeExpense.StatementTransactionCollection v2)
        {
            if (v2 == null)
            {
                return null;
            }

            StatementTransactionCollection v1 = new StatementTransactionCollection();

            foreach (DataContracts.V2.TimeExpense.StatementTransaction o2 in v2)
            {
                v1.Add(o2);
            }

            return v1;
        }
    }
}
