/*
 * Shows a series item's View dependency property under the name "EditableView", typed as ViewType.
 * Reading maps the stored SeriesViewBase to its ViewType through SeriesViewFactory. Writing stores
 * the series object's current view, and the attributes hide the property from automatic field
 * generation.
 */
using DevExpress.Xpf.Core.Native;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DevExpress.Diagram.Core.Native.ProxyPropertyDescriptor;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using System.Windows;
using System.ComponentModel.Design;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SeriesViewPropertyDescriptor : ProxyPropertyDescriptorCore<ChartSeriesBaseDiagramItem> {
		public const string EditableViewPropertyName = "EditableView";
		public SeriesViewPropertyDescriptor()
			: base(DependencyPropertyDescriptor.FromProperty(ChartSeriesBaseDiagramItem.ViewProperty, typeof(ChartSeriesBaseDiagramItem)), x => x) {
		}
		public override string Name {
			get { return EditableViewPropertyName; }
		}
		public override Type PropertyType {
			get { return typeof(ViewType); }
		}
		public override void SetValue(object component, object value) {
			// The incoming value is not used. What gets written is the XRObject's current View, so
			// a set only brings the item's View in line with the series object.
			ChartSeriesBaseDiagramItem item = (ChartSeriesBaseDiagramItem)component;
			base.SetValue(component, item.XRObject.View);
		}
		public override object GetValue(object component) {
			// Reads through baseDescriptor, which returns a view object, and then turns it into a
			// ViewType enum value.
			var view = (SeriesViewBase)baseDescriptor.GetValue(component);
			return SeriesViewFactory.GetViewType(view);
		}
		public override AttributeCollection Attributes {
			get { return GetAttributes(); }
		}
		protected AttributeCollection GetAttributes() {
			// FromExisting keeps the base attributes and adds AutoGenerateField = false.
			AttributeCollection attributes = AttributeCollection.FromExisting(base.Attributes, new DisplayAttribute() { AutoGenerateField = false });
			return attributes;
		}
	}
}
