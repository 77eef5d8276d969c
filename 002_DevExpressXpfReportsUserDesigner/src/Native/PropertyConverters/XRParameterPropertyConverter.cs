/*
 * Passes report Parameter objects through unchanged in both directions, with Parameter as both the
 * real and the virtual type, so the grid edits the same parameter instance.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	public class XRParameterPropertyConverter : TypeConverter, IXRPropertyConverter {		
		public Type PropertyType {
			get { return typeof(Parameter); }
		}
		public Type VirtualPropertyType {
			get { return typeof(Parameter); }
		}
		public object Convert(object value, object owner) {
            return value;			
		}
		public object ConvertBack(object value, object owner) {
            return value;			
		}
	}
}
