/*
 * One-way converter for property grid rows that unwraps a stored procedure from its row. It takes
 * a RowData whose Value holds a SelectionModel<EFStoredProcedureInfo> and returns the
 * EFStoredProcedureInfo that model wraps, so a row editor can bind to the underlying object.
 * ProvideValue returns the converter itself, letting XAML use it as a markup extension.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.DataAccess.EntityFramework;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Xpf.Reports.UserDesigner.Editors;

namespace DevExpress.Xpf.Reports.UserDesigner.Native  {
    public class EFStoredProcedureInfoConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            var rowData = value as RowData;
            if(rowData == null)
                return null;
            // This is a direct cast, so a row whose Value is some other type throws; only a
            // non-RowData input is turned into null.
            SelectionModel<EFStoredProcedureInfo> model = (SelectionModel<EFStoredProcedureInfo>) rowData.Value;
            EFStoredProcedureInfo storedProcedure = SelectionModelHelper<IDiagramItem, EFStoredProcedureInfo>.GetUnderlyingItem(model);
            return storedProcedure;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
