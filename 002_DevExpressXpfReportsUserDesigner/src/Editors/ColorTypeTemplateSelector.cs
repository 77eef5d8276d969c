/*
 * Picks the editor template for each ColorType value, so the color editor shows different content
 * for none, custom, named colors and system colors.
 */
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class ColorTypeTemplateSelector : DataTemplateSelector {
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            var type = (ColorUITypeEditor.ColorType)item;
            switch(type) {
                case ColorUITypeEditor.ColorType.None: return NoneTemplate;
                case ColorUITypeEditor.ColorType.Custom: return CustomTemplate;
                case ColorUITypeEditor.ColorType.Colors: return ColorsTemplate;
                case ColorUITypeEditor.ColorType.SystemColors: return SystemColorsTemplate;
            }

            // Values outside the four known ones fall back to the base selector.
            return base.SelectTemplate(item, container);
        }

        public DataTemplate NoneTemplate { get; set; }

        public DataTemplate CustomTemplate { get; set; }

        public DataTemplate ColorsTemplate { get; set; }

        public DataTemplate SystemColorsTemplate { get; set; }
    }
}
