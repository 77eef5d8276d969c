/*
 * Provides a plain single-selection collection editor for custom axis labels, with no diagram-item
 * filtering.
 */
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class CustomAxisLabelCollectionUITypeEditor : SingleSelectionCollectionEditor {
        static CustomAxisLabelCollectionUITypeEditor() {
            DependencyPropertyRegistrator<CustomAxisLabelCollectionUITypeEditor>.New().OverrideDefaultStyleKey();
        }

        public override object CreateItem() {
            // Every new label gets the same name, "Label", because no numbering is applied.
            return new CustomAxisLabel { Name = "Label" };
        }
    }
}
