/*
 * Shows a chart series' Colorizer, read from the diagram item's XRObject, as a non-expandable
 * property named EditableColorizer. The property grid edits it with a themed editor template.
 */
using System;
using System.Collections.Generic;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    class SeriesBaseColorizerPropertyDescriptor : NonExpandablePropertyDescriptor<ChartSeriesBaseDiagramItem> {
        public SeriesBaseColorizerPropertyDescriptor()
            : base(PropertyDescriptorHelper.GetProperty<SeriesBase, IColorizer>(x => x.Colorizer), x => x.XRObject) {
        }
        /// <summary>
        /// Renaming changes equality as well, because the base Equals and GetHashCode include Name.
        /// </summary>
        public override string Name {
            get { return "EditableColorizer"; }
        }
        /// <summary>
        /// The result is appended after the base DisplayAttribute, which hides the property from
        /// auto-generation.
        /// </summary>
        protected override IEnumerable<Attribute> GetAdditionalAttributes() {
            var attribute = new PropertyGridEditorAttribute();
            // The template key string must match the resource key of the editor template exactly
            // for the grid to find it.
            attribute.TemplateKey = new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_EditableColorizer_PropertyGridEditor");
            return attribute.Yield();
        }
    }
}
