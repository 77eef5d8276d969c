/*
 * Creates new custom legend items for a collection editor and names each one with a localized
 * default name plus the lowest numeric suffix that no item in the editor already uses.
 */
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Localization;
using DevExpress.Xpf.Diagram.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class CustomLegendItemCollectionUITypeEditor : SingleSelectionCollectionEditor {
        public override object CreateItem() {
            return new CustomLegendItem(GetDisplayPropertyName(ChartLocalizer.GetString(ChartStringId.CustomLegendItemDefaultName)));
        }

        string GetDisplayPropertyName(string baseName) {
            var i = 0;
            // Suffixes start at 1 and count up: if items named base1 and base2 exist, the loop
            // stops at base3.
            var name = baseName + ++i;
            while(controller.GetCollectionEditorItems().Cast<SelectionModel<CustomLegendItem>>().Any(x => x.GetPropertyValueEx<CustomLegendItem, CustomLegendItem, string>(y => y.Name) == name))
                name = baseName + ++i;
            return name;
        }
    }
}
