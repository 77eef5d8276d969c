/*
 * Maps a chart ValueBinding to a BindingData for the property grid and back. A binding whose
 * source is a report Parameter is shown as a member of the report's ParametersDataSource under the
 * parameter's name. Other bindings are resolved against the effective data source of the chart
 * that contains the owning data filter. ConvertBack reverses this and turns a ParametersDataSource
 * member into a binding to the named parameter's Value.
 */
using System;
using System.ComponentModel;
using DevExpress.Data;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	class ValueBindingPropertyConverter : TypeConverter, IXRPropertyConverter {
		/// <summary>
		/// The member name that a binding to a parameter always points at, used when ConvertBack
		/// rebuilds one.
		/// </summary>
		private const string parameterValueMember = "Value";
		public Type PropertyType {
			get { return typeof(ValueBinding); }
		}   
		public Type VirtualPropertyType {
			get { return typeof(BindingData); }
		}
		public object Convert(object value, object owner) {
			XtraCharts.XRDataFilter chartElement = owner as XtraCharts.XRDataFilter;
			if(value == null)
				return null;
			ValueBinding valueBinding = value as ValueBinding;
			Parameter parameter = valueBinding.DataSource as Parameter;
			if(parameter != null) {
				// The parameter's designer site supplies the report host, whose root component is
				// the report owning the parameters data source.
				IReportDesignerHost host = (parameter as System.ComponentModel.Component).Site.GetService(typeof(IReportDesignerHost)) as IReportDesignerHost;
				XtraReport report = host.RootComponent as XtraReport;
				return new BindingData(report.ParametersDataSource, parameter.Name);
			}
			// The chart is looked up from the owner taken as an XRDataFilter; when no container is
			// found, the binding is shown as null.
			XRChart chart = (XRChart)XtraCharts.Native.CommonUtils.FindChartContainer(chartElement);
			if(chart == null)
				return null;
			return new BindingData(((IDataContainerBase2)chart).GetEffectiveDataSource(), valueBinding.DataMember);
		}
		public object ConvertBack(object value, object owner) {
			BindingData binding = value as BindingData;
			if(binding == null)
	            return null;
            DevExpress.XtraReports.Native.Parameters.ParametersDataSource source = binding.Source as DevExpress.XtraReports.Native.Parameters.ParametersDataSource;
            // A source other than a ParametersDataSource is not kept: only the member string
            // survives, with a null data source.
            if(source == null)
                return new ValueBinding(null, binding.Member);
            // For example, Member "p1" looks up the parameter named p1 in the source's Parameters
            // and binds to its Value member.
            return new ValueBinding((Parameter)DevExpress.XtraReports.Parameters.ParameterHelper.GetByName(source.Parameters, binding.Member), parameterValueMember);
		}
	}
}
