/*
 * Gives ContainerTemplate to explorer items whose runtime type has a public property named like
 * XtraReportDiagramItem.Components, and ItemTemplate to all other items.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native {
    public class ReportExplorerItemTemplateSelector : DataTemplateSelector {
        
        public DataTemplate ItemTemplate { get; set; }
        
        public DataTemplate ContainerTemplate { get; set; }
        
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            if (item == null)
                return null;
            // The check uses the property name alone, so any type with a property of that name
            // counts as a container.
            PropertyInfo property = item.GetType().GetProperty(ExpressionHelper.GetPropertyName((XtraReportDiagramItem r) => r.Components));
            return (property != null) ? ContainerTemplate : ItemTemplate;
        }

    }
}
