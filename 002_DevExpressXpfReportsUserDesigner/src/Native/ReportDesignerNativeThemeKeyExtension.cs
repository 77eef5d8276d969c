/*
 * Markup extension for theme resource keys typed by ReportDesignerNativeThemeKeys, with all
 * behaviour from ThemeKeyExtensionBase.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Utils.Themes;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ReportDesignerNativeThemeKeyExtension : ThemeKeyExtensionBase<ReportDesignerNativeThemeKeys> {
	}
}
