using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;
using Xunit;

namespace IxsaRen.Tests.Designer
{
    // The Split Cells dialog of a report table: a selected cell that spans rows brings the cells it
    // covers below it into the row count, up to a cell that only partly lies under it; only 1 or
    // that row count may be chosen.
    public class SplitCellsEditorTests
    {
        [Fact]
        public void RowSpanningCellCountsTheRowsItCoversAndOnlyOneOrAllRowsMaySplit()
        {
            var table = new XRTable { WidthF = 300 };
            foreach (var weights in new[] { new[] { 1.0, 1, 1 }, new[] { 1.0, 1, 1 }, new[] { 1.0, 5 }, new[] { 1.0, 1, 1 } })
            {
                var row = table.CreateRow();
                row.HeightF = 25;
                foreach (var weight in weights)
                    row.CreateCell().Weight = weight;
            }
            TableHelper.ArrangeRows(table);
            var first = table.Rows[0].Cells[0];
            first.RowSpan = 4;   // the third row's first cell lies only half under it: the merge stops before the fourth row

            var editor = SplitCellsEditorViewModel.Create(new List<XRTableCell> { first, table.Rows[0].Cells[1] });

            Assert.Equal(2, editor.SelectedRowCount);
            Assert.True(editor.MergeCellsBeforeSplit);
            Assert.Equal(4, editor.ColumnCount);
            Assert.Equal(2, editor.RowCount);
            Assert.True(editor.CanSave());

            editor.RowCount = 3;
            Assert.False(editor.CanSave());
            Assert.Equal("Invalid value. Available values: 1, 2", ((IDataErrorInfo)editor)["RowCount"]);
            editor.SpinDown();
            Assert.Equal(2, editor.RowCount);
            editor.SpinDown();
            Assert.Equal(1, editor.RowCount);
            Assert.True(editor.CanSave());
        }

        [Fact]
        public void ZeroColumnsCannotBeSaved()
        {
            var table = new XRTable { WidthF = 300 };
            var row = table.CreateRow();
            row.CreateCell();
            row.CreateCell();

            var editor = SplitCellsEditorViewModel.Create(new List<XRTableCell> { row.Cells[0] });
            editor.ColumnCount = 0;

            Assert.Equal("Value is out of range", ((IDataErrorInfo)editor)["ColumnCount"]);
            Assert.False(editor.CanSave());
        }
    }
}
