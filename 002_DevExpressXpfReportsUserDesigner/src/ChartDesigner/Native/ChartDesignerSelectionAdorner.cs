/*
 * Selection adorner for the chart designer that behaves like the base adorner. It overrides the
 * default style key, so the theme can give this type its own look.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using DevExpress.Diagram.Core;
    using DevExpress.Mvvm.UI.Native;
    using DevExpress.Xpf.Diagram;
    using System.Windows;
        
    public class ChartDesignerSelectionAdorner : SelectionAdorner {
        static ChartDesignerSelectionAdorner() {   
            DependencyPropertyRegistrator<ChartDesignerSelectionAdorner>.New()
                .OverrideDefaultStyleKey();  
        }
        public ChartDesignerSelectionAdorner(DefaultSelectionLayerHandler selectionHandler, double? multipleSelectionMargin) 
            : base(selectionHandler, multipleSelectionMargin) {
        }
    }
}
