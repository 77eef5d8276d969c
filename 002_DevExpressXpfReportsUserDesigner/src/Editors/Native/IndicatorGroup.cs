/*
 * Groups chart indicator items under one caption, for example for a grouped menu or list; both
 * values are fixed once constructed.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    using System.Collections.Generic;

    public class IndicatorGroup {
        readonly string caption;

        readonly IEnumerable<IndicatorItem> items;

        public IndicatorGroup(string caption, IEnumerable<IndicatorItem> items) {
            this.caption = caption;
            this.items = items;
        }

        public string Caption { get { return caption; } }
        public IEnumerable<IndicatorItem> Items { get { return items; } }
    }
}
