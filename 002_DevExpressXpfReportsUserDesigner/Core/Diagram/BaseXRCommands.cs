using System.Windows.Input;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    /// <summary>The surface's report commands (bands, table rows and cells, styles, subreports) that menus and the designer run.</summary>
    public abstract class BaseXRCommands : ImmutableObject {
        public abstract ICommand InsertBand { get; }
        public abstract ICommand InsertTableRow { get; }
        public abstract ICommand InsertTableColumn { get; }
        public abstract ICommand InsertTableCell { get; }
        public abstract ICommand DeleteTableRow { get; }
        public abstract ICommand DeleteTableColumn { get; }
        public abstract ICommand CloneStyle { get; }
        public abstract ICommand SelectControlsWithStyle { get; }
        public abstract ICommand OpenSubreport { get; }
    }
}
