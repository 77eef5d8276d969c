/*
 * Turns a delegate into an IDisposable. The action is required at construction and runs on every
 * Dispose call, including repeated ones.
 */
using System;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	sealed class DelegateDisposable : IDisposable {
		readonly Action action;
		public DelegateDisposable(Action action) {
			if(action == null)
				throw new ArgumentNullException("action");
			this.action = action;
		}

		#region IDisposable Members
		public void Dispose() {
			action();
		}
		#endregion
	}
}
