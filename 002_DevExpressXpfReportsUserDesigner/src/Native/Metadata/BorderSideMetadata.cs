/*
 * Gives the BorderSide enum its property grid editor, found by theme key. It uses the enum form of
 * the fluent metadata provider and builder rather than the class form.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class BorderSideMetadata : IEnumMetadataProvider<BorderSide> {
        public void BuildMetadata(EnumMetadataBuilder<BorderSide> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_BorderSide_PropertyGridEditor"));
        }
    }
}
