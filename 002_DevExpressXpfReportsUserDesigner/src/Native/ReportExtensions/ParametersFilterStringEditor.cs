using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.DataAccess.Native.Editors;
using DevExpress.XtraReports.Native.Data;
using DevExpress.XtraReports.Parameters;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions {
    public class ParametersFilterStringEditor : FilterStringEditorWithSourceControl {
        static ParametersFilterStringEditor() {
            // Changing SelectedParameter triggers OnSourceChanged. Cascading parameters are on by
            // default.
            DependencyPropertyRegistrator<ParametersFilterStringEditor>.New()
                .OverrideMetadata(FilterStringUITypeEditorBase.SelectedParameterProperty, (object)null, d => d.OnSourceChanged(), FrameworkPropertyMetadataOptions.None)
                .OverrideMetadata(FilterStringUITypeEditorBase.UseCascadeParametersProperty, true);
        }

        protected override void OnSourceChanged() {
            // The source control is set only once. Choosing another parameter later does not
            // replace it.
            if(SourceControl == null && SelectedParameter != null && ReportModel != null) {
                SetSourceControl(SelectedParameter.LookUpSettings);
            }
        }
    }
}
