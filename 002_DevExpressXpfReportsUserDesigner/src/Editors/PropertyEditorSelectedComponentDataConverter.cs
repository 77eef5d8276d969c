/*
 * Converts the designer's selected multi-model into a pair holding both the model and its
 * underlying report object, so a property editor can bind to either one. Null input gives null,
 * and converting back throws. The markup extension lets XAML create the converter inline.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class PropertyEditorSelectedComponentDataConverter : IValueConverter {
		public class PropertyEditorSelectedComponentData {
			public object SelectedComponent { get; set; }
			public IMultiModel SelectedComponentModel { get; set; }
		}
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if (value == null)
				return null;
			var multiModel = (IMultiModel)value;
			return new PropertyEditorSelectedComponentData() { SelectedComponent = multiModel.GetUnderlyingXRObject<object>(), SelectedComponentModel = multiModel };
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class PropertyEditorSelectedComponentDataConverterExtension : MarkupExtension<PropertyEditorSelectedComponentDataConverter> { }
}
