/*
 * Queues actions until ExecuteDelayedActions runs and then executes every later action
 * immediately. Setting the list to null marks that switch.
 */
using System;
using System.Collections.Generic;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class DelayedActionsManager {
		List<Action> delayedActions = new List<Action>();
		public void DoAction(Action action) {
			if(delayedActions == null) {
				action();
			} else {
				delayedActions.Add(action);
			}
		}
		public void ExecuteDelayedActions() {
			if(delayedActions == null) return;
			var actions = delayedActions.ToArray();
			// The list is cleared before running the queue, so an action that calls DoAction runs
			// its new action at once. Any later ExecuteDelayedActions call returns without doing
			// anything.
			delayedActions = null;
			foreach(var action in actions) {
				action();
			}
		}
	}
}
