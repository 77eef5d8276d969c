/*
 * Lists 19 keys for the designer's ribbon, panes, field list, context menus and window templates
 * and styles.
 */
using System.Windows;
namespace DevExpress.Xpf.Reports.UserDesigner.Themes {
	/// <summary>
	/// No member has an explicit value, so RibbonTemplate is 0 and also the default, while
	/// ReportDesignerClassicWindowStyle is 18; reordering changes any stored or cast number.
	/// </summary>
	public enum ReportDesignerThemeKeys {
		RibbonTemplate,
		OfficeInspiredRibbonTemplate,
		RibbonStatusBarTemplate,
		FieldListNodeTemplate,
		DocumentTemplate,
		PreviewTemplate,
		DesignerPaneTemplate,
		ScriptEditorTemplate,
		DefaultFieldContextMenuTemplate,
		DefaultCalculatedFieldContextMenuTemplate,
		DefaultParameterFieldContextMenuTemplate,
		ParameterEditorViewTemplate,
		FieldListViewStyle,
		FieldListNodeBehaviorTemplate,
		FieldListStyle,
		ReportDesignerWindowViewTemplate,
		ReportDesignerWindowStyle,
		ReportDesignerTabbedWindowStyle,
		ReportDesignerClassicWindowStyle
	}
}
