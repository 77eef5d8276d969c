/*
 * Describes the nodes of a tree. Every item exposes an icon, a name, a type text, a data-binding
 * flag and Delete, and container items add ChildItems.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Media;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportExplorer {
    public interface IReportExplorerItem {
        ImageSource Icon { get; }
        string ControlName { get; }
        string TypeString { get; }
        bool HasDataBindings { get; }
        void Delete();
    }

    public interface IReportExplorerContainerItem : IReportExplorerItem {
        IEnumerable<IReportExplorerItem> ChildItems { get; }
    }
}
