/*
 * Combines the report diagram item and a property grid row into editor data for editing SQL
 * queries in XAML bindings. The data holds the report model and the SQL query selected in that
 * row. The markup extension creates a new converter.
 */
using DevExpress.DataAccess.Native.Sql;
using DevExpress.DataAccess.Sql;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
namespace DevExpress.Xpf.Reports.UserDesigner {
	public class SqlQueryEditorDataConverter : IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter,
			System.Globalization.CultureInfo culture) {
			// Any null or DependencyProperty.UnsetValue input gives null before any cast runs.
			if(values.Any(x =>  x == null || x == DependencyProperty.UnsetValue))
				return null;
			// Expects values[0] to be the report diagram item and values[1] to be a row whose data
			// is an EditableDataObject holding a SqlQuery selection model. Inputs of other types
			// throw on these casts.
			XtraReportDiagramItem reportModel = (XtraReportDiagramItem)values[0];
			RowData propertyInfo = (RowData)values[1];
			SqlQuery selectedSQLQuery = null;
			DevExpress.Diagram.Core.SelectionModel<SqlQuery> selectionModel = (DevExpress.Diagram.Core.SelectionModel<SqlQuery>)((EditableDataObject)propertyInfo).Value;
			// Any exception while getting the underlying query is swallowed, leaving
			// SelectedComponent null while ReportModel is still set.
			try { selectedSQLQuery = SelectionModelHelper<DevExpress.Diagram.Core.IDiagramItem, SqlQuery>.GetUnderlyingItem(selectionModel); }
			catch(Exception e){}
			return new PropertyEditorData{ ReportModel = reportModel, SelectedComponent = selectedSQLQuery};
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
			System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class SqlQueryEditorDataConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new SqlQueryEditorDataConverter();
		}
	}
}
