/*
 * Base class for report-designer collection editors with single selection, which shares its
 * bookkeeping with the extended-selection variant. A ReportModel dependency property forwards each
 * new value to XtraReportDiagramItem.SetReportModel on the editor. Opening a collection pushes the
 * controller onto the owning XRDiagramControl's OpenedCollectionEditors stack, and closing it pops
 * the stack again.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Diagram.Native.Behaviors;
using DevExpress.Xpf.Diagram.Native.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using System.Windows;
using System.Windows.Interop;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public abstract class ReportDesignerSingleSelectionCollectionEditor : SingleSelectionCollectionEditor {
        public static readonly DependencyProperty ReportModelProperty;
        /// <summary>
        /// Setting this raises OnReportModelChanged through the callback registered in the static
        /// constructor.
        /// </summary>
        public XtraReportDiagramItem ReportModel { get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); } set { SetValue(ReportModelProperty, value); } }

        static ReportDesignerSingleSelectionCollectionEditor() {
            DependencyPropertyRegistrator<ReportDesignerSingleSelectionCollectionEditor>.New()
                .Register(owner => owner.ReportModel, out ReportModelProperty, null, (d, e) => d.OnReportModelChanged(e));
        }

        protected virtual void OnReportModelChanged(DependencyPropertyChangedEventArgs e) {
            // The new value may be null, and it is passed on unchanged.
            XtraReportDiagramItem.SetReportModel(this, (XtraReportDiagramItem)e.NewValue);
        } 
       
        internal override void OnBeginEditCollection() {
            base.OnBeginEditCollection();
            // Editors whose owner's diagram is not an XRDiagramControl skip tracking both at begin
            // and at end, so the stack stays balanced.
            var diagram = ((DiagramItem)this.controller.GetCollectionOwner()).GetDiagram() as XRDiagramControl;
            if(diagram == null)
                return;
            var openedCollectionEditors = diagram.OpenedCollectionEditors;
            // This must be matched by the Pop in OnEndEditCollection, because the stack holds one
            // entry per open editor.
            this.controller.Do(x => openedCollectionEditors.Push(x));            
        }
        internal override void OnEndEditCollection() {
            base.OnEndEditCollection();
            var diagram = ((DiagramItem)this.controller.GetCollectionOwner()).GetDiagram() as XRDiagramControl;
            if(diagram == null)
                return; 
            var openedCollectionEditors = diagram.OpenedCollectionEditors;
            // Pops the top entry, so editors must end in the reverse of the order they began.
            this.controller.Do(x => openedCollectionEditors.Pop());
        }
    }
}
