/*
 * Attaches to a HierarchyCollectionViewSource, installs a filter that hides band-container and
 * vertical-band-container diagram items, then detaches at once.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Mvvm.UI.Native;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;
using DevExpress.Xpf.Reports.UserDesigner.ToolBox;
using DevExpress.Xpf.Docking;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class SetFakeContainerFilterBehavior : Behavior<HierarchyCollectionViewSource> {
        protected override void OnAttached() {
            base.OnAttached();
            AssociatedObject.FilterPredicate = item => !(item is BandControlsContainerDiagramItem) && !(item is VerticalBandsContainerDiagramItem);
            // Detaching right away leaves the predicate set on the source, so the filter stays in
            // effect without the behavior.
            Detach();
        }
    }
}
