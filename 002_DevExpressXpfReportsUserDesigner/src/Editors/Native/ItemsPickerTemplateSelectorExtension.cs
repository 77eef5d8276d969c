/*
 * Markup extension that creates a new ItemsPickerTemplateSelector each time XAML asks for a value.
 */
using System;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native
{
    public class ItemsPickerTemplateSelectorExtension : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new ItemsPickerTemplateSelector();
        }

    }
}
