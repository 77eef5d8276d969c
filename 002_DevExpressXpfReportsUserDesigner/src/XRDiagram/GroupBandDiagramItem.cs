/*
 * Base item for group header and footer bands that pushes its Level into the underlying GroupBand.
 */
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports.UI;
using System.Windows;
using System.Windows.Data;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Diagram.Core.Layout.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class GroupBandDiagramItem : BandDiagramItem {
        protected override void InitializeCore() {
            base.InitializeCore();
            BindGroupBand();
        }
        private void BindGroupBand() {
            var groupBand = (GroupBand)XRObject;
            var candidateLevel = groupBand.Level;
            // With OneWayToSource, the item's Level flows into GroupBand.Level and never the other
            // way. The band's level is read before binding and then assigned, so the value pushed
            // back is the one the band already had.
            BindingOperations.SetBinding(
                this,
                LevelProperty,
                new Binding("Level") {
                    Source = groupBand,
                    Mode = BindingMode.OneWayToSource,
                    FallbackValue = candidateLevel,
                }
            );
            Level = candidateLevel;
        }
    }
}
