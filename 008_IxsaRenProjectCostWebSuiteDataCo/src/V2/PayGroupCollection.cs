/*
 * Named, instantiable list of PayGroup items; all behavior comes from Collection<T>.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
	public class PayGroupCollection : Collection<PayGroup>
	{
	}
}
