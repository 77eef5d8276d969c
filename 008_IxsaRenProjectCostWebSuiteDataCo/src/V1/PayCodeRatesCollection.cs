/*
 * Implicit conversions move pay code rate lists between the V1 and V2 shapes. Each direction
 * creates a new collection and converts the rates one at a time, in source order.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class PayCodeRatesCollection : Collection<PayCodeRates>
    {
        public static implicit operator V2.PayCodeRatesCollection(PayCodeRatesCollection v1)
        {
            // A null input returns null before anything is allocated.
            if (v1 == null)
            {
                return null;
            }

            V2.PayCodeRatesCollection v2 = new V2.PayCodeRatesCollection();
            foreach (PayCodeRates v1Element in v1)
            {
                v2.Add(v1Element); // Needs the operator on the class
            }

            return v2;
        }

        public static implicit operator PayCodeRatesCollection(V2.PayCodeRatesCollection v2)
        {
            if (v2 == null)
            {
                return null;
            }

            PayCodeRatesCollection v1 = new PayCodeRatesCollection();
            // An empty V2 source leaves the loop with nothing to do and returns an empty V1 list.
            foreach (V2.PayCodeRates v2Element in v2)
            {
                v1.Add(v2Element); // Needs the operator on the class
            }

            return v1;
        }
    }
}
