/*
 * Converts a bool to fixed text: lowercase true/false or capitalized Yes/No. The debugger steps
 * over both methods.
 */
namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
	using System.Diagnostics;

	[ DebuggerStepThrough ]
	internal static class BoolExtensions
	{
		internal static string ToTrueFalseString( this bool value )
		{
			return value ? "true" : "false";
		}

		internal static string ToYesNoString( this bool value )
		{
			return value ? "Yes" : "No";
		}
	}
}
