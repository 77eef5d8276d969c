/*
 * Converts a V1 list of pay periods to and from the V2 collection by creating a new collection and
 * adding each source element in order; a null source yields null.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class PayPeriodCollection : Collection<PayPeriod>
    {
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.PayPeriodCollection(PayPeriodCollection v1)
        {
            if (v1 == null) return null;

            var v2 = new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.PayPeriodCollection();
            foreach (var p in v1)
            {
                // Passing p to Add compiles only if PayPeriod is the V2 element type or converts
                // to it implicitly.
                v2.Add(p);
            }
            return v2;
        }

        public static implicit operator PayPeriodCollection(IxsaRen.ProjectCost.WebSuite.DataContracts.V2.PayPeriodCollection v2)
        {
            if (v2 == null) return null;

            var v1 = new PayPeriodCollection();
            foreach (var p in v2)
            {
                v1.Add(p);
            }
            return v1;
        }
    }
}
