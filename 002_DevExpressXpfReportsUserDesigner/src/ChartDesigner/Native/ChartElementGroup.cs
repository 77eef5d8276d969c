/*
 * Read-only data holders for the chart element picker. A group pairs a caption with its items, and
 * each item pairs a caption and icon with an arbitrary value. Both keep exactly what the
 * constructor received.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using System.Collections.Generic;
    using System.Windows.Media;

    public class ChartElementGroup {
        private readonly string caption;
        private readonly IEnumerable<ChartElementItem> items;
       
        public ChartElementGroup(string caption, IEnumerable<ChartElementItem> items) {     
            this.caption = caption;
            // The sequence is stored as given, so later changes to the caller's collection, or
            // lazy re-enumeration, show through Items.
            this.items = items;
        }
        public string Caption { get { return caption; } }
        public IEnumerable<ChartElementItem> Items { get { return items; } }
    }
    public class ChartElementItem {
        private readonly string caption;
        private readonly ImageSource icon;
        private readonly object value;

        public ChartElementItem(string caption, ImageSource icon, object value) {
            this.caption = caption;
            this.icon = icon;
            this.value = value;
        }

        public string Caption { get { return caption; } }
        public ImageSource Icon { get { return icon; } }
        /// <summary>
        /// Typed as object, so whatever the item stands for is passed through unchanged to whoever
        /// reads it.
        /// </summary>
        public object Value { get { return value; } }
    }
}
