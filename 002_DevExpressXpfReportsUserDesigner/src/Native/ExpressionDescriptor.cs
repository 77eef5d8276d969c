/*
 * Builds the property-grid descriptors that let the report designer edit a control's expression
 * bindings as if they were string properties. ExpressionDescriptor reads and writes one binding,
 * keyed by event name and property path, in the control's ExpressionBindings, and converts field
 * names between their display and real forms. ExpressionEditDescriptorBase adds scope nodes, which
 * return an ExpressionScopeObject wrapping the diagram item, and a type converter that exposes
 * dotted sub-paths as nested child descriptors. ExpressionPropertiesHelper picks what to produce
 * from the report's binding mode. Bindings mode gives nothing, Expressions mode gives BeforePrint
 * editors grouped by ScopeName, and any other mode gives one root entry per event name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using DevExpress.Data.Extensions;
using DevExpress.Data.Filtering;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Expressions.Native;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	/// <summary>
	/// Presents one expression binding of an XRControl as a string property. The component passed
	/// in may be a diagram item or a scope wrapper, and GetControl resolves both to the same
	/// control.
	/// </summary>
	abstract class ExpressionDescriptor : PropertyDescriptor {
		public string EventName { get; private set; }
		public string PropertyPath { get; private set; }
		public override Type ComponentType { get { return typeof(XRControl); } }
		public override Type PropertyType { get { return typeof(string); } }
		public override bool IsReadOnly { get { return false; } }
		public ExpressionDescriptor(string eventName, string propertyPath, Attribute[] attrs)
			: this(eventName, propertyPath, GetName(propertyPath), attrs) { }
		public ExpressionDescriptor(string eventName, string propertyPath, string name, Attribute[] attrs)
			: base(name, attrs) {
			this.EventName = eventName;
			PropertyPath = propertyPath;
		}
		/// <summary>
		/// Takes the segment after the last dot, so "Font.Bold" gives "Bold". A path with no dot is
		/// returned as is, so the empty path of a scope gives an empty string.
		/// </summary>
		protected static string GetName(string propertyPath) {
			string[] path = propertyPath.Split('.');
			return path[path.Length - 1];
		}
		/// <summary>
		/// The value lives in the control's ExpressionBindings collection, so the descriptor never
		/// reports a value of its own to persist.
		/// </summary>
		public override bool ShouldSerializeValue(object component) {
			return false;
		}
		/// <summary>
		/// Reset is offered only when a binding for this event and path already exists.
		/// </summary>
		public override bool CanResetValue(object component) {
			XRControl control = GetControl(component);
			ExpressionBindingCollection bindings = control.ExpressionBindings;
			int index = GetExpressionIndex(bindings, EventName, PropertyPath);
			return index >= 0;
		}
		public override void ResetValue(object component) {
			XRControl control = GetControl(component);
			ExpressionBindingCollection bindings = control.ExpressionBindings;
			bindings.RemoveExpression(EventName, PropertyPath);
		}
		/// <summary>
		/// When no binding exists the empty string is used, and it still goes through the
		/// display-name conversion so the grid shows a consistent value.
		/// </summary>
		public override object GetValue(object component) {
			XRControl control = GetControl(component);
			ExpressionBindingCollection bindings = control.ExpressionBindings;
			int index = GetExpressionIndex(bindings, EventName, PropertyPath);
			string value = index >= 0 ? bindings[index].Expression : string.Empty;
			return CriteriaFieldNameConverter.ToDisplayNames(control.RootReport, value, true);
		}
		/// <summary>
		/// Removing first keeps at most one binding per event and path. A null or empty string
		/// after conversion to real names simply leaves the binding removed, which is how the user
		/// clears an expression.
		/// </summary>
		public override void SetValue(object component, object value) {
			XRControl control = GetControl(component);
			ExpressionBindingCollection bindings = control.ExpressionBindings;
			bindings.RemoveExpression(EventName, PropertyPath);
			string s = value as string;
			s = CriteriaFieldNameConverter.ToRealNames(control.RootReport, s, true);
			if(!string.IsNullOrEmpty(s)) {
				bindings.AddExpression(EventName, PropertyPath, s);
			}
			// Do runs DoInvalidate on the control so the design surface redraws with the new
			// expression.
			control.Do(x => x.DoInvalidate());
		}
		/// <summary>
		/// FindIndex gives -1 when no item matches, and callers test for an index of 0 or more.
		/// </summary>
		protected static int GetExpressionIndex(ExpressionBindingCollection exprexxBindings, string eventName, string propertyPath) {
			return exprexxBindings.FindIndex(item => item.CorrespondsTo(eventName, propertyPath));
		}
		/// <summary>
		/// Accepts either a diagram item or an ExpressionScopeObject wrapping one. Scope children
		/// can therefore read and write bindings on the same underlying control as top-level rows.
		/// </summary>
		protected static XRControl GetControl(object component) {
			IXRDiagramItem item = component as IXRDiagramItem ??
				((component as ExpressionScopeObject).With(x => x.Item));
			var control = item.With(x => x.XRObject as XRControl);
			return control;
		}
	}
	/// <summary>
	/// Leaf editor for one bindable path. Its name is the event name plus the last path segment, so
	/// "BeforePrint" with "Text" yields "BeforePrintText", matching the constant below.
	/// </summary>
	class ExpressionEditPropertyDescriptor : ExpressionEditDescriptorBase {
		public const string BeforePrintText = "BeforePrintText";
		readonly TypeConverter converter;
		public override TypeConverter Converter { get { return converter; } }
		public ExpressionEditPropertyDescriptor(Type realComponentType, Type resultType, string eventName, string propertyPath, string displayName, IEnumerable<string> browsableProperties = null)
			: base(realComponentType, eventName, propertyPath, eventName + GetName(propertyPath), GetAttributes(eventName, displayName, browsableProperties, resultType)) {
			// The converter lists child rows only when browsableProperties is non-empty.
			converter = new ExpressionEditPropertyConverter(this, browsableProperties);
		}
		/// <summary>
		/// hasNoChidrenProperties is true exactly when the property has browsable sub-paths, which
		/// marks it as a group in the grid.
		/// </summary>
		static Attribute[] GetAttributes(string eventName, string displayName, IEnumerable<string> browsableProperties, Type resultType = null) {
			var attributes = new List<Attribute> {
				new ExpressionPropertyAttribute(hasChildren: false, hasNoChidrenProperties: browsableProperties != null && browsableProperties.Any(), resultType: resultType),
				new CategoryAttribute(eventName),
				new DisplayNameAttribute(displayName),
				new DefaultValueAttribute(string.Empty)
			};
			// Return yields true for a null list as well as an empty one. Only properties that
			// have sub-paths go without the validation attribute and the expression editor
			// template.
			if(browsableProperties.Return(x => !x.Any(), () => true)) {
				CreateValidationAttribute().Do(attributes.Add);
				attributes.Add(new DevExpress.Mvvm.DataAnnotations.PropertyGridEditorAttribute() {
					TemplateKey = new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ExpressionBinding_PropertyGridEditor")
				});
			}
			return attributes.ToArray();
		}
		/// <summary>
		/// The validator accepts null or empty text and otherwise requires
		/// CriteriaOperator.TryParse to return a non-null operator. The attribute type is looked up
		/// by name in the MVVM assembly; if it is not found, null is returned and Do adds nothing.
		/// </summary>
		static Attribute CreateValidationAttribute() {
			Func<object, bool> expressionValidation = val => {
				var s = val as string;
				if(string.IsNullOrEmpty(s))
					return true;
				return CriteriaOperator.TryParse(s).Return(x => !x.Equals(null), () => false);
			};
			var issue = typeof(DevExpress.Mvvm.POCO.ViewModelSource).Assembly;
			var type = issue.GetType("DevExpress.Mvvm.Native.CustomValidationAttribute");
			return type.Return(x => (Attribute)Activator.CreateInstance(x, typeof(string), expressionValidation, null), () => null);
		}
	}
	/// <summary>
	/// Grid node for a whole binding scope. It has an empty property path, takes the scope name as
	/// its name, and hasChildren makes the base class treat it as a scope.
	/// </summary>
	class ExpressionScopePropertyDescriptor : ExpressionEditDescriptorBase {
		readonly TypeConverter converter;
		public override TypeConverter Converter { get { return converter; } }
		public ExpressionScopePropertyDescriptor(Type realComponentType, string eventName, string scopeName, IEnumerable<string> browsableProperties)
			: base(realComponentType, eventName, "", scopeName, GetAttributes(eventName)) {
			converter = new ExpressionEditPropertyConverter(this, browsableProperties);
		}
		static Attribute[] GetAttributes(string eventName) {
			var attributes = new List<Attribute> {
				new ExpressionPropertyAttribute(hasChildren: true, hasNoChidrenProperties: true),
				new CategoryAttribute(eventName),
				new DefaultValueAttribute(string.Empty)
			};
			return attributes.ToArray();
		}
	}
	/// <summary>
	/// IsScope is derived from the single ExpressionPropertyAttribute in the attributes. It
	/// switches PropertyType and GetValue to the scope-object behaviour.
	/// </summary>
	class ExpressionEditDescriptorBase : ExpressionDescriptor {
		bool IsScope { get; set; }
		public Type RealComponentType { get; private set; }
		public override Type PropertyType {
			get {
				return IsScope ? typeof(ExpressionScopeObject) : base.PropertyType;
			}
		}
		public ExpressionEditDescriptorBase(Type realComponentType, string eventName, string propertyPath, string name, Attribute[] attributes)
			: base(eventName, propertyPath, name, attributes) {
			RealComponentType = realComponentType;
			var exprAttr = attributes.OfType<ExpressionPropertyAttribute>().SingleOrDefault();
			IsScope = exprAttr != null && exprAttr.HasChildren;
		}
		/// <summary>
		/// A scope returns a new wrapper around the diagram item instead of a string. The grid then
		/// expands it, and its children unwrap it again in GetControl.
		/// </summary>
		public override object GetValue(object component) {
			if(IsScope) {
				var item = component as IXRDiagramItem ??
				((component as ExpressionScopeObject).With(x => x.Item));
				return new ExpressionScopeObject(item);
			}
			return base.GetValue(component);
		}
		/// <summary>
		/// Turns the stored dotted names into child descriptors on demand, letting each level of
		/// the path expand.
		/// </summary>
		protected class ExpressionEditPropertyConverter : TypeConverter {
			readonly IEnumerable<string> propertyNames;
			readonly ExpressionEditDescriptorBase property;
			public ExpressionEditPropertyConverter(ExpressionEditDescriptorBase property, IEnumerable<string> propertyNames) {
				this.property = property;
				this.propertyNames = propertyNames;
			}
			/// <summary>
			/// Reporting no support for an empty or null list keeps leaf rows from showing an
			/// expander.
			/// </summary>
			public override bool GetPropertiesSupported(ITypeDescriptorContext context) { return propertyNames != null && propertyNames.Any(); }
			public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
				var props = ExpressionPropertiesHelper.EnumChildProperties(property, propertyNames);
				return new PropertyDescriptorCollection(props.ToArray());
			}
		}
	}
	static class ExpressionPropertiesHelper {
		/// <summary>
		/// Each source property without a binding description is skipped. Properties that have a
		/// ScopeName are collected per scope, and the rest become leaf editors. Scope nodes are
		/// appended after all leaves, in dictionary order.
		/// </summary>
		public static ExpressionEditDescriptorBase[] GetExpressionProperties(XRControl component, PropertyDescriptor[] sourceProps, string eventName) {
			List<ExpressionEditDescriptorBase> list = new List<ExpressionEditDescriptorBase>(sourceProps.Length);
			Dictionary<string, IList<PropertyDescriptor>> nodes = new Dictionary<string, IList<PropertyDescriptor>>();
			foreach(var property in sourceProps) {
				DevExpress.XtraReports.Expressions.ExpressionBindingDescription descr;
				if(!TryGetDescription(component.GetType(), property.Name, out descr)) {
					continue;
				}
				if(!string.IsNullOrEmpty(descr.ScopeName)) {
					IList<PropertyDescriptor> prop;
					if(!nodes.TryGetValue(descr.ScopeName, out prop)) {
						prop = new List<PropertyDescriptor>();
						nodes[descr.ScopeName] = prop;
					}
					prop.Add(property);
					continue;
				}
				var attrs = new List<Attribute>(new Attribute[] { BrowsableAttribute.Yes, new DefaultValueAttribute(string.Empty), new DisplayNameAttribute(property.DisplayName) });
				// The returned sub-paths become the child rows of this leaf editor.
				var props = GetBrowsableProperties(descr, property.Name);
				ExpressionEditPropertyDescriptor expr = new ExpressionEditPropertyDescriptor(component.GetType(), property.PropertyType, eventName, property.Name, property.DisplayName, props);
				list.Add(expr);
			}
			var nodeExpressions = GetExpressionProperties(component, nodes, eventName);
			foreach(var expression in nodeExpressions) {
				list.Add(expression);
			}
			return list.ToArray();
		}
		/// <summary>
		/// Keeps only properties whose description is bindable and lists the requested event among
		/// its event names.
		/// </summary>
		static PropertyDescriptor[] GetBindableProperties(object component, string eventName) {
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(component.GetType());
			List<PropertyDescriptor> list = new List<PropertyDescriptor>(properties.Count);
			foreach(PropertyDescriptor property in properties) {
				DevExpress.XtraReports.Expressions.ExpressionBindingDescription descr;
				if(TryGetDescription(component.GetType(), property.Name, out descr) && descr.Bindable && descr.EventNames.Contains(eventName)) {
					list.Add(property);
				}
			}
			return list.ToArray();
		}
		static bool TryGetDescription(Type componentType, string propertyName, out DevExpress.XtraReports.Expressions.ExpressionBindingDescription descr) {
			return DevExpress.XtraReports.Expressions.ExpressionBindingDescriptor.TryGetPropertyDescription(componentType, propertyName, out descr);
		}
		/// <summary>
		/// Prefixes each bindable sub-property with the property name, so "Font" with "Bold" gives
		/// "Font.Bold".
		/// </summary>
		static string[] GetBrowsableProperties(DevExpress.XtraReports.Expressions.ExpressionBindingDescription descr, string propName) {
			return descr.BindableProperties.Select(item => string.Join(".", propName, item)).Where(item => item.StartsWith(propName + ".")).ToArray();
		}
		/// <summary>
		/// For each scope, gathers the member names plus their dotted sub-paths. A scope holding
		/// "Font" with bindable "Bold" gets ["Font", "Font.Bold"], and at the scope root
		/// GetChildPropertyNames picks only the dotless "Font".
		/// </summary>
		static ExpressionEditDescriptorBase[] GetExpressionProperties(XRControl component, IDictionary<string, IList<PropertyDescriptor>> nodes, string eventName) {
			var list = new List<ExpressionEditDescriptorBase>(nodes.Count());
			foreach(var nodePair in nodes) {
				var properties = new List<string>();
				foreach(var prop in nodePair.Value) {
					DevExpress.XtraReports.Expressions.ExpressionBindingDescription descr;
					if(!TryGetDescription(component.GetType(), prop.Name, out descr)) {
						continue;
					}
					var filteredProps = descr.BindableProperties.Select(item => string.Join(".", prop.Name, item));
					properties.Add(prop.Name);
					properties.AddRange(filteredProps);
				}
				var expression = new ExpressionScopePropertyDescriptor(component.GetType(), eventName, nodePair.Key, properties);
				list.Add(expression);
			}
			return list.ToArray();
		}
		/// <summary>
		/// Bindings mode hides expression rows entirely. Expressions mode shows BeforePrint editors
		/// directly, and any other mode shows event-level root rows.
		/// </summary>
		public static IEnumerable<PropertyDescriptor> GetProperties(XRControl component) {
			var mode = GetBindingMode(component);
			if(mode == DataBindingMode.Bindings) {
				return Enumerable.Empty<PropertyDescriptor>();
			}
			if(mode == DataBindingMode.Expressions) {
				return GetExpressions(component, "BeforePrint");
			}
			return GetExpressionsAdvanced(component);
		}
		/// <summary>
		/// Yields one RootExpressionPropertyDescriptor per distinct event name found on browsable,
		/// bindable properties. A repeated name is skipped by comparing it with the names already
		/// added, so the order follows first appearance.
		/// </summary>
		static IEnumerable<PropertyDescriptor> GetExpressionsAdvanced(XRControl component) {
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(component.GetType(), new Attribute[] { BrowsableAttribute.Yes });
			List<RootExpressionPropertyDescriptor> props = new List<RootExpressionPropertyDescriptor>(properties.Count);
			foreach(PropertyDescriptor prop in properties) {
				DevExpress.XtraReports.Expressions.ExpressionBindingDescription descr;
				if(!prop.IsBrowsable || !TryGetDescription(component.GetType(), prop.Name, out descr) || !descr.Bindable) {
					continue;
				}
				foreach(var name in descr.EventNames) {
					if(props.Any(prop2 => string.Equals(prop2.Name, name))) {
						continue;
					}
					RootExpressionPropertyDescriptor item = new RootExpressionPropertyDescriptor(name);
					props.Add(item);
				}
			}
			return props.ToArray();
		}
		public static IEnumerable<PropertyDescriptor> GetExpressions(XRControl component, string eventName) {
			var control = component;
			var bindableProperties = GetBindableProperties(control, eventName);
			var bindableNames = bindableProperties.Select(x => x.Name).ToArray();
			var resultProperties = GetExpressionProperties(control, bindableProperties, eventName);
			var props = resultProperties.Select(x => x.Name).ToArray();
			return resultProperties;
		}
		/// <summary>
		/// The report is the control itself if it is a report. Otherwise it is the designer host's
		/// root component reached through the site, falling back to RootReport when no host is
		/// found. The report's mode is then resolved against the user-designer default.
		/// </summary>
		public static DataBindingMode GetBindingMode(XRControl control) {
			Guard.ArgumentNotNull(control, "control");
			XtraReport report = null;
			if(control is XtraReport)
				report = (XtraReport)control;
			else {
				var designer = DevExpress.XtraPrinting.Native.ServiceProviderExtensions.GetService<IDesignerHost>(((Component)control).Site);
				report = designer.Return(x => (XtraReport)x.RootComponent, () => control.RootReport);
			}
			if(report == null)
				throw new InvalidOperationException("rootReport should not be null");
			return report.GetBindingMode(DevExpress.XtraReports.Configuration.Settings.Default.UserDesignerOptions.DataBindingMode);
		}
		/// <summary>
		/// Returns only direct children of propertyPath. With "Font" and ["Font.Bold",
		/// "Font.Name.X"], the search for a dot from index 5 finds none in "Font.Bold" but index 9
		/// in "Font.Name.X", so only "Font.Bold" is kept. With an empty path, only dotless names
		/// are kept.
		/// </summary>
		public static string[] GetChildPropertyNames(string propertyPath, IEnumerable<string> browsableProperties) {
			if(!string.IsNullOrEmpty(propertyPath))
				return browsableProperties.Where(item => item.StartsWith(propertyPath + ".") && item.IndexOf('.', propertyPath.Length + 1) < 0).ToArray();
			return browsableProperties.Where(item => item.IndexOf('.') < 0).ToArray();
		}
		/// <summary>
		/// Lazily yields a leaf descriptor for each direct child. The display name and result type
		/// come from the resolved property and stay empty or null when it cannot be found. Each
		/// child keeps all of its deeper descendants, so its own converter repeats this step one
		/// level down.
		/// </summary>
		public static IEnumerable<ExpressionEditPropertyDescriptor> EnumChildProperties(ExpressionEditDescriptorBase source, IEnumerable<string> browsableProperties) {
			int position = 0;
			foreach(var propertyPath in GetChildPropertyNames(source.PropertyPath, browsableProperties)) {
				string name = string.Empty;
				int defaultPosition = -1;
				PropertyDescriptor prop;
				if(TryGetProperty(TypeDescriptor.GetProperties(source.RealComponentType), source.PropertyPath, propertyPath, out prop)) {
					name = prop.DisplayName;
					DevExpress.XtraReports.Expressions.ExpressionBindingDescription distBindingDescr;
					if(TryGetDescription(source.RealComponentType, prop.Name, out distBindingDescr)) {
						defaultPosition = distBindingDescr.Position;
					}
				}
				// Every descendant of this child, at any depth, is passed on for the next level to
				// filter.
				var filteredProps = browsableProperties.Where(item => item.StartsWith(propertyPath + ".")).ToArray();
				var item1 = new ExpressionEditPropertyDescriptor(source.RealComponentType, prop.With(x => x.PropertyType), source.EventName, propertyPath, name, filteredProps);
				position++;
				yield return item1;
			}
		}
		/// <summary>
		/// With an empty parent path the name is looked up directly. Otherwise each leading segment
		/// is walked through its property type, so "Font.Bold" reads the properties of Font's type
		/// and then finds "Bold" there.
		/// </summary>
		static bool TryGetProperty(PropertyDescriptorCollection properties, string propertyPath, string name, out PropertyDescriptor prop) {
			if(string.IsNullOrEmpty(propertyPath)) {
				prop = properties[name];
				return prop != null;
			}
			var names = name.Split('.');
			foreach(var pathName in names.Reverse().Skip(1).Reverse()) {
				properties = TypeDescriptor.GetProperties(properties[pathName].PropertyType);
			}
			prop = properties[names.Last()];
			return prop != null;
		}
	}
}
