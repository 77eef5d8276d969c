/*
 * A binding converter that turns a field-list node into the context menu template found for it,
 * and turns a null node into null. The markup extension lets XAML create the converter inline.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
	public class FieldListNodeToContextMenuTemplateConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			FieldListNodeBase fieldListNode = (FieldListNodeBase)value;
			if(fieldListNode == null) return null;
			return ContextMenuTemplateFinder.FindByFieldListNode(fieldListNode);
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// Converting back always throws, so the converter only works in one-way bindings.
			throw new NotSupportedException();
		}
	}
	public class FieldListNodeToContextMenuTemplateConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new FieldListNodeToContextMenuTemplateConverter();
		}
	}
}
