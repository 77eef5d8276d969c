/*
 * Lets the user pick an image file through the designer's open-file dialog and stores the result
 * in the edited value. ShowDialog builds a filter from the installed image decoders and keeps the
 * smart tag open while the dialog has focus. It then passes any chosen path to GetImageValue,
 * which derived types can override to turn the path into another value.
 */
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using System.Linq;
using System.Text;
using System.Drawing.Imaging;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class ImageUrlDialogService : ICustomDialogService {
		bool ICustomDialogService.ShowDialog(string title, object viewModel) {
			var value = (UITypeEditorValue)viewModel;
			var uiService = (INativeReportDesignerUI)value.Content;
			string imagePath = null;
			uiService.DoWithOpenFileDialogService(dialog => {
				ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();
				StringBuilder allExtensions = new StringBuilder();
				StringBuilder filter = new StringBuilder();
				foreach (ImageCodecInfo i in codecs) {
					filter.AppendFormat(string.Format("{0} ({1})|{1}|", i.FormatDescription, i.FilenameExtension), new object[0]);
					if (allExtensions.Length > 0) {
						allExtensions.Append(";");
					}
					allExtensions.Append(i.FilenameExtension);
				}
				filter.Append(string.Format("All Image files ({0})|{0}|", allExtensions.ToString()));
				filter.Append("All files (*.*)|*.*");
				dialog.Filter = filter.ToString();
				// FilterIndex is 1-based and entries 1 to codecs.Length belong to single decoders,
				// so codecs.Length + 1 preselects "All Image files"; with 5 decoders that is entry
				// 6.
				dialog.FilterIndex = codecs.Length + 1;
				// Showing the dialog deactivates the designer window, so the flag is turned off to
				// keep the smart tag open and restored afterwards.
				SmartTagWindow.ShouldCloseSmartTagOnWindowDeactivate = false;
				if (dialog.ShowDialog())
					imagePath = dialog.GetFullFileName();
				SmartTagWindow.ShouldCloseSmartTagOnWindowDeactivate = true;
			});
			if (!string.IsNullOrEmpty(imagePath))
				value.Value = GetImageValue(imagePath);
			// Returns true even when the dialog is cancelled; in that case value.Value is left as
			// it was.
			return true;
		}
		internal virtual object GetImageValue(string imagePath) {
			return imagePath;
		}
	}
}
