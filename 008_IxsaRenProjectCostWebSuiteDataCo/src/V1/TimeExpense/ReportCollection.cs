/*
 * Converts report lists between the V1 and V2 contracts in both directions by building a new
 * collection and converting each report implicitly as it is added.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    public class ReportCollection : Collection<Report>
    {
        public static implicit operator DataContracts.V2.TimeExpense.ReportCollection(ReportCollection v1)
        {
            // Null stays null, and an empty list becomes a new empty list.
            if (v1 == null)
            {
                return null;
            }

            DataContracts.V2.TimeExpense.ReportCollection v2 =
                 new DataContracts.V2.TimeExpense.ReportCollection();

            foreach (Report o1 in v1)
            {
                // Each report goes through its own implicit V1-to-V2 conversion at this point.
                v2.Add(o1);
            }

            return v2;
        }

        public static implicit operator ReportCollection(DataContracts.V2.TimeExpense.ReportCollection v2)
        {
            if (v2 == null)
            {
                return null;
            }

            ReportCollection v1 = new ReportCollection();

            foreach (DataContracts.V2.TimeExpense.Report o2 in v2)
            {
                v1.Add(o2);
            }

            return v1;
        }
    }
}
