/*
 * Lists 22 keys for dialog templates and styles, some ending in Template and some in Style.
 */
using System.Windows;
namespace DevExpress.Xpf.Reports.UserDesigner.Themes {
	/// <summary>
	/// Members take implicit values in declaration order, 0 to 21, so inserting one mid-list shifts
	/// every later value while appending keeps existing values.
	/// </summary>
	public enum ReportDesignerDialogThemeKeys {
		PageSetupDialogServiceTemplate,
		StyleSheetDialogServiceTemplate,
		WatermarkDialogServiceTemplate,
		ChartDesignerDialogServiceTemplate,
		PivotGridDesignerDialogServiceTemplate,
		RichTextEditorDialogServiceTemplate,
		BandsCollectionEditorDialogServiceTemplate,
		ConfigureConnectionDialogServiceTemplate,
		ChartSeriesCollectionEditorDialogServiceTemplate,
		ChartAnnotationsEditorDialogServiceTemplate,
		AddNewParameterDialogServiceTemplate,
		FavoritePropertiesEditorDialogServiceTemplate,
		ChartDesignerDialogViewStyle,
		DataSourceWizardDialogStyle,
		DataSourceWizardDialogTemplate,
		CalculatedFieldsDialogTemplate,
		ManageQueriesDialogTemplate,
		ManageRelationsDialogTemplate,
		MasterDetailEditorDialogTemplate,
		SplitTableCellsEditorDialogTemplate,
		SetExpressionDialogTemplate,
		/// <summary>
		/// Last member, value 21; a new key added after it takes 22.
		/// </summary>
		ConvertBindingsQuestionDialogServiceTemplate
	}
}
