/*
 * Property descriptors that show a control's expressions as one expandable group in the property
 * grid. RootExpressionPropertyDescriptor returns a RootExpressionObject for the diagram item, and
 * its nested TypeConverter asks ExpressionPropertiesHelper for the child expression descriptors of
 * that control under the descriptor's name. The shared base class makes the group row itself
 * inert: writes are ignored, it cannot be reset and it is never serialized.
 * ExpressionPropertyAttribute carries flags describing each expression property.
 */
using System;
using System.ComponentModel;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;
using System.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	/// <summary>
	/// Base for group rows; the value is only a container for child rows, so SetValue and
	/// ResetValue do nothing.
	/// </summary>
	public abstract class ExpressionGroupPropertyDescriptorBase : PropertyDescriptor {
		protected ExpressionGroupPropertyDescriptorBase(string name, Attribute[] attributes)
			: base(name, attributes) {
		}
		public override System.Type ComponentType {
			get { return typeof(XRControl); }
		}
		public override bool IsReadOnly {
			get { return false; }
		}
		public override bool CanResetValue(object component) {
			return false;
		}
		public override void ResetValue(object component) {
		}
		public override void SetValue(object component, object value) {
		}
		public override bool ShouldSerializeValue(object component) {
			return false;
		}
	}
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class ExpressionPropertyAttribute : Attribute {
		public bool IsRootProperty { get; private set; }
		public Type ResultType { get; private set; }
		public bool HasChildren { get; private set; }
		public bool HasNoChidrenProperties { get; private set; }
		/// <summary>
		/// Every flag defaults to false and the result type defaults to null.
		/// </summary>
		public ExpressionPropertyAttribute(bool isRootProperty = false, bool hasChildren = false, Type resultType = null, bool hasNoChidrenProperties = false) {
			IsRootProperty = isRootProperty;
			HasNoChidrenProperties = hasNoChidrenProperties;
			HasChildren = hasChildren;
			ResultType = resultType;
		}
	}
	class ExpressionScopeObject {
		public IXRDiagramItem Item { get; private set; }
		public ExpressionScopeObject(IXRDiagramItem diagramItem) {
			Item = diagramItem;
		}
		/// <summary>
		/// An empty string keeps the group row from showing any value text.
		/// </summary>
		public override string ToString() {
			return "";
		}
	}
	class RootExpressionObject : ExpressionScopeObject {
		public RootExpressionObject(IXRDiagramItem diagramItem)
			: base(diagramItem) {
		}
	}
	public class RootExpressionPropertyDescriptor : ExpressionGroupPropertyDescriptorBase {
		public override System.Type PropertyType {
			get { return typeof(RootExpressionObject); }
		}
		public RootExpressionPropertyDescriptor(string name) : base(name, GetAttributes(name)) {
		}
		public override object GetValue(object component) {
			// The component must be an IXRDiagramItem; each read wraps it in a new root object.
			return new RootExpressionObject((IXRDiagramItem)component);
		}
		static Attribute[] GetAttributes(string propertyName) {
			// Marks the descriptor as a root expression property with hasChildren left false.
			ExpressionPropertyAttribute expressionPropertyAttribute = new ExpressionPropertyAttribute(true, false);
			TypeConverterAttribute typeConverter = new TypeConverterAttribute(typeof(RootExpressionPropertyConverter));
			PropertyGridEditorAttribute gridWithButtonEditor = new PropertyGridEditorAttribute() { TemplateKey = new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_RootExpression_PropertyGridEditor") };
			return new Attribute[] { expressionPropertyAttribute, typeConverter, gridWithButtonEditor };
		}
		public class RootExpressionPropertyConverter : TypeConverter {
			public override bool GetPropertiesSupported(ITypeDescriptorContext context) {
				// Returning true lets the grid expand the root row into child rows supplied by
				// GetProperties.
				return true;
			}
			public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
				// The descriptor's own name selects which expressions to list, so one converter
				// serves root descriptors of any name.
				string propertyName = context.PropertyDescriptor.Name;
				// The diagram item's XRObject is taken as an XRControl; a different type yields
				// null.
				XRControl xrControl = ((IXRDiagramItem)context.Instance).XRObject as XRControl;
				return new PropertyDescriptorCollection(ExpressionPropertiesHelper.GetExpressions(xrControl, propertyName).ToArray());
			}
		}
	}
}
