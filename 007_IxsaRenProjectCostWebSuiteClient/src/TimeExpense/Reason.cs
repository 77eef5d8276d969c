/*
 * Passes the callback straight to ReasonChildWindow.GetReason; this static wrapper adds no logic
 * of its own.
 */
using System;
using IxsaRen.ProjectCost.WebSuite.Client.ChildWindows;
using IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
	public static class Reason
	{
		public static void GetReason(Action<ReasonCode> getReasonCodeCallback)
		{
			ReasonChildWindow.GetReason(getReasonCodeCallback);
		}
	}
}
