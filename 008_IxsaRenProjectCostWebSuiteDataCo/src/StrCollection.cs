/*
 * Named, instantiable list of strings; all behavior comes from Collection<string>.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	public class StrCollection : Collection<string>
	{
	}
}
