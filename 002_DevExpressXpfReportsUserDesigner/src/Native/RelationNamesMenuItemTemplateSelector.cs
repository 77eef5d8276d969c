/*
 * Null items get SeparatorTemplate and every other item gets ItemTemplate, so null entries in the
 * relation-name list show as separators.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System.Windows;
	using System.Windows.Controls;

	public class RelationNamesMenuItemTemplateSelector : DataTemplateSelector {
		public DataTemplate ItemTemplate { get; set; }
		public DataTemplate SeparatorTemplate { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container) {
			if(item != null)
				return ItemTemplate;
			return SeparatorTemplate;
		}

		public RelationNamesMenuItemTemplateSelector() {
		}
	}
}
