/*
 * A series item for the chart designer. It notifies its chart item when its view changes. It also
 * adds an editable LabelsVisibility property that the designer's property grid key can hide.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Mvvm.Native;
	using DevExpress.Utils;
	using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.CustomXRControls;
	using DevExpress.XtraCharts;
	public class ChartDesignerSeriesBaseDiagramItem : ChartSeriesBaseDiagramItem {
		public DesignerXRChartDiagramItem Chart {
			// Cast is valid only while series items sit under a DesignerXRChartDiagramItem.
			get { return (DesignerXRChartDiagramItem)base.Chart; }
		}
		/// <summary>
		/// Runs after the base update, so the chart's callback sees the new view.
		/// </summary>
		internal override void OnViewChanged(){
			base.OnViewChanged();
			Chart.UpdateLogicItems(this);
		}
		/// <summary>
		/// Wraps SeriesBase.LabelsVisibility in a label visibility descriptor. The proxy reads and
		/// writes it on this item's XRObject.
		/// </summary>
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			PropertyDescriptor labelsVisibility = XRProxyPropertyDescriptor.Create<ChartDesignerSeriesBaseDiagramItem>(null,
				new LabelVisibilityPropertyDescriptor(PropertyDescriptorHelper.GetProperty<SeriesBase, DefaultBoolean>(x => x.LabelsVisibility)),
				x => x.XRObject);
			// All bits of the hide flag must be present in the diagram's key before the property
			// is hidden.
			if((this.GetDiagram().PropertyGridKey & PropertyGridKey.HideInChartDesignerPropertiesTab) == PropertyGridKey.HideInChartDesignerPropertiesTab)
				labelsVisibility = ReportDesignerPropertyDescriptorHelper.HideInPropertyGrid(labelsVisibility);
			return base.GetEditableProperties().Concat(labelsVisibility.Yield());
		}
	}
}
