/*
 * Wraps a chart property descriptor so the property grid shows it under the name
 * ChartDesignerLabelsVisibility in the General category. The property is edited through a themed
 * editor template and carries a key that hides it from the chart designer's properties tab.
 */
using System;
using System.ComponentModel;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.NativeWrappers;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public class LabelVisibilityPropertyDescriptor : PropertyDescriptorWrapper {

        public LabelVisibilityPropertyDescriptor(PropertyDescriptor property) : base(property, false) {
        }
        public override string Name {
            get {
                return "ChartDesignerLabelsVisibility";
            }
        }
        public override AttributeCollection Attributes {
            get {
                return this.GetAttributes();
            }
        }
        /// <summary>
        /// Built anew on each read of Attributes. FromExisting keeps the wrapped property's
        /// attributes but replaces any of the same type as the three added here, so an existing
        /// category or editor attribute is overridden.
        /// </summary>
        private AttributeCollection GetAttributes() {
            var attr = base.Attributes;
            Attribute[] newAttrs = {
                new CategoryAttribute("General"),
                new PropertyGridEditorAttribute {
                    TemplateKey = new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerLabelsVisibility_PropertyGridEditor")
                },
                new PropertyGridKeyAttribute(PropertyGridKey.HideInChartDesignerPropertiesTab)
            };
            AttributeCollection col = AttributeCollection.FromExisting(attr, newAttrs);
            return col;
        }
    }
}
