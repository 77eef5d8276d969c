/*
 * Keeps an editor in two-way sync with one property of a diagram selection model, named by a
 * dotted path. The editor is refreshed from the model when Parameters changes, when the behavior
 * attaches and when the model raises PropertyChanged. The editor's value is written back when its
 * edit value changes without a validation error. PropertyData resolves the path with property
 * descriptors, and an unresolved or hidden property leaves the editor empty and disabled.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Editors;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SyncPropertyBehavior : Behavior<BaseEdit> {
		public static readonly DependencyProperty ParametersProperty = DependencyProperty.Register("Parameters", typeof(BehaviorParameters), typeof(SyncPropertyBehavior), new PropertyMetadata(default(BehaviorParameters), ParametersChangedCallback));
		public BehaviorParameters Parameters {
			get { return (BehaviorParameters)GetValue(ParametersProperty); }
			set { SetValue(ParametersProperty, value); }
		}
		/// <summary>
		/// The old model is unhooked before the sync and the new one is hooked after it. Before
		/// attachment only the subscription moves, and OnAttached does the first sync.
		/// </summary>
		static void ParametersChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			var behavior = (SyncPropertyBehavior)d;
			var oldValue = e.OldValue as BehaviorParameters;
			if(oldValue != null && oldValue.SelectionModel != null) {
				oldValue.SelectionModel.PropertyChanged -= behavior.SelectionModel_PropertyChanged;
			}
			var newValue = e.NewValue as BehaviorParameters;
			if(behavior.AssociatedObject != null)
				behavior.SyncEditorWithModel(newValue);
			if(newValue != null && newValue.SelectionModel != null) {
				newValue.SelectionModel.PropertyChanged += behavior.SelectionModel_PropertyChanged;
			}
		}
		protected override void OnAttached() {
			base.OnAttached();
			SyncEditorWithModel(Parameters);
			AssociatedObject.EditValueChanged += AssociatedObject_EditValueChanged;
			if(Parameters != null && Parameters.SelectionModel != null) {
				// Removing the handler first keeps a single subscription when the Parameters
				// callback already hooked the model before attachment.
				Parameters.SelectionModel.PropertyChanged -= SelectionModel_PropertyChanged;
				Parameters.SelectionModel.PropertyChanged += SelectionModel_PropertyChanged;
			}
		}
		protected override void OnDetaching() {
			AssociatedObject.EditValueChanged -= AssociatedObject_EditValueChanged;
			if(Parameters != null && Parameters.SelectionModel != null)
				Parameters.SelectionModel.PropertyChanged -= SelectionModel_PropertyChanged;
			base.OnDetaching();
		}
		/// <summary>
		/// Missing parameters or a property without a descriptor give a null value and a disabled
		/// editor.
		/// </summary>
		internal void SyncEditorWithModel(BehaviorParameters parameters) {
			object value = null;
			var isEnabled = false;
			if(parameters != null) {
				var data = PropertyData.GetPropertyData(parameters.SelectionModel, parameters.PropertyPath);
				if(data.PropertyDescriptor != null) {
					value = data.PropertyValue;
					isEnabled = true;
				}
			}
			// Only a differing value is assigned. The assignment can raise EditValueChanged, which
			// writes the value back to the model through SyncModelWithEditor.
			if(!Equals(AssociatedObject.EditValue, value))
				AssociatedObject.EditValue = value;
			AssociatedObject.IsEnabled = isEnabled;
		}
		internal void SyncModelWithEditor(BehaviorParameters parameters) {
			if(parameters != null) {
				var data = PropertyData.GetPropertyData(parameters.SelectionModel, parameters.PropertyPath);
				// The path is resolved again on every write, so the value goes to the component
				// that owns the property at that moment. When the property is missing or hidden,
				// the setter does nothing.
				data.PropertyValue = AssociatedObject.EditValue;
			}
		}
		void SelectionModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			if(AssociatedObject != null)
				SyncEditorWithModel(Parameters);
		}
		void AssociatedObject_EditValueChanged(object sender, RoutedEventArgs e) {
			// A value that fails the editor's validation is never written to the model.
			if (AssociatedObject.ValidationError == null)
				SyncModelWithEditor(Parameters);
		}
		/// <summary>
		/// Both members are set only in the constructor. To retarget the behavior, assign a new
		/// instance to Parameters, because the change callback runs only when the property value is
		/// replaced.
		/// </summary>
		public class BehaviorParameters {
			public SelectionModel<IDiagramItem> SelectionModel {
				get; 
				private set;
			}
			public string PropertyPath {
				get; 
				private set;
			}
			public BehaviorParameters(SelectionModel<IDiagramItem> selectionModel, string propertyPath) {
				SelectionModel = selectionModel;
				PropertyPath = propertyPath;
			}
		}
	}
	/// <summary>
	/// Holds the result of resolving a path: the final descriptor, the value read while resolving,
	/// and the object that owns the property. Reading PropertyValue returns that stored value,
	/// while setting it writes through the descriptor to the owner.
	/// </summary>
	class PropertyData {
		readonly PropertyDescriptor propertyDescriptor;
		readonly object propertyValue;
		readonly object component;
		public static PropertyData GetPropertyData(SelectionModel<IDiagramItem> model, string propertyPath) {
			object valueOwner = model;
			object component = null;
			PropertyDescriptor propertyValueDescriptor = null;
			// Each segment is looked up among the descriptors of the current owner, with the
			// previous owner and descriptor passed as context, and then the walk steps into that
			// property's value. For a path A.B, A is found on the model, its value becomes the
			// owner, and B is found on that value. The component ends as A's value and the
			// descriptor as B.
			foreach(var item in propertyPath.Split('.')) {
				// A null owner before a segment, such as a null intermediate value, rejects the
				// whole path with ArgumentException.
				if(valueOwner == null)
					throw new ArgumentException("Incorrect property path");
				var propertyValueDescriptors = PropertyDescriptorHelper.GetPropertyValueDescriptorsCore(component, valueOwner, propertyValueDescriptor);
				propertyValueDescriptor = propertyValueDescriptors[item];
				if(propertyValueDescriptor != null) {
					// A property marked as not browsable stops the walk and returns data without a
					// descriptor, which disables the editor. A property with no Browsable
					// attribute counts as visible.
					var isHidden = ((BrowsableAttribute)propertyValueDescriptor.Attributes[typeof(BrowsableAttribute)]).Return(x => !x.Browsable, () => false);
					if(isHidden) return new PropertyData(null, null, component, null);
				}
				component = valueOwner;
				// An unknown segment leaves the descriptor null and so the owner null. If more
				// segments follow, the path is rejected. If it is the last segment, the result has
				// no descriptor.
				valueOwner = propertyValueDescriptor.With(x => x.GetValue(component));
			}
			// The final value is read from the last component, or is null when there is no
			// descriptor.
			return new PropertyData(propertyValueDescriptor, propertyValueDescriptor == null ? null : propertyValueDescriptor.GetValue(component), component);
		}
		public PropertyDescriptor PropertyDescriptor { get { return propertyDescriptor; } }
		public object PropertyValue {
			get { return propertyValue; }
			set {
				// Data without a descriptor or component ignores writes.
				if (PropertyDescriptor == null || component == null)
					return;
				PropertyDescriptor.SetValue(component, value);
			}
		}
		public object Component { get { return component; } }
		public PropertyData(PropertyDescriptor propertyDescriptor, object propertyValue, object component, Action updateAction = null) {
			this.propertyDescriptor = propertyDescriptor;
			this.propertyValue = propertyValue;
			this.component = component;
		}
	}
}
