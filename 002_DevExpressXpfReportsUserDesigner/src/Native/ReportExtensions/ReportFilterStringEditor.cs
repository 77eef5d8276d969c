/*
 * Filter-string editor whose columns come from a report data container. Setting DataContainer
 * triggers a source update. Operand type icons are shown by default.
 */
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.DataAccess.Native.Editors;
using DevExpress.XtraReports.Native;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions {
    public class ReportFilterStringEditor : FilterStringEditorWithSourceControl {
        public static readonly DependencyProperty DataContainerProperty;

        static ReportFilterStringEditor() {
            // A change to DataContainer calls OnSourceChanged. ShowOperandTypeIcon defaults to
            // true.
            DependencyPropertyRegistrator<ReportFilterStringEditor>.New()
                .Register(d=> d.DataContainer, out DataContainerProperty, null, d => d.OnSourceChanged())
                .OverrideMetadata(FilterStringUITypeEditorBase.ShowOperandTypeIconProperty, true);
        }
        public IDataContainer DataContainer {
            get { return (IDataContainer)GetValue(DataContainerProperty); }
            set { SetValue(DataContainerProperty, value); }
        }

        protected override void OnSourceChanged() {
            // Nothing happens until both ReportModel and DataContainer are set.
            if(ReportModel == null || DataContainer == null) return;

            var container = DataContainer;
            Guard.ArgumentNotNull(container, "container");
            SetSourceControl(container);
        }
    }
}
