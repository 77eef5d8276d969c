/*
 * Picks a DevExpress image for the code view's cut, copy and paste commands by command name, in a
 * 16x16 or 32x32 size. The class serves as both the value converter and its own markup extension.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.CodeView.Editing;
using DevExpress.Xpf.CodeView.Selection;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class CodeViewCommandToGlyphConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var converter = new DXImageConverter();
			// value must be a string command name. A non-null parameter must be a boxed bool, and
			// true selects the 32x32 image.
			var imageInfo = (Core.DXImageInfo)converter.ConvertFromInvariantString(GetImageNameByCodeViewModelCommandName((string)value, parameter != null && (bool)parameter));
			// The image extension is evaluated directly with no service provider, and its result
			// is returned to the binding.
			return new Core.DXImageExtension() { Image = imageInfo }.ProvideValue(null);
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		/// <summary>
		/// Only the cut, copy and paste command names have images; any other name returns null.
		/// </summary>
		static string GetImageNameByCodeViewModelCommandName(string commandName, bool useLargeGlyph) {
			if(commandName == EditingViewModel.nameofCutToClipboard)
				return useLargeGlyph ? "Cut_32x32.png" : "Cut_16x16.png";
			else if(commandName == SelectionViewModel.nameofCopySelectedText)
				return useLargeGlyph ? "Copy_32x32.png" : "Copy_16x16.png";
			else if(commandName == EditingViewModel.nameofInsertFromClipboard)
				return useLargeGlyph ? "Paste_32x32.png" : "Paste_16x16.png";
			else
				return null;
		}
	}
}
