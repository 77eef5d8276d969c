namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
	// Which item picker the expression editor shows for a category: its theme key picks the template.
	public enum ItemPickerType { Functions, Fields, ReportItems, Values }
}
