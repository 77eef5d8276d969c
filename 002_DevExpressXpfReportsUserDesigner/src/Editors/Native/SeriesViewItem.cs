/*
 * This immutable item pairs an image, a display name and a chart series view type. All three are
 * fixed by the constructor and exposed through get-only properties. Null values are accepted as
 * given, because nothing checks them.
 */
using System.Windows.Media;
using DevExpress.Utils;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class SeriesViewItem {
        private readonly ImageSource image;
        private readonly string name;
        private readonly ViewType seriesViewType;

        public SeriesViewItem(ImageSource image, string name, ViewType seriesViewType) {
            this.image = image;
            this.name = name;
            this.seriesViewType = seriesViewType;
        }

        public ImageSource Image {
            get { return image; }
        }

        public string Name {
            get { return name; }
        }

        public ViewType SeriesViewType {
            get { return seriesViewType; }
        }
    }
}
