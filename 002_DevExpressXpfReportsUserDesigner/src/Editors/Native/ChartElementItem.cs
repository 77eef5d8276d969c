/*
 * Pairs a chart element with a display name and an image so that lists and pickers can show it.
 * All three values are fixed in the constructor and exposed read-only.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    using System.Windows.Media;
    using DevExpress.XtraCharts;

    public class ChartElementItem {
        readonly ChartElement item;
        readonly string name;
        readonly ImageSource image;

        public ChartElementItem(ChartElement item, string name, ImageSource image) {
            this.item = item;
            this.name = name;
            this.image = image;
        }

        public ChartElement Item { get { return item; } }
        public string Name { get { return name; } }
        public ImageSource Image { get { return image; } }
    }
}
