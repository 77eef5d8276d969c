/*
 * Shows a SqlQueryCollection in the property grid as an XRSqlQueryCollection built for the
 * collection's owning data source. Convert reads that SqlDataSource and builds a new wrapper
 * around it on each call, so the wrapper is given the data source and not the collection object.
 * The conversion runs one way only, and ConvertBack throws NotSupportedException. For display as a
 * string, the converter returns the shared collection display name.
 */
using System;
using System.Data.Common;
using System.Windows.Controls;
using DevExpress.DataAccess.Native.ConnectionParameters;
using DevExpress.DataAccess.Native.Data;
using DevExpress.DataAccess.Native.Excel;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Sql.QueryDesigner;
using System.ComponentModel;
using DevExpress.Utils.Design;
using System.Globalization;
using DevExpress.XtraReports.Native.Data;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
    public class XRSqlQueryCollectionPropertyConverter : TypeConverter, IXRPropertyConverter {
        public Type PropertyType {
            get { return typeof(SqlQueryCollection); }
        }
        public Type VirtualPropertyType { get { return typeof(XRSqlQueryCollection); } }
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            // Claiming string support makes the grid ask ConvertTo for display text, which is the
            // collection display name, not a list of queries.
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            if(destinationType == typeof(string))
                return CollectionTypeConverter.DisplayName;
            return base.ConvertTo(context, culture, value, destinationType);
        }
        public object Convert(object value, object owner) {
            // The cast throws for a value of another type, and a null value fails when DataSource
            // is read.
            SqlQueryCollection sqlQueryCollection = (SqlQueryCollection)value;
            SqlDataSource dataSource = sqlQueryCollection.DataSource;
            // Each call returns a fresh wrapper, so nothing carries over from one Convert call to
            // the next.
            return new XRSqlQueryCollection(dataSource);
        }
        public object ConvertBack(object value, object owner) {
            throw new NotSupportedException();
        }
    }
}
