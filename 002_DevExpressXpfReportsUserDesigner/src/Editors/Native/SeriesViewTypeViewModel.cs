/*
 * Wraps one chart ViewType, which the constructor sets and the public setter can replace later.
 */
using DevExpress.Utils;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    internal class SeriesViewTypeViewModel : ImmutableObject {
        public SeriesViewTypeViewModel(ViewType viewType) {
            ViewType = viewType;
        }

        public ViewType ViewType { get; set; }
    }
}
