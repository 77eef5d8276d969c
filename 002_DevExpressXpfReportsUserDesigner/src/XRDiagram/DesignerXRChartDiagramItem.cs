/*
 * The chart item used at the root of the chart designer. It removes the Name property from editing
 * and adds the underlying chart's OptionsPrint, which the designer's property grid key can hide.
 * It also disables the smart tag. Series items call UpdateLogicItems on view changes, and the call
 * is forwarded to an optional callback.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Linq.Expressions;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Mvvm.Native;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.XtraCharts.Native;
	public class DesignerXRChartDiagramItem : XRChartDiagramItem {
		#region Fields
		/// <summary>
		/// Optional; when null, UpdateLogicItems does nothing.
		/// </summary>
		internal Action<XRObjectDiagramItem> UpdateLogicItemsCallback;
		#endregion
		/// <summary>
		/// Drops every NamePropertyDescriptor and appends OptionsPrint from the inner Chart, which
		/// is hidden when the key contains HideInChartDesignerOptionsTab.
		/// </summary>
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			return base.GetEditableProperties().Where(x => !(x is NamePropertyDescriptor)).Concat(GetChartProperty(x => x.OptionsPrint,
				PropertyGridKey.HideInChartDesignerOptionsTab).Yield());
		}
		/// <summary>
		/// Sets the default of the dialog service template property to null for this item type.
		/// </summary>
		static DesignerXRChartDiagramItem() {
			DependencyPropertyRegistrator<DesignerXRChartDiagramItem>.New()
			.OverrideMetadata(ChartDesignerDialogServiceTemplateProperty, (Action<DesignerXRChartDiagramItem>)null);
		}
		internal void UpdateLogicItems(XRObjectDiagramItem item) {
			UpdateLogicItemsCallback.Do(x => x(item));
		}
		#region Hiding
		protected internal override bool ShouldCreateSmartTag {
			get { return false; }
		}
		/// <summary>
		/// Resolves the property against XRObject.Chart rather than the XRChart itself.
		/// </summary>
		private PropertyDescriptor GetChartProperty(Expression<Func<DevExpress.XtraCharts.Native.Chart, object>> property, PropertyGridKey key, CategoryAttribute categoryAttribute = null) {
			return GetChartElementProperty<DevExpress.XtraCharts.Native.Chart>(property, x => x.XRObject.Chart, key, categoryAttribute);
		}
		/// <summary>
		/// Builds a proxy descriptor that forwards to the object returned by getRealComponent. It
		/// is hidden when all bits of key are present in the diagram's key, and a category
		/// attribute is added only when one is supplied.
		/// </summary>
		private PropertyDescriptor GetChartElementProperty<TOwner>(Expression<Func<TOwner, object>> property, Func<DesignerXRChartDiagramItem, object> getRealComponent, PropertyGridKey key, CategoryAttribute categoryAttribute = null) {
			PropertyGridKey designerKey = this.GetDiagram().PropertyGridKey;
			PropertyDescriptor chartProperty = XRProxyPropertyDescriptor.Create<DesignerXRChartDiagramItem>(null, ExpressionHelper.GetProperty(property), getRealComponent);
			if((designerKey & key) == key)
				chartProperty = ReportDesignerPropertyDescriptorHelper.HideInPropertyGrid(chartProperty);
			if(categoryAttribute != null)
				chartProperty = chartProperty.ConcatAttributes(categoryAttribute);
			return chartProperty;
		}
		protected override object EditablePropertiesCacheKey {
			get { return null; }
		}
		#endregion
	}
}
