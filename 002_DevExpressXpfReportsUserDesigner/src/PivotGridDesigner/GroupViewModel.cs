/*
 * Immutable pair of header text and icon describing a designer page group, set once in the
 * constructor and exposed through read-only properties.
 */
using System.Windows.Media;

namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner {
    public class GroupViewModel {
        private readonly string header;
        private readonly ImageSource icon;

        public GroupViewModel(string header, ImageSource icon) {
            this.header = header;
            this.icon = icon;
        }
        public string Header { get { return header; } }
        public ImageSource Icon { get { return icon; } }
    }
}
