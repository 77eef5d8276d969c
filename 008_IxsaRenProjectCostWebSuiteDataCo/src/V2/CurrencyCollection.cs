/*
 * Named, instantiable list of Currency items; all behavior comes from Collection<T>.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
	public class CurrencyCollection : Collection<Currency>
	{
	}
}
