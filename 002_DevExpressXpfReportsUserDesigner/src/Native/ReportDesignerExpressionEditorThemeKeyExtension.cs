/*
 * Markup extension for theme resource keys typed by ItemPickerType, with all behaviour from
 * ThemeKeyExtensionBase.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;
using DevExpress.Xpf.Utils.Themes;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ReportDesignerExpressionEditorThemeKeyExtension : ThemeKeyExtensionBase<ItemPickerType> {
	}
}
