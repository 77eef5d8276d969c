/*
 * Serializes one project task: its IDs and number, descriptions, ParentNumber, TaskLevel and
 * Sequence values, and flags for whether billing, time and expense are allowed. The constructor
 * sets the five strings to empty. Within this namespace the bare name Task binds to this class, so
 * code here that needs System.Threading.Tasks.Task has to qualify it.
 */
#region Using

using System.Runtime.Serialization;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
	public class Task
	{
		public Task()
		{
			DefaultBillingDescription = string.Empty;
			DefaultTransactionDescription = string.Empty;
			ProjectId = string.Empty;
			TaskDescription = string.Empty;
			TaskId = string.Empty;
		}

		[DataMember]
		public bool BillingAllowed { get; set; }

		[DataMember]
		public string DefaultBillingDescription { get; set; }

		[DataMember]
		public string DefaultTransactionDescription { get; set; }

		[DataMember]
		public bool ExpenseAllowed { get; set; }

		[DataMember]
		public int ParentNumber { get; set; }

		[DataMember]
		public string ProjectId { get; set; }

		[DataMember]
		public int Sequence { get; set; }

		[DataMember]
		public string TaskDescription { get; set; }

		[DataMember]
		public string TaskId { get; set; }

		[DataMember]
		public int TaskLevel { get; set; }

		[DataMember]
		public int TaskNumber { get; set; }

		[DataMember]
		public bool TimeAllowed { get; set; }
	}
}
