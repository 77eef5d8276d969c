/*
 * Passes XtraReport values through unchanged in both directions. The real and virtual property
 * types are both XtraReport, so the grid edits the report object directly.
 */
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using System;
using System.ComponentModel;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	public class ReportSourcePropertyConverter : TypeConverter, IXRPropertyConverter {		
		public Type PropertyType {
			get { return typeof(XtraReport); }
		}
		public Type VirtualPropertyType {
			get { return typeof(XtraReport); }
		}
		public object Convert(object value, object owner) {
            return value;			
		}
		public object ConvertBack(object value, object owner) {
            return value;			
		}
	}
}
