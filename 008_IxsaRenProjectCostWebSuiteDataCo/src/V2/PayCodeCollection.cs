/*
 * Named, instantiable list of PayCode items; all behavior comes from Collection<T>.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
	public class PayCodeCollection : Collection<PayCode>
	{
	}
}
