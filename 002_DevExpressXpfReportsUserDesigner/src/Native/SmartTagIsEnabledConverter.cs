/*
 * Enables the smart tag only when the bound diagram control has a selection whose items all share
 * one runtime type.
 */
using System;
using System.Linq;
using System.Windows.Data;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
    public class SmartTagIsEnabledConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var diagram = value as XRDiagramControl;
            return diagram != null && 
                   diagram.SelectedItems != null &&
                   diagram.SelectedItems.Select(x => x.GetType()).Distinct().Count() == 1;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class SmartTagIsEnabledConverterExtension : MarkupExtension<SmartTagIsEnabledConverter>
    {
    }
}
