/*
 * Base diagram item for report objects that raises PropertyChanged itself and offers two ways to
 * store values: a backing field passed by ref, or a name-keyed bag created on first use. Each
 * setter compares the old and new values with object.Equals, stores the value, runs an optional
 * callback and then raises the notification. The item also builds the property-grid descriptors of
 * its XRObject, filtered by the diagram's PropertyGridKey and cached per object type and key. It
 * adds helpers that bind its dependency properties to model properties or keep a diagram item
 * collection in sync with a list, and it registers the attach and detach hooks when it
 * initializes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Data;
using DevExpress.Mvvm;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class XRObjectDiagramItem : XRDiagramItem, INotifyPropertyChanged {
		/// <summary>
		/// Overwritten on every filtering pass; it holds the lazy sequence built by the last call.
		/// </summary>
		IEnumerable<PropertyDescriptor> baseProperties;
		protected static string GetPropertyName<T>(Expression<Func<T>> expr) {
			return BindableBase.GetPropertyName(expr);
		}

		/// <summary>
		/// Uses object.Equals, so two nulls count as equal and reference types compare through
		/// their Equals override.
		/// </summary>
		static bool CompareValues<T>(T storage, T value) {
			return object.Equals(storage, value);
		}
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Returns false and skips both the callback and the notification when the value is
		/// unchanged. The callback runs before PropertyChanged, so listeners see any side effects
		/// the callback made.
		/// </summary>
		protected bool SetProperty<T>(ref T storage, T value, string propertyName, Action changedCallback) {
			if(CompareValues(storage, value)) {
				return false;
			}
			storage = value;
			CallChangedCallBackAndRaisePropertyChanged(propertyName, changedCallback);
			return true;
		}

		void CallChangedCallBackAndRaisePropertyChanged(string propertyName, Action changedCallback) {
			if(changedCallback != null)
				changedCallback.Invoke();
			RaisePropertyChanged(propertyName);
		}
		protected bool SetProperty<T>(ref T storage, T value, string propertyName) {
			return SetProperty(ref storage, value, propertyName, null);
		}
		protected void RaisePropertyChanged(string propertyName) {
			if(PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		/// <summary>
		/// Passes a null array, which RaisePropertiesChanged turns into a single notification with
		/// an empty name; by the INotifyPropertyChanged convention this means all properties
		/// changed.
		/// </summary>
		protected void RaisePropertyChanged() {
			RaisePropertiesChanged(null);
		}
		protected void RaisePropertyChanged<T>(Expression<Func<T>> expression) {
			RaisePropertyChanged(BindableBase.GetPropertyName(expression));
		}
		/// <summary>
		/// A null array raises once with an empty name, while an empty array raises nothing.
		/// </summary>
		protected void RaisePropertiesChanged(params string[] propertyNames) {
			if(propertyNames == null) {
				RaisePropertyChanged(string.Empty);
				return;
			}
			foreach(var propertyName in propertyNames)
				RaisePropertyChanged(propertyName);
		}
		protected void RaisePropertiesChanged<T1, T2>(Expression<Func<T1>> expression1, Expression<Func<T2>> expression2) {
			RaisePropertyChanged(expression1);
			RaisePropertyChanged(expression2);
		}

		protected void RaisePropertiesChanged<T1, T2, T3>(Expression<Func<T1>> expression1, Expression<Func<T2>> expression2, Expression<Func<T3>> expression3) {
			RaisePropertyChanged(expression1);
			RaisePropertyChanged(expression2);
			RaisePropertyChanged(expression3);
		}

		protected void RaisePropertiesChanged<T1, T2, T3, T4>(Expression<Func<T1>> expression1, Expression<Func<T2>> expression2, Expression<Func<T3>> expression3, Expression<Func<T4>> expression4) {
			RaisePropertyChanged(expression1);
			RaisePropertyChanged(expression2);
			RaisePropertyChanged(expression3);
			RaisePropertyChanged(expression4);
		}

		protected void RaisePropertiesChanged<T1, T2, T3, T4, T5>(Expression<Func<T1>> expression1, Expression<Func<T2>> expression2, Expression<Func<T3>> expression3, Expression<Func<T4>> expression4, Expression<Func<T5>> expression5) {
			RaisePropertyChanged(expression1);
			RaisePropertyChanged(expression2);
			RaisePropertyChanged(expression3);
			RaisePropertyChanged(expression4);
			RaisePropertyChanged(expression5);
		}
		protected bool SetProperty<T>(ref T storage, T value, Expression<Func<T>> expression, Action changedCallback) {
			var propName = BindableBase.GetPropertyName<T>(expression);
			return SetProperty(ref storage, value, propName, changedCallback);
		}
		protected bool SetProperty<T>(ref T storage, T value, Expression<Func<T>> expression) {
			return SetProperty(ref storage, value, expression, null);
		}
		Dictionary<string, object> propertyBag;
		/// <summary>
		/// The dictionary is created on first access and holds boxed values keyed by the property
		/// name taken from the expression.
		/// </summary>
		internal Dictionary<string, object> PropertyBag {
			get { return propertyBag ?? (propertyBag = new Dictionary<string, object>()); }
		}
		protected bool SetProperty<T>(Expression<Func<T>> expression, T value) {
			return SetProperty(expression, value, null);
		}
		/// <summary>
		/// A missing entry counts as default(T). For example, if an int property has never been
		/// set, setting 0 returns false and stores nothing, while setting 5 stores 5 and raises the
		/// notification for that name. A stored value of another type under the same name makes the
		/// cast throw.
		/// </summary>
		protected bool SetProperty<T>(Expression<Func<T>> expression, T value, Action changedCallback) {
			var propertyName = BindableBase.GetPropertyName<T>(expression);
			var oldValue = default(T);
			object oldValueObject;
			if(PropertyBag.TryGetValue(propertyName, out oldValueObject))
				oldValue = (T)oldValueObject;
			if(CompareValues(oldValue, value)) 
				return false;
			PropertyBag[propertyName] = value;
			CallChangedCallBackAndRaisePropertyChanged(propertyName, changedCallback);
			return true;
		}
		/// <summary>
		/// Returns default(T) when the name has never been set.
		/// </summary>
		protected T GetProperty<T>(Expression<Func<T>> expression) {
			var propertyName = BindableBase.GetPropertyName<T>(expression);
			object valueObject;
			if(PropertyBag.TryGetValue(propertyName, out valueObject))
				return (T)valueObject;
			return default(T);
		}
		/// <summary>
		/// Passes the virtual hooks to XRDiagramItemBase as callbacks, so subclasses override
		/// OnAttachItem and OnDetachItem instead of registering callbacks themselves.
		/// </summary>
		protected override void InitializeCore() {
			base.InitializeCore();
			XRDiagramItemBase.SetOnAttachItemCallback(this, OnAttachItem);
			XRDiagramItemBase.SetOnDetachItemCallback(this, OnDetachItem);
		}
		protected virtual void OnAttachItem() { }
		protected virtual void OnDetachItem() { }
		/// <summary>
		/// Builds proxy descriptors over XRObject with the subclass's context and converter. A
		/// descriptor stays visible when it has no key attribute, when the requested key is None,
		/// or when its flags do not contain every bit of the requested key; in the options-tab mode
		/// visible descriptors are also given a category group. Otherwise the descriptor is hidden.
		/// For example, an attribute holding HideInChartDesignerPropertiesTab, requested with that
		/// same key, gives (flags &amp; key) == key, so the property is hidden. Properties of type
		/// XRControlStyle are then wrapped in EditableStylePropertyDescriptor. The Select is
		/// deferred, so the filter runs when the result is enumerated.
		/// </summary>
		IEnumerable<PropertyDescriptor> FilterPropertiesByPropertyGridKey(PropertyGridKey propertyGridKey) {
			baseProperties = XRProxyPropertyDescriptor.GetXRProxyDescriptors(null, this, this, x => x.XRObject,
				GetEditablePropertiesRealComponentContext(), GetTypeConverter()).Select(x => {
					var keyAttribute = (PropertyGridKeyAttribute)x.Attributes[typeof(PropertyGridKeyAttribute)];
					if(keyAttribute == null || propertyGridKey == PropertyGridKey.None || (keyAttribute.PropertyGridKey & propertyGridKey) != propertyGridKey)
						return propertyGridKey == PropertyGridKey.HideInChartDesignerOptionsTab ? ReportDesignerPropertyDescriptorHelper.AssignCategoryGroup(x) : x;
					return ReportDesignerPropertyDescriptorHelper.HideInPropertyGrid(x);
				});
			return baseProperties.WrapProperties(x => x.PropertyType == typeof(XtraReports.UI.XRControlStyle), 
				x => { return new EditableStylePropertyDescriptor(x);});
		}
		/// <summary>
		/// Pairs the runtime type of XRObject with the diagram's PropertyGridKey, so each key mode
		/// gets its own cached descriptor list.
		/// </summary>
		protected override object EditablePropertiesCacheKey {
			get { return Tuple.Create(XRObject.GetType(), ((XRDiagramControl)this.GetDiagram()).PropertyGridKey); }
		}
		/// <summary>
		/// With no diagram, or with any key other than the two chart-designer keys, the Common
		/// filter is used.
		/// </summary>
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			var diagram = XRDiagramItemBase.GetDiagram(this);
			if(diagram == null)
				return FilterPropertiesByPropertyGridKey(PropertyGridKey.Common);
			switch(diagram.PropertyGridKey) {
				case PropertyGridKey.HideInChartDesignerPropertiesTab:
					return FilterPropertiesByPropertyGridKey(PropertyGridKey.HideInChartDesignerPropertiesTab);
				case PropertyGridKey.HideInChartDesignerOptionsTab:
					return FilterPropertiesByPropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
				default:
					return FilterPropertiesByPropertyGridKey(PropertyGridKey.Common);
			}
		}
		/// <summary>
		/// Both defaults return null and are passed to GetXRProxyDescriptors; subclasses override
		/// them to supply a context or a converter.
		/// </summary>
		protected virtual ITypeDescriptorContext GetEditablePropertiesRealComponentContext() {
			return null;
		}
		protected virtual TypeConverter GetTypeConverter() {
			return null;
		}
		/// <summary>
		/// The binding is one-way when no convert-back function is given and two-way otherwise;
		/// both functions are wrapped in one GenericValueConverter.
		/// </summary>
		protected void BindDiagramItem<TProperty, TDiagramItemProperty>(DependencyProperty diagramItemProperty, Expression<Func<TProperty>> modelProperty, object source, Func<TProperty, TDiagramItemProperty> convertMethod, Func<TDiagramItemProperty, TProperty> convertBackMethod = null) {
			BindDiagramItem(diagramItemProperty, modelProperty, source, convertBackMethod == null ? BindingMode.OneWay : BindingMode.TwoWay, GenericValueConverter.Create(convertMethod, convertBackMethod));
		}
		/// <summary>
		/// Binds against this item itself as the source.
		/// </summary>
		protected void BindDiagramItem<TProperty>(DependencyProperty diagramItemProperty, Expression<Func<TProperty>> modelProperty, BindingMode mode = BindingMode.TwoWay, IValueConverter converter = null) {
			BindDiagramItem(diagramItemProperty, modelProperty, this, mode, converter);
		}
		protected void BindDiagramItem<TProperty>(DependencyProperty diagramItemProperty, Expression<Func<TProperty>> modelProperty, object source, BindingMode mode = BindingMode.TwoWay, IValueConverter converter = null) {
			// The binding path is the member name taken from the expression, resolved against the
			// given source.
			var binding = new Binding(GetPropertyName(modelProperty)) { Source = source, Mode = mode, Converter = converter };
			SetBinding(diagramItemProperty, binding);
		}
		/// <summary>
		/// Every child binding uses the same mode as the MultiBinding, and the converter receives
		/// their values in the order the sources are given.
		/// </summary>
		protected void BindDiagramItem(DependencyProperty diagramItemProperty, BindingMode mode, IMultiValueConverter converter, params DiagramItemBindingSource[] sources) {
			var multiBinding = new MultiBinding() { Mode = mode, Converter = converter };
			foreach(var source in sources)
				multiBinding.Bindings.Add(new Binding(source.Property) {Source = source.Source, Mode = mode});
			SetBinding(diagramItemProperty, multiBinding);
		}
		/// <summary>
		/// Delegates the syncing to CollectionBindingHelper. Items are cast back to TSource, and
		/// reverse and useStrongReferences are passed through unchanged.
		/// </summary>
		protected static void BindDiagramItems<TSource>(IList<TSource> source, DiagramItemCollection items, bool reverse = true, bool useStrongReferences = false) where TSource : DiagramItem {
			CollectionBindingHelper.Bind<DiagramItem, TSource>(items, x => x, source, x => (TSource)x, reverse, useStrongReferences);
		}
		/// <summary>
		/// Names one model property and its source object for a MultiBinding child. It can only be
		/// built through Create, so the name always comes from an expression.
		/// </summary>
		protected sealed class DiagramItemBindingSource {
			public static DiagramItemBindingSource Create<TProperty>(Expression<Func<TProperty>> modelProperty, object source) {
				return new DiagramItemBindingSource(BindableBase.GetPropertyName(modelProperty), source);
			}
			DiagramItemBindingSource(string property, object source) {
				Property = property;
				Source = source;
			}
			public string Property { get; private set; }
			public object Source { get; private set; }
		}
	}
}
