/*
 * Debounces an action on the dispatcher thread. Each RaiseAction restarts a 153 ms timer, and the
 * action runs once after the calls stop for that long.
 */
using System;
using System.Windows.Threading;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class ImmediateSingleActionManager {
		readonly DispatcherTimer timer;
		readonly Action action;
		public ImmediateSingleActionManager(Action action) {
			this.action = action;
			timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(153) };
			timer.Tick += OnTimerTick;
		}
		public void RaiseAction() {
			// Stopping and starting restarts the interval. For example, calls at 0 ms and 100 ms
			// run the action once, at about 253 ms.
			if(timer.IsEnabled)
				timer.Stop();
			timer.Start();
		}
		void OnTimerTick(object sender, EventArgs e) {			
			timer.Stop();
			// The timer is stopped first, so each burst of calls runs the action only once.
			action();
		}		
	}
}
