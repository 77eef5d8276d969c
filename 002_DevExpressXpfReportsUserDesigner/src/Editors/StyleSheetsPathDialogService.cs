/*
 * Custom dialog service that picks a style sheet file with the report designer's open-file dialog
 * and writes the chosen path into the editor value.
 */
using System.IO;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors
{
	public class StyleSheetsPathDialogService : WindowAwareServiceBase, ICustomDialogService
	{
		protected override void OnActualWindowChanged(System.Windows.Window oldWindow) {
		}
		/// <summary>
		/// Always returns true; cancelling the file dialog restores OriginalValue instead of
		/// reporting failure. The view model must be a UITypeEditorValue whose Content is an
		/// IReportDesignerUI.
		/// </summary>
		bool ICustomDialogService.ShowDialog(string title, object viewModel) {
			UITypeEditorValue editorValue = (UITypeEditorValue)viewModel;
			var designerUI = (IReportDesignerUI)editorValue.Content;
			designerUI.DoWithOpenFileDialogService(dialog => {
				dialog.Filter = "StyleSheet files (*.repss)|*.repss";
				editorValue.Value = dialog.ShowDialog()
					? Path.Combine(dialog.File.DirectoryName, dialog.File.Name)
					: editorValue.OriginalValue;
			});
			return true;
		}
	}
}
