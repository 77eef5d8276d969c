/*
 * Converts a string data member into a BindingData that pairs it with the data source it belongs
 * to, so the grid can edit the member against its source. ConvertBack turns that binding back into
 * the plain member string.
 */
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Linq;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Grid.LookUp.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Native;
using System;
using System.ComponentModel;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	public class DataMemberPropertyConverter : TypeConverter, IXRPropertyConverter {
		public Type PropertyType {
			get { return typeof(string); }
		}
		public Type VirtualPropertyType {
			get { return typeof(BindingData); }
		}
		public object Convert(object value, object owner) {
			string dataMember = value as string;
			// A null or empty member yields null rather than a binding with no member.
			if(string.IsNullOrEmpty(dataMember))
				return null;
			// When the owner is a diagram item, the data container is the report object it wraps;
			// otherwise the owner itself is tried.
			IDataContainerBase data = (owner is Diagram.DiagramItem ? ((IXRDiagramItem)owner).XRObject : owner) as IDataContainerBase;
			// Containers that are not IDataContainer use their own DataSource, and a null
			// container gives null through With; full containers take the effective data source
			// through the IDataContainerBase2 cast.
			if(!(data is IDataContainer))
				return data.With(x => new BindingData(x.DataSource, dataMember));
			return new BindingData(((IDataContainerBase2)data).GetEffectiveDataSource(), dataMember);
		}
		/// <summary>
		/// ConvertBack never returns null: a BindingData yields its Member, a string passes
		/// through, and anything else, null included, becomes an empty string.
		/// </summary>
		public object ConvertBack(object value, object owner) {
			var binding = value as BindingData;
			if(binding != null)
				return binding.Member;
			else
				return (value as string) ?? "";
		}
	}
}
