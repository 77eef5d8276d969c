/*
 * Builds a list of layout control items from a sequence of bar items, one per edit item. Each item
 * shows an editor made from the bar item's edit settings, kept in sync with that bar item through
 * bindings. The conversion is one-way only.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Editors.Helpers;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class BarEditItemCollectionToControlCollectionConverter: IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			// Separators are dropped first; any other item that is not a BarEditItem makes the
			// Cast throw, and a null value throws as well.
			var editItemCollection = ((System.Collections.Generic.IEnumerable<BarItem>)value).Where(x => !(x is BarItemSeparator)).Cast<BarEditItem>().ToList();
			var layoutControlItemCollection = new System.Collections.Generic.List<LayoutControlItem>();
			for(int i = 0; i < editItemCollection.Count; i++) {
				// The caption reuses the bar item's Content, and each item gets its own new editor
				// instance from EditSettings.
				var layoutControlItem = new LayoutControlItem() { Caption = editItemCollection[i].Content, Content = editItemCollection[i].EditSettings.CreateEditor(EditorOptimizationMode.Default) };
				var optimizedEditor = (DevExpress.Xpf.Editors.IBaseEdit)layoutControlItem.Content;
				// The editor's value is bound to the bar item's EditValue, and PropertyChanged
				// pushes each edit back at once rather than on focus loss.
				optimizedEditor.SetBinding(DevExpress.Xpf.Editors.BaseEdit.EditValueProperty, new System.Windows.Data.Binding { Path=new System.Windows.PropertyPath(DevExpress.Xpf.Bars.BarEditItem.EditValueProperty), Source=editItemCollection[i], UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
				// The layout item's enabled state follows the bar item's, so a disabled command
				// shows a disabled field.
				layoutControlItem.SetBinding(LayoutControlItem.IsEnabledProperty, new System.Windows.Data.Binding { Path=new System.Windows.PropertyPath(System.Windows.ContentElement.IsEnabledProperty), Source=editItemCollection[i], UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged });
				layoutControlItemCollection.Add(layoutControlItem);
			}
			return layoutControlItemCollection;
		}
		/// <summary>
		/// Editors write back through their own bindings, so the list itself is never converted
		/// back.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { throw new NotImplementedException(); }
	}
}
