/*
 * Builds altered property descriptors for the designer's property grid: hiding a property, marking
 * it as favorite, putting some chart series properties in a General category and fixing read-only
 * state. Each helper returns a descriptor that callers must use in place of the one they passed
 * in.
 */
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.PropertyGrid;
using DevExpress.XtraCharts;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	static class ReportDesignerPropertyDescriptorHelper {
		/// <summary>
		/// Hides the property two ways at once, adding a DisplayAttribute with AutoGenerateField
		/// false and BrowsableAttribute.No after the existing attributes.
		/// </summary>
		public static PropertyDescriptor HideInPropertyGrid(PropertyDescriptor pd) {
			return AddAttributes(pd, new DisplayAttribute { AutoGenerateField = false }, BrowsableAttribute.No);
		}
		public static PropertyDescriptor MarkAsFavorite(PropertyDescriptor pd) {
			return AddAttributes(pd, new FavoriteAttribute());
		}
		/// <summary>
		/// Matches by name only, against Visible, ShowInLegend and View on SeriesBase and Name on
		/// Series. Any descriptor with one of those names gets the General category, whatever type
		/// it belongs to. All others come back unchanged.
		/// </summary>
		public static PropertyDescriptor AssignCategoryGroup(PropertyDescriptor propertyDescriptor) {
			if(propertyDescriptor.Name == ExpressionHelper.GetPropertyName((SeriesBase x) => x.Visible)) {
				return propertyDescriptor.ConcatAttributes(new CategoryAttribute("General"));
			}
			if(propertyDescriptor.Name == ExpressionHelper.GetPropertyName((SeriesBase x) => x.ShowInLegend)) {
				return propertyDescriptor.ConcatAttributes(new CategoryAttribute("General"));
			}
			if(propertyDescriptor.Name == ExpressionHelper.GetPropertyName((SeriesBase x) => x.View)) {
				return propertyDescriptor.ConcatAttributes(new CategoryAttribute("General"));
			}
			if(propertyDescriptor.Name == ExpressionHelper.GetPropertyName((Series x) => x.Name)) {
				return propertyDescriptor.ConcatAttributes(new CategoryAttribute("General"));
			}
			return propertyDescriptor;
		}
		public static PropertyDescriptor IsReadOnly(this PropertyDescriptor propertyDescriptor, bool isReadOnly) {
			return new IsReadOnlyPropertyDescriptor(propertyDescriptor, isReadOnly);
		}
		/// <summary>
		/// Copies the existing attributes and appends the new ones. An added attribute whose type
		/// is already present ends up after the original in the array.
		/// </summary>
		static PropertyDescriptor AddAttributes(this PropertyDescriptor propertyDescriptor, params Attribute[] attributes) {
			Attribute[] allAttributes = propertyDescriptor.Attributes
					.Cast<Attribute>()
					.Concat(attributes)
					.ToArray();
			return new PropertyDescriptorWrapper(propertyDescriptor, allAttributes);
		}
		/// <summary>
		/// Wrapper whose IsReadOnly always returns the flag fixed at construction, not the base
		/// descriptor's value.
		/// </summary>
		class IsReadOnlyPropertyDescriptor : PropertyDescriptorWrapper {
			readonly bool isReadOnly;
			public IsReadOnlyPropertyDescriptor(PropertyDescriptor baseDescriptor, bool isReadOnly)
				: base(baseDescriptor, false) {
				this.isReadOnly = isReadOnly;
			}
			public override bool IsReadOnly {
				get { return isReadOnly; }
			}
		}
	}
}
