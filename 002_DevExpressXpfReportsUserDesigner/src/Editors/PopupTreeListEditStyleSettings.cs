/*
 * Configures a popup editor so that its popup takes focus on opening, shows a resize grip and no
 * footer buttons, and its text box is read-only.
 */
using DevExpress.Utils;
using DevExpress.Xpf.Editors;
using System.Windows;
using System.Windows.Controls;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class PopupTreeListEditStyleSettings : PopupBaseEditStyleSettings {
        public PopupTreeListEditStyleSettings() { }
        protected override bool ShouldFocusPopup { get { return true; } }
        public override PopupFooterButtons GetPopupFooterButtons(PopupBaseEdit editor) {
            return PopupFooterButtons.None;
        }
        protected override bool GetShowSizeGrip(PopupBaseEdit editor) {
            return true;
        }
        /// <summary>
        /// Returning false keeps the user from typing into the editor's text box.
        /// </summary>
        public override bool GetIsTextEditable(DevExpress.Xpf.Editors.ButtonEdit editor) {
            return false;
        }
    }
}
