/*
 * Filter-string editor whose columns come from the selected report parameter's look-up settings.
 * Changing the selected parameter rebuilds the source. Cascade parameters are on by default.
 */
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.DataAccess.Native.Editors;
using DevExpress.XtraReports.Native.Data;
using DevExpress.XtraReports.Parameters;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions {
    public class ParametersFilterStringEditor : FilterStringEditorWithSourceControl {
        static ParametersFilterStringEditor() {
            // Changing SelectedParameter now calls OnSourceChanged, and its default is null.
            // UseCascadeParameters defaults to true.
            DependencyPropertyRegistrator<ParametersFilterStringEditor>.New()
                .OverrideMetadata(FilterStringUITypeEditorBase.SelectedParameterProperty, (object)null, d => d.OnSourceChanged(), FrameworkPropertyMetadataOptions.None)
                .OverrideMetadata(FilterStringUITypeEditorBase.UseCascadeParametersProperty, true);
        }

        protected override void OnSourceChanged() {
            // The source control is set from the selected parameter. Choosing another parameter
            // later replaces it, and its columns replace the earlier ones.
            if(SelectedParameter != null && ReportModel != null) {
                // Clearing first keeps columns from an earlier parameter from mixing with the new
                // ones.
                PropertyList.Clear();
                SetSourceControl(SelectedParameter.LookUpSettings);
            }
        }
    }
}
