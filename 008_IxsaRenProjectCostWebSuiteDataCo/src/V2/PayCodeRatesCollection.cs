/*
 * Named, instantiable list of PayCodeRates items; all behavior comes from Collection<T>.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
	public class PayCodeRatesCollection : Collection<PayCodeRates>
	{
	}
}
