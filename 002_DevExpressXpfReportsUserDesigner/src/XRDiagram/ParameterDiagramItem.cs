/*
 * Diagram item for a report Parameter that mirrors the parameter's value type into a Type
 * dependency property, so edits made in the diagram flow back to the parameter. The static
 * constructor registers that property with a callback that raises PropertyChanged for Type.
 * InitializeCore then binds it one way to source against the parameter's Type and seeds it with
 * the current type. The editable property list adds a type editor and lookup settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.Parameters;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class ParameterDiagramItem : SimpleXRComponentDiagramItem {
		public static readonly DependencyProperty TypeProperty;
		protected override TypeConverter GetTypeConverter() {
			return new TypeConverter();
		}
		new public Parameter XRObject {
			get {
				return base.XRObject as Parameter;
			}
		}
		public override ImageSource Icon {
			get {
				return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/Component.png", "Images/SVG/Controls/XRControl.svg");
			}
		}
		static ParameterDiagramItem() {
			DependencyPropertyRegistrator<ParameterDiagramItem>.New()
				.Register(d => d.Type, out TypeProperty, null, d => d.RaisePropertyChanged(() => d.Type))
				.OverrideDefaultStyleKey();
		}
		protected override void InitializeCore() {
			base.InitializeCore();
			// The current type is captured before the binding is attached. It serves as the
			// fallback, and it is assigned once the binding is in place, which pushes it to the
			// parameter through the binding.
			var type = XRObject.Type;
			SetBinding(TypeProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.Type)) { 
				Source = XRObject,
				Mode = BindingMode.OneWayToSource,
				FallbackValue = type
			});
			Type = type;
		}
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			// Type is injected among the base editable properties, and LookUpSettings is appended
			// at the end of the list.
			return base.GetEditableProperties().InjectProperty(XRDiagramItemProperties.TypeProperty).Concat(XRDiagramItemProperties.LookUpSettingsProperty.Yield<PropertyDescriptor>());
		}
		public Type Type {
			get { return (Type)GetValue(TypeProperty); }
			set { SetValue(TypeProperty, value); }
		}
	}
}
