/*
 * Behavior attached to a TreeListView whose attach step only runs the base behavior.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Grid.Native;
    using DevExpress.Mvvm.UI.Interactivity;
    
    public class TestBehavior : Behavior<TreeListView> {
        protected override void OnAttached() {
            base.OnAttached();
        }
    }
}
