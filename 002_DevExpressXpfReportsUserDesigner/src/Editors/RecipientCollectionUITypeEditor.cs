/*
 * Provides a report-designer editor for a Recipient collection, which allows several items to be
 * selected and creates a new empty Recipient for each add.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraPrinting;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class RecipientCollectionUITypeEditor : ReportDesignerExtendedSelectionCollectionEditor {
        static RecipientCollectionUITypeEditor()
        {
            DependencyPropertyRegistrator<RecipientCollectionUITypeEditor>.New()
                .OverrideDefaultStyleKey();
        }
        public override object CreateItem() {
            return new Recipient();
        }
    }
}
