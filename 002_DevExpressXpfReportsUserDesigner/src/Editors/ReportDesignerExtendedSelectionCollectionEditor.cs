/*
 * Base class for report-designer collection editors with extended selection. It keeps a
 * ReportModel dependency property and passes each new value to
 * XtraReportDiagramItem.SetReportModel on the editor itself. While a collection is being edited,
 * it records its controller on the OpenedCollectionEditors stack of the owning XRDiagramControl.
 * Begin and end calls must come in pairs, because ending pops whatever entry is on top.
 */
using System.Windows.Controls;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Ribbon;
using System.Windows;
using System.Windows.Interop;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public abstract class ReportDesignerExtendedSelectionCollectionEditor : DevExpress.Xpf.Diagram.Native.ExtendedSelectionCollectionEditor {
        public static readonly DependencyProperty ReportModelProperty;

        static ReportDesignerExtendedSelectionCollectionEditor() {
            DependencyPropertyRegistrator<ReportDesignerExtendedSelectionCollectionEditor>.New()
                .Register(d => d.ReportModel, out ReportModelProperty, null, (d, e) => d.OnReportModelChanged(e));
                
        }

        /// <summary>
        /// Stores the model on the editor itself, so code that reads it through
        /// XtraReportDiagramItem can find it from this element.
        /// </summary>
        protected virtual void OnReportModelChanged(DependencyPropertyChangedEventArgs e) {
            XtraReportDiagramItem.SetReportModel(this, (XtraReportDiagramItem)e.NewValue);
        }
        internal override void OnBeginEditCollection() {
            base.OnBeginEditCollection();
            // The collection owner must be a DiagramItem, or the cast throws. If its diagram is
            // not an XRDiagramControl, nothing is tracked.
            var diagram = ((DiagramItem)this.controller.GetCollectionOwner()).GetDiagram() as XRDiagramControl;
            if(diagram == null)
                return;
            var openedCollectionEditors = diagram.OpenedCollectionEditors;
            // Pushes the controller so the diagram knows which collection editors are open,
            // innermost last.
            this.controller.Do(x => openedCollectionEditors.Push(x));
        }
        internal override void OnEndEditCollection() {
            base.OnEndEditCollection();
            var diagram = ((DiagramItem)this.controller.GetCollectionOwner()).GetDiagram() as XRDiagramControl;
            if(diagram == null)
                return; 
            var openedCollectionEditors = diagram.OpenedCollectionEditors;
            // Pops the top entry, not this controller in particular, so nested editors must close
            // in the reverse of the order they opened.
            this.controller.Do(x => openedCollectionEditors.Pop());
        }
        public XtraReportDiagramItem ReportModel { get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); } set { SetValue(ReportModelProperty, value); } }
    }
}
