/*
 * Three modes for allowed attachment types, with the int values 0, 1 and 2 in declaration order.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	public enum AllowAttachmentTypes : int
	{
		All = 0,

		AllowListed,

		DenyListed
	}
}
