/*
 * Offers the same view type gallery as adding a series, but passes the picked ViewType itself to
 * the command.
 */
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public class ChangeSeriesViewTypeControl : AddSeriesControl {
        protected override object ConvertSelectedItem(object item) {
            Guard.ArgumentMatchType<DevExpress.XtraCharts.ViewType>(item, "item");
            return item;
        }
    }
}
