/*
 * Named, instantiable list of int values; all behavior comes from Collection<int>.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	public class IntCollection : Collection<int>
	{
	}
}
