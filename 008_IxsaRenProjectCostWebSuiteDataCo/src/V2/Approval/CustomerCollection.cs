/*
 * Customer list that GetInvoiceDataResponse returns under the customerList key.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Approval
{
    public class CustomerCollection : Collection<Customer>
    {
    }
}
