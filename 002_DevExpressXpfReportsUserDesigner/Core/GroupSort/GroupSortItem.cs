// One row of the group and sort panel, which GroupSortModifyStrategy moves and removes; the copy lacks
// it. Written from that caller: rows are numbered, each points at the row above it (ParentId), and a
// row with a header is a group (a group header band's field), one without is a sort of the band above.
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native {
    public class GroupSortItem {
        public GroupSortItem(int id, int parentId, GroupField groupField, bool showHeader) {
            Id = id;
            ParentId = parentId;
            GroupField = groupField;
            ShowHeader = showHeader;
        }
        public int Id { get; private set; }
        public int ParentId { get; private set; }
        public GroupField GroupField { get; private set; }
        public bool ShowHeader { get; set; }
    }
}
