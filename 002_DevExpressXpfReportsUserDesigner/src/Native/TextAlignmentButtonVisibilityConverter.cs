using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraPrinting;
using TextAlignment = System.Windows.TextAlignment;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
    /// <summary>
    /// Shows the button only when its alignment is in the bound collection; a missing or non-collection
    /// value hides it.
    /// </summary>
    public class TextAlignmentButtonVisibilityConverter : IValueConverter
    {
        public TextAlignment TextAlignment { get; set; }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var list = value as ICollection<TextAlignment>;
            if (list == null)
                return Visibility.Collapsed;
            // Membership means Visible, so the collection lists alignments to show, not to
            // exclude.
            return list.Contains(TextAlignment) ? Visibility.Visible : Visibility.Collapsed;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class TextAlignmentButtonVisibilityConverterExtension : MarkupExtension
    {
        /// <summary>
        /// Copied into every converter this extension makes; set it per button in XAML.
        /// </summary>
        public TextAlignment TextAlignment { get; set; }
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new TextAlignmentButtonVisibilityConverter { TextAlignment = TextAlignment };
        }
    }
}
