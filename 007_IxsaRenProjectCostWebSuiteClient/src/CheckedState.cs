/*
 * Names tri-state checkbox values: false is none, null is some, true is all.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client
{
	public static class CheckedState
	{
		public static readonly bool? None = false;
		public static readonly bool? Some = null;
		public static readonly bool? All = true;
	}
}
