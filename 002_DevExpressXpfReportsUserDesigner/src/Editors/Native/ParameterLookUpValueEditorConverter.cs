/*
 * This converter turns a parameter's value type into a ready-made editor for a look-up value cell.
 * The editor is loaded from the template that ParameterTemplateFinder picks for that type. Its
 * EditValue is bound through a ParameterValueConverter multi-binding to the row value and to the
 * Type and AllowNull of the view's data context. Conversion is one way only, and the markup
 * extension lets XAML create the converter.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class ParameterLookUpValueEditorConverter : IValueConverter {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // The cast throws if the bound value is not a Type.
            var type = (Type)value;
            DataTemplate dataTemplate = ParameterTemplateFinder.FindTemplate(type, false, false);
            var editor = TemplateHelper.LoadFromTemplate<BaseEdit>(dataTemplate);
            // For numeric types, EditValueType is set to the parameter type, so edited values come
            // back as that type; for example, an Int32 parameter gets Int32 values.
            if(PSNativeMethods.IsNumericalType(type))
                editor.EditValueType = type;
            // PropertyChanged pushes each edit to the row value at once instead of waiting for
            // focus to leave the editor.
            var multiBinding = new MultiBinding { Converter = new ParameterValueConverter(), UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
            // Only this binding reports data errors, so validation messages attach to the row
            // value.
            multiBinding.Bindings.Add(new Binding { Path = new PropertyPath("RowData.Row.Value"), ValidatesOnDataErrors = true });
            multiBinding.Bindings.Add(new Binding { Path = new PropertyPath("RowData.View.DataContext.Type"), });
            multiBinding.Bindings.Add(new Binding { Path = new PropertyPath("RowData.View.DataContext.AllowNull"), });
            // The fourth input is the constant false, bound one-way from a fixed source rather
            // than from the row.
            multiBinding.Bindings.Add(new Binding { Source = false, Mode = BindingMode.OneWay });
            editor.SetBinding(BaseEdit.EditValueProperty, multiBinding);
            return editor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }

        #endregion
    }

    public class ParameterLookUpValueEditorConverterExtension : MarkupExtension {

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new ParameterLookUpValueEditorConverter();
        }
    }
}
