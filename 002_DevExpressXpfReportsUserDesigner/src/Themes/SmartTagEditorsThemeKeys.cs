/*
 * Lists 26 keys for smart tag editor templates and styles.
 */
using System.Windows;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
namespace DevExpress.Xpf.Reports.UserDesigner.Themes {
	/// <summary>
	/// Values follow declaration order, from DataSourceEditorStyle at 0 to
	/// PopupWithExpressionEditorStyle at 25, and default(SmartTagEditorsThemeKeys) is
	/// DataSourceEditorStyle, so a new key is best appended to keep earlier numbers stable.
	/// </summary>
	public enum SmartTagEditorsThemeKeys {
		DataSourceEditorStyle,
		DataMemberEditorStyle,
		DataAdapterEditorStyle,
		TextEditStyle,
		DataBindingEditorStyle,
		TextFormatStringEditorStyle,
		PageInfoFormatEditorStyle,
		SummaryFormatStringEditorStyle,
		SummaryEditorStyle,
		SortingSummaryEditorStyle,
		AngleEditorStyle,
		FormattingRulesEditorStyle,
		ParameterBindingsEditorStyle,
		LevelsEditorStyle,
		CheckEditStyle,
		ImageEditor,
		ImageUrlEditorStyle,
		OlapConnectionStringEditorStyle,
		ReportSourceUrlEditorStyle,
		GroupFieldsCollectionEditorStyle,
		ReportFilterStringEditorStyle,
		ExpressionBindingEditorStyle,
		SummaryRunningEditorStyle,
		WatermarkEditorStyle,
		StyleSheetEditorStyle,
		PopupWithExpressionEditorStyle
	}
}
