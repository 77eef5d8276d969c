/*
 * JSON contract for a project task: ids, descriptions, numeric parent number, level and sequence,
 * and booleans for billing, expense and time entries. Json.NET maps each property by its attribute
 * name. Fields absent from the JSON leave ints at 0, bools false and strings null. The class name
 * collides with System.Threading.Tasks.Task wherever both namespaces are imported.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
	using Newtonsoft.Json;

	public class Task
	{
		[ JsonProperty( "billingAllowed" ) ]
		public bool BillingAllowed { get; set; }

		[ JsonProperty( "defaultBillingDescription" ) ]
		public string DefaultBillingDescription { get; set; }

		[ JsonProperty( "defaultTransactionDescription" ) ]
		public string DefaultTransactionDescription { get; set; }

		[ JsonProperty( "expenseAllowed" ) ]
		public bool ExpenseAllowed { get; set; }

		[ JsonProperty( "parentNumber" ) ]
		public int ParentNumber { get; set; }

		[ JsonProperty( "projectId" ) ]
		public string ProjectId { get; set; }

		[ JsonProperty( "sequence" ) ]
		public int Sequence { get; set; }

		[ JsonProperty( "taskDescription" ) ]
		public string TaskDescription { get; set; }

		[ JsonProperty( "taskId" ) ]
		public string TaskId { get; set; }

		[ JsonProperty( "taskLevel" ) ]
		public int TaskLevel { get; set; }

		[ JsonProperty( "taskNumber" ) ]
		public int TaskNumber { get; set; }

		[ JsonProperty( "timeAllowed" ) ]
		public bool TimeAllowed { get; set; }
	}
}
