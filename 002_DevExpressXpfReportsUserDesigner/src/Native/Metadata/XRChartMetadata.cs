/*
 * Builds property-grid metadata for XRChart in two passes over the same builder. The first pass
 * gives chosen properties themed editors and custom actions. The second pass tags properties with
 * PropertyGridKey values, which sort them into two groups: ten are marked
 * HideInChartDesignerOptionsTab and fifteen are marked HideInChartDesigner. Several properties are
 * named in both passes: DataAdapter, DataSource, DataMember, SeriesDataMember and
 * IndicatorsPaletteName. So one property can carry both an editor and a key from separate Property
 * calls.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.XtraCharts;
    using DevExpress.XtraReports.UI;
    using DevExpress.Xpf.Reports.UserDesigner;
    using DevExpress.Xpf.Reports.UserDesigner.Themes;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
    using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
    using DevExpress.XtraCharts.Printing;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    public class XRChartMetadata : IMetadataProvider<XRChart> {
        #region IMetadataProvider<T> Members
        public void BuildMetadata(MetadataBuilder<XRChart> builder) {
            // The two palette-name properties each get their own editor key, separate from the
            // shared sub-category key used further down.
            builder.Property(x => x.PaletteName).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_PaletteName_PropertyGridEditor"));
            builder.Property(x => x.IndicatorsPaletteName).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_IndicatorsPaletteName_PropertyGridEditor"));
            // DataAdapter shares the type-converter string-conversion editor key with SubBand and
            // XRBindingCollection.
            builder.Property(x => x.DataAdapter).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
            // DataSource and DataMember both attach the AffectsSeriesDataMemberAction type, so a
            // change to either property is tied to that same action.
            builder.Property(x => x.DataSource).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataSource_PropertyGridEditor")).CustomAction(typeof(AffectsSeriesDataMemberAction));
            builder.Property(x => x.DataMember).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataMember_PropertyGridEditor")).CustomAction(typeof(AffectsSeriesDataMemberAction));
            // SeriesDataMember attaches a different action type, AffectsCollectionIndicesAction,
            // and uses a binding editor key instead of the data-member one.
            builder.Property(x => x.SeriesDataMember).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_BindingDataWithoutParameters_PropertyGridEditor")).CustomAction(typeof(AffectsCollectionIndicesAction));
            // AnnotationRepository is hidden here, and it is also given the HideInChartDesigner
            // key near the end.
            builder.Property(x => x.AnnotationRepository).Hidden();
            // From here to Diagram, each property is tagged HideInChartDesignerOptionsTab. Four of
            // them (BackImage, FillStyle, SeriesTemplate, and later PivotGridDataSourceOptions)
            // also get the sub-category editor key.
            builder.Property(x => x.BackImage).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_SubCategoryProperty_PropertyGridEditor")).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.FillStyle).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_SubCategoryProperty_PropertyGridEditor")).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            // IndicatorsPaletteName already got an editor above; this call only adds the key.
            builder.Property(x => x.IndicatorsPaletteName).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Padding).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.PaletteBaseColorNumber).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.EmptyChartText).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.SmallChartText).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.SeriesTemplate).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_SubCategoryProperty_PropertyGridEditor")).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Diagram).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            // Legend, ImageType and Scripts break the run with HideInChartDesigner instead of the
            // options-tab key.
            builder.Property(x => x.Legend).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
            builder.Property(x => x.ImageType).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
            builder.Property(x => x.Scripts).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
            // Visible goes back to the options-tab key; it is the last property in that group.
            builder.Property(x => x.Visible).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            // From here to Titles, every property is tagged HideInChartDesigner. This covers the
            // data-binding properties configured above and the chart's collections.
            builder.Property(x => x.DataAdapter).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
            builder.Property(x => x.DataMember).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
            builder.Property(x => x.DataSource).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
            // PivotGridDataSourceOptions and SeriesNameTemplate combine the sub-category editor
            // with the HideInChartDesigner key in one chain.
            builder.Property(x => x.PivotGridDataSourceOptions).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_SubCategoryProperty_PropertyGridEditor")).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
            builder.Property(x => x.SeriesDataMember).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
            builder.Property(x => x.SeriesNameTemplate).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_SubCategoryProperty_PropertyGridEditor")).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
            builder.Property(x => x.SeriesSorting).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
            builder.Property(x => x.Annotations).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
            // This is the second call for AnnotationRepository after Hidden() above.
            builder.Property(x => x.AnnotationRepository).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
            builder.Property(x => x.Legends).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
            builder.Property(x => x.Series).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
            // Series, Titles, Legends and Annotations are all collection properties, and each gets
            // the same HideInChartDesigner key.
            builder.Property(x => x.Titles).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
        }
        #endregion
    }
}
