/*
 * Pairs a chart indicator with the caption shown for it; both values are set in the constructor
 * and read-only.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    using DevExpress.XtraCharts;

    public class IndicatorItem {
        readonly string caption;

        readonly Indicator indicator;

        public IndicatorItem(string caption, Indicator indicator) {
            this.caption = caption;
            this.indicator = indicator;
        }

        public string Caption { get { return caption; } }
        public Indicator Indicator { get { return indicator; } }
    }
}
