/*
 * Exposes the chart's SeriesDataMember string through a ChartFieldNamePropertyConverter. The
 * converter supplies the type shown to editors and maps values both ways, and it gets the
 * component with each value.
 */
using System;
using System.Linq.Expressions;
using DevExpress.Diagram.Core.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class SeriesDataMemberPropertyDescriptor : ChartDataPropertyDescriptor {
		readonly IXRPropertyConverter converter;
		public SeriesDataMemberPropertyDescriptor()
			: base(PropertyDescriptorHelper.GetProperty<XRChart, string>(x => x.SeriesDataMember)) {
			converter = new ChartFieldNamePropertyConverter();
		}
		/// <summary>
		/// The type is the converter's, not string, so editors see the converted form.
		/// </summary>
		public override Type PropertyType {
			get { return converter.VirtualPropertyType; }
		}
		protected override object Convert(object component, object value) {
			return converter.Convert(value, component);
		}
		protected override object ConvertBack(object component, object value) {
			return converter.ConvertBack(value, component);
		}
	}
}
