/*
 * Passes ShapeBase values through unchanged in both directions. Deriving from
 * ExpandableObjectConverter lets the grid expand a shape into its own sub-properties instead of
 * showing it as one value.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Shape;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	class ShapePropertyConverter : ExpandableObjectConverter, IXRPropertyConverter {
		public Type PropertyType {
			get { return typeof(ShapeBase); }
		}
		public Type VirtualPropertyType {
			get { return typeof(ShapeBase); }
		}
		public object Convert(object value, object owner) {
			return value;
		}
		public object ConvertBack(object value, object owner) {
			return value;
		}	
	}
}
