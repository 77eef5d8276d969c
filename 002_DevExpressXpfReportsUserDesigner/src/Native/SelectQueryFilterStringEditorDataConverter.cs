/*
 * Combines a report diagram item and a property-grid row holding a SQL query selection into editor
 * data that pairs the report model with the underlying SelectQuery. A companion markup extension
 * creates a new converter for XAML, and conversion is one-way.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.DataAccess.Sql;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
    public class SelectQueryFilterStringEditorDataConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Bindings that have not resolved yet give null or UnsetValue; returning null then
            // avoids the casts below.
            if (values.Any(x => x == null || x == DependencyProperty.UnsetValue ))
                return null;
            var reportModel = (XtraReportDiagramItem)values[0];
            var rowData = (RowData)values[1];
            var selectQuerySelection = (SelectionModel<SqlQuery>)((EditableDataObject)rowData).Value;
            // The cast expects a SelectQuery, so any other SqlQuery subtype throws
            // InvalidCastException.
            var query = (SelectQuery)SelectionModelHelper<IDiagramItem, SqlQuery>.GetUnderlyingItem(selectQuerySelection);
            return new PropertyEditorData { ReportModel = reportModel, SelectedComponent = query };
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class SelectQueryFilterStringEditorDataConverterExtension : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new SelectQueryFilterStringEditorDataConverter();
        }
    }
}
