/*
 * Sets up the diagram surface of the chart designer. It hides rulers, supplies chart-specific
 * adorners, a controller and a root item, and returns no context-menu actions. Whenever the
 * primary selection becomes empty, it selects the chart item in the Detail band.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Internal;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner {
    public class ChartDesignerDiagramControl : XRDiagramControl {
        public ChartDesignerDiagramControl() {
            ShowRulers = false;
        }
        /// <summary>
        /// Overrides the default style key, so a theme style keyed to this type is applied instead
        /// of the base control's style.
        /// </summary>
        static ChartDesignerDiagramControl() {
            DependencyPropertyRegistrator<ChartDesignerDiagramControl>.New().OverrideDefaultStyleKey();
        }
        internal override IAdornerFactory CreateAdornerFactory() {
            return new DevExpress.Xpf.Reports.UserDesigner.ChartDesignerAdornerFactory(this);
        }
        protected override DevExpress.Xpf.Reports.UserDesigner.Native.DiagramControlEx.DiagramControllerEx CreateControllerEx() {
            return new ChartDesignerDiagramController(this);
        }
        protected override DiagramRoot CreateRootItem() {
            return new ChartDesignerRootDiagramItem(this);
        }
        protected override void OnSelectionChanged(DiagramSelectionChangedEventArgs e) {
            // When nothing is primarily selected, selection falls back to the chart before base
            // handling runs. If no chart item exists, Do gets null and nothing is selected.
            if(PrimarySelection == null) {
                GetChartDiagramItem().Do(x => RootItem.Diagram.SelectItem(x));
            }
            base.OnSelectionChanged(e);
        }
        protected internal override IEnumerable<IBarManagerControllerAction> CreateContextMenu() {
            return null;
        }
        DesignerXRChartDiagramItem GetChartDiagramItem() {
            // First throws InvalidOperationException when the root has no Detail band. The as cast
            // then yields null when that band holds no DesignerXRChartDiagramItem.
            var bandDiagramItem = ((DiagramContainerBase)RootItem).Items.OfType<BandDiagramItem>().First(x => x.BandKind == DevExpress.XtraReports.UI.BandKind.Detail);
            return bandDiagramItem.With(x => x.BandControlsContainer.NestedItems.FirstOrDefault(y => y is DesignerXRChartDiagramItem)) as DesignerXRChartDiagramItem;
        }
        class ChartDesignerDiagramController : XRDiagramControl.XRDiagramController {
            public ChartDesignerDiagramController(XRDiagramControl diagram) : base(diagram) { }
            /// <summary>
            /// Returns a factor of 1 for every delta, so a delta of 120 and a delta of -120 both
            /// give 1.
            /// </summary>
            internal override double ModifyZoomFactor(int delta) {
                return 1d;
            }
        }
    }
}
