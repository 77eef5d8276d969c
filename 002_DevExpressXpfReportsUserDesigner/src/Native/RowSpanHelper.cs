/*
 * Finds the table cells that a row-spanning cell merges with in the rows below it. The scan runs
 * through the rows covered by RowSpan. It stops at the first cell that overlaps the main cell's
 * horizontal extent without matching it. Cells whose left and right edges match are collected,
 * unless such a cell spans rows or has children, which ends the scan. The diagram-item version
 * also copies Visible, CanShrink and CanGrow onto each merged report cell. PopulateMergedCells
 * then records each merged item paired with the main cell, plus the main cell paired with itself.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System.Collections.Generic;
	using System.Linq;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.XtraPrinting.Native;
	using DevExpress.XtraReports.UI;

	public static class RowSpanHelper {
		public static void PopulateMergedCells(List<RowSpanningCellData> mergedCells, XRTableCellDiagramItem mainCell, XRDiagramControl diagram) {
			// Merging applies only when the cell spans more than one row, has no child controls,
			// and has ProcessDuplicatesMode Leave, so otherwise nothing is added.
			if(mainCell.RowSpan > 1 && !mainCell.XRObject.HasChildren && mainCell.XRObject.ProcessDuplicatesMode == ProcessDuplicatesMode.Leave) {
				IEnumerable<XRTableCellDiagramItem> mergedItems = GetMergedCells(mainCell, diagram);
				foreach(XRTableCellDiagramItem item in mergedItems)
					mergedCells.Add(new RowSpanningCellData(item, mainCell));
				mergedCells.Add(new RowSpanningCellData(mainCell, mainCell));
			}

		}

		// The report cells a row-spanning cell covers in the rows below it, found by the same scan as the diagram items'.
		internal static IEnumerable<XRTableCell> GetMergedCells(XRTableCell mainCell) {
			var rows = mainCell.Row.Table.Rows;
			// Example: a cell in row 1 with RowSpan 3 scans rows 2 and 3; in a three-row table,
			// Min caps the range at row 2.
			for(int i = mainCell.Row.Index + 1; i < System.Math.Min(mainCell.Row.Index + mainCell.RowSpan, rows.Count); i++) {
				foreach(XRTableCell cell in rows[i].Cells) {
					if(CellOverlapped(mainCell.LeftF, mainCell.RightF, cell.LeftF, cell.RightF))
						yield break;
					if(FloatsComparer.Default.FirstEqualsSecond(mainCell.LeftF, cell.LeftF) && FloatsComparer.Default.FirstEqualsSecond(mainCell.RightF, cell.RightF)) {
						if(cell.RowSpan > 1 || cell.HasChildren)
							yield break;
						yield return cell;
					}
				}
			}
		}
		private static IEnumerable<XRTableCellDiagramItem> GetMergedCells(XRTableCellDiagramItem mainCell, XRDiagramControl diagram) {
			XRTable table = mainCell.XRObject.Row.Table;
			List<XRTableCellDiagramItem> result = new List<XRTableCellDiagramItem>();
			// This uses the same row range as the report-cell version, and returning early keeps
			// the cells already collected.
			for(int i = mainCell.XRObject.Row.Index + 1; i < System.Math.Min(mainCell.XRObject.Row.Index + mainCell.RowSpan, table.Rows.Count); i++) {
				XRTableRow row = table.Rows[i];
				for(int rowIndex = 0; rowIndex < row.Cells.Count; rowIndex++) {
					var cell = row.Cells[rowIndex];
					XRTableCellDiagramItem projectedCell = (XRTableCellDiagramItem)diagram.ItemFactory(row.Cells[rowIndex]);
					if(CellOverlapped(mainCell.XRObject.LeftF, mainCell.XRObject.RightF, cell.LeftF, cell.RightF))
						return result;
					if(FloatsComparer.Default.FirstEqualsSecond(mainCell.XRObject.LeftF, cell.LeftF)
					   && FloatsComparer.Default.FirstEqualsSecond(mainCell.XRObject.RightF, cell.RightF)) {
						if(cell.RowSpan > 1 || cell.HasChildren)
							return result;
						// This changes the report cell itself, so merged cells follow the main
						// cell's visibility and sizing.
						cell.Visible = mainCell.XRObject.Visible;
						cell.CanShrink = mainCell.XRObject.CanShrink;
						cell.CanGrow = mainCell.XRObject.CanGrow;
						result.Add(projectedCell);
					}
				}
			}
			return result;
		}

		private static bool CellOverlapped(float mainCellL, float mainCellR, float cellL, float cellR) {
			// These three tests check the edges of each cell against the other cell's edges. A
			// cell with the same left and right edges as the main cell is meant to pass, and
			// partial overlaps end the scan.
			bool overlapped = FloatsComparer.Default.FirstGreaterSecondLessThird(cellR, mainCellL, mainCellR) || FloatsComparer.Default.FirstGreaterSecondLessThird(mainCellR, cellL, cellR) || FloatsComparer.Default.FirstGreaterSecondLessThird(mainCellL, cellL, cellR);
			if(!overlapped)
				return false;
			return true;
		}
	}
}
