/*
 * A project as the V1 contract exposes it: a text id, a number, a description, and flags saying
 * whether time and expense are allowed on it. The two implicit operators move all five members
 * between this type and V2.Project, and a null input yields null rather than an empty object.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	public class Project
	{
		[JsonProperty("ExpenseAllowed")]
		public bool ExpenseAllowed { get; set; }
		[JsonProperty("ProjectDescription")]
		public string ProjectDescription { get; set; }
		[JsonProperty("ProjectId")]
		public string ProjectId { get; set; }
		[JsonProperty("ProjectNumber")]
		public int ProjectNumber { get; set; }
		[JsonProperty("TimeAllowed")]
		public bool TimeAllowed { get; set; }

		#region Conversion Operators
		public static implicit operator V2.Project(Project v1)
		{
			return v1 == null ? null : new V2.Project
			{
				ExpenseAllowed = v1.ExpenseAllowed,
				ProjectDescription = v1.ProjectDescription,
				ProjectId = v1.ProjectId,
				ProjectNumber = v1.ProjectNumber,
				TimeAllowed = v1.TimeAllowed
			};
		}

		public static implicit operator Project(V2.Project v2)
		{
			return v2 == null ? null : new Project
			{
				ExpenseAllowed = v2.ExpenseAllowed,
				ProjectDescription = v2.ProjectDescription,
				ProjectId = v2.ProjectId,
				ProjectNumber = v2.ProjectNumber,
				TimeAllowed = v2.TimeAllowed
			};
		}
		#endregion
	}
}
