/*
 * Implicit conversions in both directions connect the V1 and V2 credit card lists. Each one
 * creates a new collection and passes every item through the conversion defined on the element
 * type.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class CreditCardCollection : Collection<CreditCard>
    {
        public static implicit operator V2.CreditCardCollection(CreditCardCollection v1)
        {
            // Null passes through as null, while an empty list yields a new empty list.
            if (v1 == null)
            {
                return null;
            }

            V2.CreditCardCollection v2 = new V2.CreditCardCollection();
            foreach (CreditCard v1Element in v1)
            {
                v2.Add(v1Element); // Needs the operator on the class
            }

            return v2;
        }

        public static implicit operator CreditCardCollection(V2.CreditCardCollection v2)
        {
            if (v2 == null)
            {
                return null;
            }

            CreditCardCollection v1 = new CreditCardCollection();
            // Items keep their order because each is appended as it is enumerated.
            foreach (V2.CreditCard v2Element in v2)
            {
                v1.Add(v2Element); // Needs the operator on the class
            }

            return v1;
        }
    }
}
