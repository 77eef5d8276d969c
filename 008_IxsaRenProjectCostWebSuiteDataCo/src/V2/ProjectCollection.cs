/*
 * Named, instantiable list of Project items; all behavior comes from Collection<T>.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
	public class ProjectCollection : Collection<Project>
	{
	}
}
