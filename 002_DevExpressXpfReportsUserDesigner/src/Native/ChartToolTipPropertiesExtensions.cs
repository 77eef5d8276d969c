/*
 * Declares an attached ShowToolTips property for chart diagram items that holds a ChartToolTip
 * value, defaulting to None, with typed get and set accessors.
 */
using System.Windows;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
    public class ChartToolTipPropertiesExtensions : DependencyObject {
        #region ShowToolTips
        public static readonly DependencyProperty ShowToolTipsProperty;
        /// <summary>
        /// The static constructor assigns ShowToolTipsProperty through the registrator's out
        /// parameter, so the field is set before either accessor can use it.
        /// </summary>
        static ChartToolTipPropertiesExtensions() {
            DevExpress.Mvvm.UI.Native.DependencyPropertyRegistrator<ChartToolTipPropertiesExtensions>.New()
                .RegisterAttached((XRChartDiagramItem d) => GetShowToolTips(d), out ShowToolTipsProperty, ChartToolTip.None);
        }
        public static ChartToolTip GetShowToolTips(XRChartDiagramItem d) {
            return (ChartToolTip)d.GetValue(ShowToolTipsProperty);
        }
        public static void SetShowToolTips(XRChartDiagramItem d, ChartToolTip value) {
            d.SetValue(ShowToolTipsProperty, value);
        }
        #endregion
    }
}
