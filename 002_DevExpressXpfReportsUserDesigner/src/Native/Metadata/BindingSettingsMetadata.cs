/*
 * Configures how the property grid edits BindingSettings. The object as a whole gets one
 * theme-keyed editor. Its FormatString property gets its own editor and a validation rule that
 * accepts a value only if it is empty or passes the format-string check.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class BindingSettingsMetadata : IMetadataProvider<BindingSettings> {
        public void BuildMetadata(MetadataBuilder<BindingSettings> builder) {
            builder.PropertyGridEditor( new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_BindingSettings_PropertyGridEditor"));
            builder.Property(x => x.FormatString)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_FormatString_PropertyGridEditor"))
                .MatchesRule(
                    x =>
                    {
                        // Null and empty both mean "no format", so they are accepted without
                        // calling the validator.
                        if(string.IsNullOrEmpty(x))
                            return true;
                        // The validator reports a bad format by throwing. Any exception, whatever
                        // its type, is turned into false, so the rule itself never throws.
                        try
                        {
                            StringHelper.ValidateFormatString(x);
                            return true;
                        }
                        catch
                        {
                            return false;
                        }
                    }
                );
        }
    }
}
