// Stand-in for DevExpress (WPF grid printing wrappers, the export helpers' grid view factory, XtraEditors filter
// parameters, and namespaces the designer imports), written from 002's calls.
using System;
using System.Collections.Generic;
using System.Linq;

// IGridViewFactory<TCol, TRow> (DevExpress.XtraExport.Helpers) stands in R4ReportsTypes.cs.
namespace DevExpress.Xpf.Grid.Printing {
    /// <summary>A grid column as report generation reads it.</summary>
    public class ColumnWrapper {
        public ColumnWrapper(ColumnBase column) { Column = column; }
        public ColumnBase Column { get; private set; }
        public string FieldName { get { return Column.FieldName; } }
        public string HeaderCaption { get { return Column.Header == null ? Column.FieldName : Column.Header.ToString(); } }
    }
    public class RowBaseWrapper { }
}

namespace DevExpress.Xpf.Grid {
    using DevExpress.Xpf.Grid.Printing;
    public partial class TableView : DevExpress.XtraExport.Helpers.IGridViewFactory<ColumnWrapper, RowBaseWrapper> {
        public object GetDataSource() { return DataControl == null ? null : DataControl.ItemsSource; }
        public string GetDataMember() { return string.Empty; }
        /// <summary>The columns report generation lays out.</summary>
        public IEnumerable<ColumnWrapper> GetAllColumns() { return Columns.Select(x => new ColumnWrapper(x)).ToList(); }
    }
}

namespace DevExpress.Xpf.Grid.LookUp { static class XpfGridNamespaceHolder { } }
namespace DevExpress.Xpf.Grid.LookUp.Native { static class XpfGridNamespaceHolder { } }
namespace DevExpress.Xpf.ReportDesigner { static class XpfNamespaceHolder { } }

namespace DevExpress.XtraEditors.Filtering {
    /// <summary>A parameter a filter editor offers by name.</summary>
    public interface IFilterParameter {
        string Name { get; }
    }
}

namespace DevExpress.Xpf.Grid {
    using System.Windows;
    using System.Windows.Media;
    /// <summary>Where a point of a grid view lies: in which row's cell.</summary>
    public class GridViewHitInfoBase {
        public GridViewHitInfoBase(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; private set; }
        public bool InRowCell { get { return RowHandle != DataControlBase.InvalidRowHandle; } }
    }
    /// <summary>How a view moves its selection.</summary>
    public class SelectionStrategyBase {
        /// <summary>Called when moving the focus was refused; the selection stays where it was.</summary>
        public virtual void OnNavigationCanceled() { }
    }
    /// <summary>The rows a view shows.</summary>
    public class DataProviderBase {
        readonly DataViewBase view;
        public DataProviderBase(DataViewBase view) { this.view = view; }
        /// <summary>Expands the parents of the row so that it is shown.</summary>
        public void MakeRowVisible(int rowHandle) { view.MakeRowVisibleCore(rowHandle); }
    }
    public abstract partial class DataControlBase {
        public const int InvalidRowHandle = int.MinValue + 1;
        /// <summary>The handle of the row that shows the value; InvalidRowHandle when none does.</summary>
        public int FindRow(object value) {
            var rows = View == null ? new List<object>() : View.GetRows();
            int index = rows.IndexOf(value);
            return index < 0 ? InvalidRowHandle : index;
        }
    }
    public abstract partial class DataViewBase {
        public static readonly DependencyProperty FocusedRowHandleProperty = DependencyProperty.Register("FocusedRowHandle", typeof(int), typeof(DataViewBase),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, null, (d, v) => ((DataViewBase)d).CoerceFocusedRowHandle((int)v)));
        DataProviderBase dataProvider;
        public int FocusedRowHandle { get { return (int)GetValue(FocusedRowHandleProperty); } set { SetValue(FocusedRowHandleProperty, value); } }
        /// <summary>A handle outside the rows becomes InvalidRowHandle.</summary>
        protected virtual int CoerceFocusedRowHandle(int value) { return value >= 0 && value < GetRows().Count ? value : DataControlBase.InvalidRowHandle; }
        public DataViewBase FocusedView { get { return this; } }
        /// <summary>Ends the edit of the focused cell; true when the value was taken (no cell editor runs here).</summary>
        public virtual bool CommitEditing() { return true; }
        public SelectionStrategyBase SelectionStrategy { get; } = new SelectionStrategyBase();
        public DataProviderBase DataProviderBase { get { return dataProvider ?? (dataProvider = new DataProviderBase(this)); } }
        /// <summary>The rows in the order they are shown (row handle = index).</summary>
        protected internal virtual List<object> GetRows() {
            var items = DataControl == null ? null : DataControl.ItemsSource as System.Collections.IEnumerable;
            return items == null ? new List<object>() : items.Cast<object>().ToList();
        }
        internal virtual void MakeRowVisibleCore(int rowHandle) { }
        public RowData GetRowData(int rowHandle) {
            var rows = GetRows();
            return rowHandle < 0 || rowHandle >= rows.Count ? null : new RowData { Row = rows[rowHandle], RowHandle = new RowHandle(rowHandle), View = this };
        }
        /// <summary>The row under the point: the row handle set on the element hit (RowHandleProperty).</summary>
        public GridViewHitInfoBase CalcHitInfo(Point point) {
            var hit = InputHitTest(point) as DependencyObject;
            var handle = hit == null ? null : GetRowHandle(hit);
            return new GridViewHitInfoBase(handle == null ? DataControlBase.InvalidRowHandle : handle.Value);
        }
    }
    public partial class TreeListView {
        /// <summary>The rows are the nodes' contents, parents before children (a row handle stays valid while its branch is collapsed).</summary>
        protected internal override List<object> GetRows() { return AllNodes(Nodes).Select(x => x.Content).ToList(); }
        static IEnumerable<TreeListNode> AllNodes(IEnumerable<TreeListNode> nodes) {
            foreach(var node in nodes) {
                yield return node;
                foreach(var child in AllNodes(node.Nodes)) yield return child;
            }
        }
        public TreeListNode GetNodeByRowHandle(int rowHandle) {
            return rowHandle >= 0 ? AllNodes(Nodes).ElementAtOrDefault(rowHandle) : null;
        }
        internal override void MakeRowVisibleCore(int rowHandle) {
            var node = rowHandle >= 0 ? AllNodes(Nodes).ElementAtOrDefault(rowHandle) : null;
            for(var parent = node == null ? null : node.ParentNode; parent != null; parent = parent.ParentNode)
                parent.IsExpanded = true;
        }
    }
}

namespace DevExpress.Xpf.Grid {
    /// <summary>The light editor a grid cell shows; RowData is the row it belongs to.</summary>
    public class LightweightCellEditor : System.Windows.Controls.ContentControl {
        public RowData RowData { get; set; }
    }
}
