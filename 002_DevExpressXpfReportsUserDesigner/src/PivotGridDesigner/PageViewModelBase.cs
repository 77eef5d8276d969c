/*
 * Base for the designer's pages. It holds the pivot grid diagram item, the owning group and the
 * page header, and offers helpers that reach the report's XRPivotGrid and the diagram. Selection
 * hooks let subclasses act before and after IsSelected changes, and OnIsSelectedChanged raises
 * IsSelectedChanged for listeners.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner {
    using System;
    using System.ComponentModel;
    using DevExpress.Xpf.Diagram;
    using DevExpress.XtraReports.UI;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.Xpf.Diagram.Printing.Native;
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.Native;
    using DevExpress.Diagram.Core;

    public abstract class PageViewModelBase {
        protected PageViewModelBase(XRPivotGridDiagramItem pivotGridDiagramItem, GroupViewModel group, string header) {
            this.pivotGridDiagramItem = pivotGridDiagramItem;
            this.group = group;
            this.header = header;
        }

        readonly XRPivotGridDiagramItem pivotGridDiagramItem;
        protected XRPivotGridDiagramItem PivotGridDiagramItem { get { return pivotGridDiagramItem; } }

        readonly GroupViewModel group;
        public GroupViewModel Group { get { return group; } }

        readonly string header;
        public string Header { get { return header; } }
        public virtual string Description { get { return string.Empty; } }

        public virtual bool IsSelected { get; set; }
        protected virtual void OnIsSelectedChanging() {
        }
        protected virtual void OnIsSelectedChanged() {
            // Overrides must call this base method, or IsSelectedChanged is not raised.
            IsSelectedChanged.Do(x => x.Invoke(this, EventArgs.Empty));
        }
        public event EventHandler IsSelectedChanged;

        /// <summary>
        /// Selecting the pivot grid item in the diagram is a side effect, so the returned selection
        /// model always has that item selected.
        /// </summary>
        protected SelectionModel<IDiagramItem> GetPivotGridSelectionModel() {
            var diagram = pivotGridDiagramItem.GetDiagram();
            diagram.SelectItem(pivotGridDiagramItem);
            return diagram.SelectionModel;
        }
        protected XRPivotGrid GetXRPivotGrid() {
            return pivotGridDiagramItem.XRObject;
        }

        protected XRDiagramControl GetDiagram() {
            return pivotGridDiagramItem.GetDiagram();
        }
    }
}
