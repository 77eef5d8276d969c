/*
 * Gives the SwiftPlotDiagramAxisX and SwiftPlotDiagramAxisY types one shared property grid editor,
 * resolved from the theme by the type-converter-to-string key. The metadata is set on the type
 * itself, not on one of its members, so it applies to the axis object as a whole.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata
{
    public class SwiftPlotDiagramAxisXMetadata : IMetadataProvider<SwiftPlotDiagramAxisX>
    {
        public void BuildMetadata(MetadataBuilder<SwiftPlotDiagramAxisX> builder)
        {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
        }
    }

    /// <summary>
    /// Mirrors the X-axis provider with the same key, so both axes keep the same editor while the
    /// two key strings stay identical.
    /// </summary>
    public class SwiftPlotDiagramAxisYMetadata : IMetadataProvider<SwiftPlotDiagramAxisY>
    {
        public void BuildMetadata(MetadataBuilder<SwiftPlotDiagramAxisY> builder)
        {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
        }
    }
}
