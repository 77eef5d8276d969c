/*
 * Names eight parameter editor kinds; unnumbered members run from String as 0 to MultiValue as 7.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Themes {
	public enum ParameterEditorKind {
		String,
		Boolean,
		DateTime,
		Guid,
		NumericIntegral,
		NumericFloat,
		Enum, 
		MultiValue
	}
}
