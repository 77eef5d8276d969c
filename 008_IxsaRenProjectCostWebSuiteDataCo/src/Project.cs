/*
 * Serializes a project's ID, number, description and whether time and expense entries are allowed
 * on it; both strings start empty rather than null, the number at zero.
 */
#region Using

using System.Runtime.Serialization;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
	public class Project
	{
		public Project()
		{
			ProjectDescription = string.Empty;
			ProjectId = string.Empty;
		}

		[DataMember]
		public bool ExpenseAllowed { get; set; }

		[DataMember]
		public string ProjectDescription { get; set; }

		[DataMember]
		public string ProjectId { get; set; }

		[DataMember]
		public int ProjectNumber { get; set; }

		[DataMember]
		public bool TimeAllowed { get; set; }
	}
}
