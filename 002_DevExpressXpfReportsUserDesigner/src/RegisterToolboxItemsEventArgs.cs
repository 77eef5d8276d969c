/*
 * Carries the factory that toolbox handlers use to register extra report controls.
 */
using System;

namespace DevExpress.Xpf.Reports.UserDesigner {
	public class RegisterToolboxItemsEventArgs : EventArgs {
		public IToolBoxItemFactory Factory { get; private set; }

		public RegisterToolboxItemsEventArgs(IToolBoxItemFactory factory) {
			Factory = factory;
		}
	}
}
