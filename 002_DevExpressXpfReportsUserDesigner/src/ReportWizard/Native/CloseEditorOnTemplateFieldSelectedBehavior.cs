/*
 * Completes the popup-closing behavior for template fields. Before the popup closes, it sets the
 * IsBindingValue flag of the grid's selected template field to match the chosen node, and it uses
 * the node's DataMember as the editor value.
 */
using System.Windows;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native.FieldListDataSource;
using DevExpress.XtraReports.Wizards.Templates;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    public class CloseEditorOnTemplateFieldSelectedBehavior : CloseEditorOnNodeSelectedBehaviorBase {
        protected override void BeforeClosePopup(FieldListNodeBase selectedNode) {
            var editGridCellData = Popup.DataContext as EditGridCellData;
            if(editGridCellData != null) {
                var templateField = editGridCellData.View.DataControl.SelectedItem as TemplateField;
                // Choosing the none node clears the flag, and any other leaf sets it. When the
                // popup's DataContext is not an EditGridCellData, no flag changes.
                if(selectedNode is NoneNode) {
                    if(templateField != null)
                        templateField.IsBindingValue = false;
                    return;
                }
                if(templateField != null && !templateField.IsBindingValue) {
                    templateField.IsBindingValue = true;
                }
            }
        }
        protected override string GetDataMember(FieldListNodeBase selectedNode) {
            return selectedNode.DataMember;
        }
    }
}
