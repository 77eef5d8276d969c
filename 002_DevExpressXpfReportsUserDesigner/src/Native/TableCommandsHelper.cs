/*
 * Changes the structure of XRTable controls in the report designer's diagram: it inserts and
 * deletes cells, rows, columns and whole tables, selects a column, and spreads widths or heights
 * evenly. Most commands first resolve a base cell, row or table from the selected diagram item
 * through GetBaseCell, GetBaseRow or GetTableDiagramItem. They then map report objects to their
 * diagram items with report.Factory.GetModel and apply the edits inside a diagram transaction,
 * through UndoManager.Execute or SelectionActions.Execute. Row and column edits also resize or
 * move the table so its bounds follow the change in content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class TableCommandsHelper {
        /// <summary>
        /// Supplies both the Factory that maps XR objects to diagram items and the Diagram whose
        /// transactions and selection the commands drive.
        /// </summary>
        readonly XtraReportDiagramItem report;
        public TableCommandsHelper(XtraReportDiagramItem report) {
            this.report = report;
        }
        /// <summary>
        /// Splits the base cell: the new cell goes directly after it in the same row, and the two
        /// share the base cell's former weight. For example, a base weight of 2 becomes 1 and 1, so
        /// the row's total weight stays the same.
        /// </summary>
        public void InsertTableCell(XRComponentDiagramItemBase primarySelection) { 
            XRTableCell baseCell = GetBaseCell(primarySelection);
            XRTableRowDiagramItem rowItem = (XRTableRowDiagramItem)report.Factory.GetModel(baseCell.Row);
            XRTableCell newCell = new XRTableCell();
            report.Diagram.UndoManager.Execute(transaction => {
                // Halves baseCell.Weight directly on the XR object and copies the base cell's
                // appearance to the new cell before the new cell's diagram item is created.
                TableCommandsHelper.AdjustCellsWeight(baseCell, newCell, false, true);
                DiagramItem cellItem = report.Diagram.ItemFactory(newCell);
                AddRemoveDiagramItemActions.AddItem(transaction, cellItem, rowItem, baseCell.Index + 1);
                XRTableCellDiagramItem baseCellItem = (XRTableCellDiagramItem)report.Factory.GetModel(baseCell);
                // By this point baseCell.Weight already holds the halved value, so this call
                // writes that value to the base cell's diagram item within the transaction.
                DiagramPropertyActions.SetItemProperty(transaction, baseCellItem, baseCell.Weight, XRDiagramItemProperties.WeightProperty);
                report.Diagram.SelectItem(cellItem);
            }, true);
        }

        /// <summary>
        /// Adds a row built from clones of the base row's cells, with the same weight and height.
        /// The table grows by that height at the top when the row goes above and at the bottom when
        /// it goes below.
        /// </summary>
        public void InsertTableRow(XRComponentDiagramItemBase primarySelection, RowInsertPosition insertPosition) {
            var baseRow = GetBaseRow(primarySelection, insertPosition);
            XRTable table = baseRow.Table;
            var oldTableDiagramItem = (XRTableDiagramItem)report.Factory.GetModel(table);
            XRTableRow newRow = table.CreateRow();
            XRTableCell[] cells = baseRow.CloneCells();
            newRow.SetCellRange(cells);
            foreach (XRTableCell item in newRow.Cells) 
                report.Factory.MarkAsNew(item);
            DiagramItem newRowDiagramItem = report.Diagram.ItemFactory(newRow);
            newRowDiagramItem.Weight = baseRow.Weight;
            int index = table.Rows.IndexOf(baseRow);
            // HeightF is in report units. Converting it with the table's DPI puts it in the same
            // units as DiagramBounds, which the inflate step below uses.
            double newRowSize = baseRow.HeightF.ToDouble(oldTableDiagramItem.GetDpi());
            bool insertNewRowBelow = insertPosition == RowInsertPosition.Below;
            SelectionActions.Execute(report.Diagram, (transaction) => {
                // With a table spanning 100 to 200 and a 20-unit row: inserting above moves the
                // top to 80, and inserting below moves the bottom to 220. The horizontal extent is
                // left unchanged.
                Rect newTableBounds = MathHelper.InflateRect(oldTableDiagramItem.DiagramBounds(),
                                                             new System.Windows.Point(0, insertNewRowBelow ? 0 : -newRowSize),
                                                             new System.Windows.Point(0, insertNewRowBelow ? newRowSize : 0));
                var resize = ItemMoveInfo.Resize(oldTableDiagramItem, ((IDiagramItem)oldTableDiagramItem).ParentItem(), new Rect_Angle(newTableBounds, 0));
                MoveHelper.DoMoveItems(report.Diagram, transaction, resize.YieldToArray(), false);
                // For a row inserted below, index + 1 places it right after the base row. For a
                // row inserted above, index places it in the base row's slot and pushes the base
                // row down.
                AddRemoveDiagramItemActions.AddItem(transaction, newRowDiagramItem, oldTableDiagramItem, insertNewRowBelow ? index + 1 : index);
                report.Diagram.SelectItem(newRowDiagramItem);
            }, TransactionContext.Add, null, true, null);
        }

        /// <summary>
        /// GetBaseRow is called without a position here, so it uses its Below default. When a whole
        /// table is selected, that default means the last row is deleted.
        /// </summary>
        public void DeleteTableRow(XRComponentDiagramItemBase primarySelection) {
            var baseRowDiagramItem = (XRTableRowDiagramItem)report.Factory.GetModel(GetBaseRow(primarySelection));
            var tableDiagramItem = (XRTableDiagramItem)report.Factory.GetModel(TableHelper.GetTable(primarySelection.XRObject));
            SelectionActions.Execute(report.Diagram, (transaction) => {
                // A table whose only child is this row is removed whole, so no empty table is left
                // behind.
                if (tableDiagramItem.Items.Count == 1) 
                    AddRemoveDiagramItemActions.RemoveItem(transaction, tableDiagramItem);
                else {
                    // Both sizes are read before RemoveItem runs. The table's new height is its
                    // old height minus the height of the removed row.
                    var tableOriginalSize = tableDiagramItem.XRObject.SizeF;
                    var rowOriginalHeight = baseRowDiagramItem.XRObject.HeightF;
                    AddRemoveDiagramItemActions.RemoveItem(transaction, baseRowDiagramItem);
                    DiagramPropertyActions.SetItemProperty(transaction, tableDiagramItem, new System.Drawing.SizeF(tableOriginalSize.Width, tableOriginalSize.Height - rowOriginalHeight), XRDiagramItemProperties.ControlSizeFProperty);
                }
            }, TransactionContext.Delete, null, true, null);
        }

        /// <summary>
        /// Inserts one new cell next to every cell that GetAlignedCells reports as aligned with the
        /// base cell. Each new cell copies the base cell's weight, and the new cells end up
        /// selected.
        /// </summary>
        public void InsertTableColumn(XRComponentDiagramItemBase primarySelection, CellInsertPosition position) {
            XRTableCell baseCell = GetBaseCell(primarySelection, position);
            XRTableCellDiagramItem baseCellDiagramItem = (XRTableCellDiagramItem)report.Factory.GetModel(baseCell);
            var tableDiagramItem = (XRTableDiagramItem)report.Factory.GetModel(baseCell.Row.Table);
            System.Drawing.SizeF origSize = tableDiagramItem.XRObject.SizeF;
            float baseCellWidth = baseCell.SizeF.Width;
            report.Diagram.UndoManager.Execute(transaction => {
                var newCellItems = new List<DiagramItem>();
                foreach(var cell in tableDiagramItem.XRObject.GetAlignedCells(baseCell, position)) {
                    XRTableRowDiagramItem rowItem = (XRTableRowDiagramItem)report.Factory.GetModel(cell.Row);
                    DiagramItem newCellDiagramItem = report.Diagram.ItemFactory(cell.Row.CreateCell());
                    newCellDiagramItem.Weight = baseCellDiagramItem.Weight;
                    // With Before, cell.Index puts the new cell ahead of the aligned cell.
                    // Otherwise cell.Index + 1 puts it just after.
                    AddRemoveDiagramItemActions.AddItem(transaction, newCellDiagramItem, rowItem, position == CellInsertPosition.Before ? cell.Index : cell.Index + 1);
                    newCellItems.Add(newCellDiagramItem);
                }
                if(position == CellInsertPosition.Before) {
                    // Inserting before shifts the table left by the base cell's width. Math.Max
                    // clamps the X position at 0, so the table never gets a negative location.
                    float x = Math.Max(tableDiagramItem.XRObject.LocationFloat.X - baseCellWidth, 0);
                    var location = new DevExpress.Utils.PointFloat(x, tableDiagramItem.XRObject.LocationFloat.Y);
                    DiagramPropertyActions.SetItemProperty(transaction, tableDiagramItem, location, XRDiagramItemProperties.ControlLocationFProperty);
                }
                float newWidth = baseCellWidth;
                // The added width is capped by the space left between the table's right edge and
                // its band's width. For example, a band width of 650, RightF of 600 and a 100-wide
                // cell give an added width of 50.
                if(tableDiagramItem.XRObject.Band != null)
                    newWidth = Math.Min(tableDiagramItem.XRObject.Band.BoundsF.Width - tableDiagramItem.XRObject.RightF, baseCellWidth);
                // If the table already reaches or passes the band edge, newWidth is zero or
                // negative and the table size is not changed.
                if(newWidth > 0)
                    DiagramPropertyActions.SetItemProperty(transaction, tableDiagramItem, new System.Drawing.SizeF(origSize.Width + newWidth, origSize.Height), XRDiagramItemProperties.ControlSizeFProperty);
                report.Diagram.SelectItems(newCellItems);
            }, true);
        }

        /// <summary>
        /// Changes only the selection and runs no transaction. A null selection is ignored.
        /// </summary>
        public void SelectTableColumn(XRComponentDiagramItemBase primarySelection) {
            if(primarySelection == null)
                return;
            XRTableCell baseCell = GetBaseCell(primarySelection);
            var tableDiagramItem = (XRTableDiagramItem)report.Factory.GetModel(baseCell.Row.Table);
            // Passing Before here only chooses which aligned cells make up the column, because the
            // same call also feeds InsertTableColumn and DeleteTableColumn.
            List<XRTableCell> cells = tableDiagramItem.XRObject.GetAlignedCells(baseCell, CellInsertPosition.Before);
            report.Diagram.SelectItems(cells.Select(x => (XRTableCellDiagramItem)report.Factory.GetModel(x)));
        }

        /// <summary>
        /// GetTableDiagramItem accepts a selected table, row or cell, so the whole table is removed
        /// whichever of these is selected.
        /// </summary>
        public void DeleteTable(XRComponentDiagramItemBase primarySelection) {
            XRTableDiagramItem table = GetTableDiagramItem(primarySelection);
            SelectionActions.Execute(report.Diagram, (transaction) => AddRemoveDiagramItemActions.RemoveItem(transaction, table), TransactionContext.Delete, null, true, null);
        }

        /// <summary>
        /// Removes every cell aligned with the base cell, then narrows the table by the smallest
        /// width found among the base cell and the cells it visits. For example, cell widths of 80,
        /// 60 and 100 narrow the table by 60.
        /// </summary>
        public void DeleteTableColumn(XRComponentDiagramItemBase primarySelection) {
            XRTableCell baseCell = GetBaseCell(primarySelection);
            var tableDiagramItem = (XRTableDiagramItem)report.Factory.GetModel(baseCell.Row.Table);
            List<XRTableCell> cells = tableDiagramItem.XRObject.GetAlignedCells(baseCell, CellInsertPosition.Before);
            System.Drawing.SizeF tableOriginalSize = tableDiagramItem.XRObject.SizeF;
            float lowestWidth = baseCell.SizeF.Width;
            SelectionActions.Execute(report.Diagram, (transaction) => {
                foreach(XRTableCell cell in cells) {
                    var cellDiagramItem = (XRTableCellDiagramItem)report.Factory.GetModel(cell);
                    var rowItem = (XRTableRowDiagramItem)report.Factory.GetModel(cell.Row);
                    // A cell that is alone in its row takes the row with it, because removing only
                    // the cell would leave an empty row.
                    if(rowItem.Items.Count == 1) {
                        // When that row is also the table's only row, the whole table is removed.
                        // The return then leaves the lambda early, so the resize at the end is
                        // skipped.
                        if(tableDiagramItem.Items.Count == 1) {
                            AddRemoveDiagramItemActions.RemoveItem(transaction, tableDiagramItem);
                            return;
                        }
                        AddRemoveDiagramItemActions.RemoveItem(transaction, rowItem);
                    } else
                        AddRemoveDiagramItemActions.RemoveItem(transaction, cellDiagramItem);
                    if(cell.WidthF < lowestWidth)
                        lowestWidth = cell.WidthF;
                }
                DiagramPropertyActions.SetItemProperty(transaction, tableDiagramItem, new System.Drawing.SizeF(tableOriginalSize.Width - lowestWidth, tableOriginalSize.Height), XRDiagramItemProperties.ControlSizeFProperty);
            }, TransactionContext.Remove, null, true, null);
        }

        /// <summary>
        /// With autoExpandTable set to false, the base cell's weight is halved and the new cell
        /// gets the same half, so their sum equals the old weight. With it set to true, the base
        /// cell keeps its weight and the new cell copies it, which raises the row's total weight.
        /// </summary>
        public static void AdjustCellsWeight(XRTableCell baseCell, XRTableCell newCell, bool autoExpandTable, bool inheritBaseCellAppearance) {
            if(!autoExpandTable) {
                baseCell.Weight = baseCell.Weight / 2;  
            } 
            if(inheritBaseCellAppearance){
                newCell.AssignAppearance(baseCell);
            }
            newCell.Weight = baseCell.Weight;
        }

        /// <summary>
        /// For a table, this picks the first row's first cell when the position is Before and that
        /// row's last cell otherwise. For a cell item, it returns that cell. Any other item is cast
        /// to a row item and its first cell is returned, so an item of another type fails at that
        /// cast.
        /// </summary>
        XRTableCell GetBaseCell(IDiagramItem xrControl, CellInsertPosition position = CellInsertPosition.Before) {
            var tableDiagramItem = xrControl as XRTableDiagramItem;
            if(tableDiagramItem != null) {
                if(position == CellInsertPosition.Before)
                    return tableDiagramItem.XRObject.Rows[0].Cells[0];
                return tableDiagramItem.XRObject.Rows[0].Cells[tableDiagramItem.XRObject.Rows[0].Cells.Count -1];
            } else 
                return (xrControl as XRTableCellDiagramItem).Return(x => x.XRObject,
                    () => ((XRTableRowDiagramItem)xrControl).XRObject.Cells[0]);
        }

        /// <summary>
        /// For a table, this returns the first row when the position is Above and the last row
        /// otherwise. For a cell, it returns the cell's row. Any other item is cast to a row item.
        /// </summary>
        public XRTableRow GetBaseRow(IDiagramItem xrControl, RowInsertPosition insertPosition = RowInsertPosition.Below) {
            var tableDiagramItem = xrControl as XRTableDiagramItem;
            if(tableDiagramItem != null) {
                if(insertPosition == RowInsertPosition.Above)
                    return tableDiagramItem.XRObject.Rows[0];
                return tableDiagramItem.XRObject.Rows[tableDiagramItem.XRObject.Rows.Count -1];
            } else 
                return (xrControl as XRTableCellDiagramItem).Return(x => x.XRObject.Row,
                    () => ((XRTableRowDiagramItem)xrControl).XRObject);
        }

        public XRTableDiagramItem GetTableDiagramItem(IDiagramItem xrControl) {
            var tableItem = xrControl as XRTableDiagramItem;
            if(tableItem != null) 
                return tableItem;
            // A cell's parent is its row and the row's parent is its table, so the cell path
            // climbs two levels while the row path climbs one.
            return (XRTableDiagramItem)(xrControl as XRTableCellDiagramItem).Return(x => x.ParentItem.ParentItem,
                    () => ((XRTableRowDiagramItem)xrControl).ParentItem);
        }

        /// <summary>
        /// For each row touched by the selection, every selected cell in that row gets the average
        /// weight of those selected cells. For example, weights of 1, 2 and 3 all become 2, so the
        /// row's total is kept. Cells that are not selected keep their weights.
        /// </summary>
        public void DistributeColumnsEvenly(IEnumerable<XRComponentDiagramItemBase> selectedItems) {
            IEnumerable<XRTableCell> cells = TableHelper.CollectTableCells(selectedItems.Select(x => x.XRObject).Cast<XRControl>());
            if(!cells.Any())
                return;
            var cellsGroupedByRows = cells.GroupBy(cell => cell.Row);
            report.Diagram.UndoManager.Execute(x => {
                foreach(var rowCells in cellsGroupedByRows) {
                    double newCellWeight = rowCells.Sum(cell => cell.Weight) / rowCells.Count();
                    foreach(XRTableCell cell in rowCells) {
                        var cellItem = report.Factory.GetModel(cell);
                        DiagramPropertyActions.SetItemProperty(x, cellItem, newCellWeight, XRDiagramItemProperties.WeightProperty);
                    }
                }
            }, true);
        }

        /// <summary>
        /// Gives every row that holds a selected cell the single height returned by
        /// GetBestEvenlyHeightForRows. The table's height then changes by the sum of the per-row
        /// differences.
        /// </summary>
        public void DistributeRowsEvenly(IEnumerable<XRComponentDiagramItemBase> selectedItems) {
            IEnumerable<XRTableCell> cells = TableHelper.CollectTableCells(selectedItems.Select(x => x.XRObject).Cast<XRControl>());
            if(!cells.Any())
                return;
            List<XRTableRow> rows = cells.Select(cell => cell.Row).Distinct().ToList();
            float newRowHeight = TableHelper.GetBestEvenlyHeightForRows(rows);
            // This relies on all collected rows belonging to one table, which
            // CanDistributeRowsEvenly checks through IsElementsOfOneTable.
            var table = rows[0].Table;
            // For example, a table 100 high with selected rows of 20 and 40 and a new height of 30
            // changes by +10 and -10, so it stays at 100.
            float newTableHeight = table.HeightF + rows.Sum(row => newRowHeight - row.HeightF);
            XRDiagramItem tableItem = report.Factory.GetModel(table);
            SelectionActions.Execute(report.Diagram, x => {
                double? prevBottom = null;
                var itemMoveInfoList = new List<ItemMoveInfo>();
                // Goes through every row of the table, not only the selected ones. Each row is
                // stacked directly below the previous one, starting at the first row's top, so
                // rows that are not selected keep their heights but may shift.
                foreach(XRTableRow row in table) {
                    var rowItem = report.Factory.GetModel(row);
                    var rect = rowItem.DiagramBounds();
                    if(!prevBottom.HasValue)
                        prevBottom = rect.Top;
                    var height = rows.Contains(row) ? newRowHeight.ToDouble(tableItem.GetDpi()) : row.HeightF.ToDouble(tableItem.GetDpi());
                    var newBounds = new Rect(new System.Windows.Point(rect.Left, prevBottom.Value), new System.Windows.Size(rect.Width, height));
                    prevBottom += height;
                    var move = ItemMoveInfo.Resize(rowItem, ((IDiagramItem)rowItem).ParentItem(), new Rect_Angle(newBounds, 0));
                    itemMoveInfoList.Add(move);
                }
                var bounds = tableItem.DiagramBounds();
                var newTableBounds = new Rect(bounds.TopLeft, new System.Windows.Point(bounds.Right, bounds.Top + newTableHeight.ToDouble(tableItem.GetDpi())));
                ItemMoveInfo moveTable = ItemMoveInfo.Resize(tableItem, ((IDiagramItem)tableItem).ParentItem(), new Rect_Angle(newTableBounds, 0));
                // The row resizes and the table resize are applied together in one DoMoveItems
                // call inside the same transaction.
                MoveHelper.DoMoveItems(report.Diagram, x, itemMoveInfoList.Concat(moveTable.Yield()).ToArray(), false);
            }, TransactionContext.Resize, null, true, null);
        }

        /// <summary>
        /// Returns true only when every selected item is a control item, all items belong to one
        /// table, and at least one row holds two or more selected cells, because averaging a single
        /// cell would change nothing.
        /// </summary>
        public bool CanDistributeColumnsEvenly(XRComponentDiagramItemBase primarySelection, IEnumerable<XRComponentDiagramItemBase> selectedItems) {
            if(!selectedItems.All(x => x is XRControlDiagramItem))
                return false;
            IEnumerable<XRControl> xrControls = selectedItems.Select(x => x.XRObject).Cast<XRControl>();
            if(!TableHelper.IsElementsOfOneTable(xrControls))
                return false;
            IEnumerable<XRTableCell> cells = TableHelper.CollectTableCells(xrControls);
            return cells.GroupBy(x => x.Row).Any(x => x.Count() > 1);
        }

        /// <summary>
        /// Returns true only when every selected item is a control item, all items belong to one
        /// table, and the selected cells span at least two different rows.
        /// </summary>
        public bool CanDistributeRowsEvenly(XRComponentDiagramItemBase primarySelection, IEnumerable<XRComponentDiagramItemBase> selectedItems) {
            if(!selectedItems.All(x => x is XRControlDiagramItem))
                return false;
            IEnumerable<XRControl> xrControls = selectedItems.Select(x => x.XRObject).Cast<XRControl>();
            if(!TableHelper.IsElementsOfOneTable(xrControls))
                return false;
            IEnumerable<XRTableCell> cells = TableHelper.CollectTableCells(xrControls);
            return cells.GroupBy(x => x.Row).Count() > 1;
        }
    }
}
