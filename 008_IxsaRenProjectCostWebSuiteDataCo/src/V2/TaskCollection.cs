/*
 * Named, instantiable list of Task items; all behavior comes from Collection<T>.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
	using System.Collections.ObjectModel;

	public class TaskCollection : Collection<Task>
	{
	}
}
