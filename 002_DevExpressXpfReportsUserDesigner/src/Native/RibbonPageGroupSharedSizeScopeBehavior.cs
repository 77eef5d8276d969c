/*
 * Marks the attached ribbon page group as a grid shared-size scope, so grids inside it with
 * matching SharedSizeGroup names share sizes.
 */
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Ribbon;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class RibbonPageGroupSharedSizeScopeBehavior : Behavior<RibbonPageGroup> {
		protected override void OnAttached() {
			base.OnAttached();
			AssociatedObject.SetValue(System.Windows.Controls.Grid.IsSharedSizeScopeProperty, true);
		}
	}
}
