/*
 * Picks the property grid editor template for a group field name: the text template when the row's
 * value is a string, otherwise the tree list template; non-RowData items get no template.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.PropertyGrid;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class GroupFieldNameEditorTemplateSelector : DataTemplateSelector {
		public DataTemplate TreeListTemplate { get; set; }
		public DataTemplate TextTemplate { get; set; }
		public override DataTemplate SelectTemplate(object item, DependencyObject container) {
			var rowData = item as RowData;
			if(rowData == null)
				return null;
			return rowData.Value is string ? TextTemplate : TreeListTemplate;
		}
	}
}
