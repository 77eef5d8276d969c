/*
 * Debounces actions: each call queues the action and restarts a 153 ms dispatcher timer, so queued
 * actions run together only once calls pause for that long.
 */
using DevExpress.Xpf.Editors;
using System;
using System.Windows.Threading;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class ImmediateActionsManagerWithTimer {
        readonly DispatcherTimer timer;
        readonly ImmediateActionsManager manager = new ImmediateActionsManager(null);

        public ImmediateActionsManagerWithTimer() {
            timer = new DispatcherTimer() { Interval = TimeSpan.FromMilliseconds(153) };
            timer.Tick += OnTimerTick;
        }

        public void ExecuteAction(Action action) {
            if(timer.IsEnabled)
                timer.Stop();
            manager.EnqueueAction(action);
            timer.Start();
        }

        void OnTimerTick(object sender, EventArgs e) {
            // Stopping first makes each batch run once per pause rather than on every interval.
            timer.Stop();
            manager.ExecuteActions();
        }
    }
}
