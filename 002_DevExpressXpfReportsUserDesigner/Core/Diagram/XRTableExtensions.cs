using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public static class XRTableExtensions {
        /// <summary>
        /// The cells of the row-span groups the given cells belong to (a group is a cell spanning
        /// rows and the cells it covers below it); includeMainCells adds the spanning cells too.
        /// </summary>
        public static IEnumerable<XRTableCellDiagramItem> GetAllSpanningCellsInGroups(this IEnumerable<XRTableCellDiagramItem> cells, bool includeMainCells) {
            var groups = new List<RowSpanningCellData>();
            foreach(var cell in cells) {
                var diagram = cell.GetDiagram();
                foreach(XRTableRow row in cell.XRObject.Row.Table.Rows)
                    foreach(XRTableCell mainCell in row.Cells.OfType<XRTableCell>().Where(x => x.RowSpan > 1)) {
                        var group = new List<RowSpanningCellData>();
                        RowSpanHelper.PopulateMergedCells(group, (XRTableCellDiagramItem)diagram.ItemFactory(mainCell), diagram);
                        if(group.Any(x => x.RowSpanningCell == cell))
                            groups.AddRange(group);
                    }
            }
            return groups.Where(x => includeMainCells || x.RowSpanningCell != x.MainCell).Select(x => x.RowSpanningCell).Distinct().ToList();
        }
    }
}
