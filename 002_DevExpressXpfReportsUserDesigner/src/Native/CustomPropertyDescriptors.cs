/*
 * Exposes report-model properties to the designer's property grid under new names, usually
 * prefixed with "Editable", each with its own editor template. Most classes derive from
 * NonExpandablePropertyDescriptor<T>, whose accessor lambda maps the grid component either to the
 * diagram item's XRObject or to the component itself, where the wrapped property lives. Each of
 * these adds a PropertyGridEditorAttribute naming a theme template and an
 * OriginalPropertyAttribute recording the wrapped property's name. Some descriptors also convert
 * values on the way through: lookup settings and shapes are wrapped on read and unwrapped on
 * write. The style descriptor raises change notifications on the owning control around each write.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.Native.ProxyPropertyDescriptor;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Reports.Design.Native.Model;
using DevExpress.Xpf.Reports.Designer.Native.Diagram;
using DevExpress.Xpf.Reports.Designer.Native.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.Reporting;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Configuration;
using DevExpress.XtraReports.DragDrop;
using DevExpress.XtraReports.Expressions;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting.Shape;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraPrinting.Shape.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	/// <summary>
	/// Renames a property of XRControlDiagramItem; the identity accessor means the wrapped property
	/// is read from the diagram item itself, and only Name differs from the wrapped descriptor.
	/// </summary>
	class CustomNamePropertyDescriptor : ProxyPropertyDescriptor.ProxyPropertyDescriptorCore<XRControlDiagramItem> {
		readonly string name;
		public CustomNamePropertyDescriptor(string name, PropertyDescriptor property)
			: base(property, x=>x) {
			this.name = name;
		}
		public override string Name {
			get { return name; }
		}
	}
	public class EditableCollectionPropertyDescriptor : PropertyDescriptorWrapper {
		public EditableCollectionPropertyDescriptor(PropertyDescriptor baseDescriptor) : base(baseDescriptor, true) {
		}
		public override AttributeCollection Attributes { 
			// The attribute collection is rebuilt on every access rather than cached.
			get { return GetAttributes(); }
		}
		protected AttributeCollection GetAttributes() {
			// Adds the collection-editor marker and turns off auto-generation of a field, on top
			// of the wrapped descriptor's own attributes.
			AttributeCollection attributes = AttributeCollection.FromExisting(base.Attributes, new UseCollectionEditorAttribute(), new DisplayAttribute { AutoGenerateField = false });
			return attributes;
		}
	}
	/// <summary>
	/// Shows a Parameter's LookUpSettings, read through the ParameterDiagramItem's XRObject, as a
	/// LookUpSettingsWrapper for its custom editor.
	/// </summary>
	class EditableLookUpSettingsPropertyDescriptor : NonExpandablePropertyDescriptor<ParameterDiagramItem> {
		public EditableLookUpSettingsPropertyDescriptor()
			: base(PropertyDescriptorHelper.GetProperty((Parameter x) => x.LookUpSettings), x => x.XRObject) {
		}
		public override string Name {
			get { return "EditableLookUpSettings"; }
		}
		public override Type PropertyType {
			get { return typeof(LookUpSettingsWrapper); }
		}
		public override object GetValue(object component) {
			// Every read builds a new wrapper around the current settings object, so edits reach
			// the parameter only through SetValue.
			var lookupSettings = (LookUpSettings)base.GetValue(component);
			return new LookUpSettingsWrapper(lookupSettings);
		}
		public override void SetValue(object component, object value) {
			// The value must be a LookUpSettingsWrapper; the parameter receives the settings
			// object it holds, not the wrapper.
			var lookUpSettingsWrapper = (LookUpSettingsWrapper)value;
			base.SetValue(component, lookUpSettingsWrapper.LookUpSettings);
		}
		protected override IEnumerable<Attribute> GetAdditionalAttributes() {
			return new Attribute[] {
				new PropertyGridEditorAttribute {
					TemplateKey = new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_EditableLookUpSettings_PropertyGridEditor")
				},
				new OriginalPropertyAttribute(baseDescriptor.Name)
			};
		}
	}
	class EditableShapePropertyDescriptor : NonExpandablePropertyDescriptor<XRShapeDiagramItem> {
		readonly RotatedShapeTypeConverter converter = new RotatedShapeTypeConverter();
		public EditableShapePropertyDescriptor()
			: base(PropertyDescriptorHelper.GetProperty((XRShape x) => x.Shape), x => x.XRObject) {
		}
		public override string Name {
			get { return "EditableShape"; }
		}
		public override Type PropertyType {
			get { return typeof(RotatedShape); }
		}
		public override object GetValue(object component) {
			// Each read wraps the control's current ShapeBase in a new RotatedShape.
			return new RotatedShape((ShapeBase)base.GetValue(component));
		}
		public override void SetValue(object component, object value) {
			RotatedShape wrapper = (RotatedShape)value;
			// The control receives a clone of the edited shape, so it gets its own instance rather
			// than the one still held by the wrapper.
			base.SetValue(component, (ShapeBase)((ICloneable)wrapper.Shape).Clone());
		}
		/// <summary>
		/// The grid converts values with RotatedShapeTypeConverter instead of the wrapped
		/// property's converter.
		/// </summary>
		protected override TypeConverter BaseConverter {
			get { return converter; }
		}
		protected override IEnumerable<Attribute> GetAdditionalAttributes() {
			return new Attribute[] { 
				new DevExpress.Diagram.Core.Native.CustomActionAttribute(typeof(AffectsShapeAction)),
				new PropertyGridEditorAttribute {
					TemplateKey = new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_EditableShape_PropertyGridEditor")
				},
				new OriginalPropertyAttribute(baseDescriptor.Name)
			};
		}
	}
	class EditableSortConditionFieldPropertyDescriptor : NonExpandablePropertyDescriptor<PivotGridFieldSortCondition> {
		public EditableSortConditionFieldPropertyDescriptor()
			: base(PropertyDescriptorHelper.GetProperty((PivotGridFieldSortCondition x) => x.Field), x => x) {
		}
		public override string Name {
			get { return "EditablePivotGridFieldSortConditionField"; }
		}
		protected override IEnumerable<Attribute> GetAdditionalAttributes() {
			return new Attribute[] {
				new PropertyGridEditorAttribute {
					TemplateKey = new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_EditablePivotGridFieldSortConditionField_PropertyGridEditor")
				},
				new OriginalPropertyAttribute(baseDescriptor.Name)
			};
		}
	}
	/// <summary>
	/// Wraps any style property and exposes it as "Editable" plus the original name, e.g. "Style"
	/// becomes "EditableStyle".
	/// </summary>
	class EditableStylePropertyDescriptor : NonExpandablePropertyDescriptor<object> {
		public EditableStylePropertyDescriptor(PropertyDescriptor property)
			: base(property, x => x) {
		}
		internal const string EditablePropertyNamePrefix = "Editable";
		public override string Name {
			get {
				return string.Format("{0}{1}", EditablePropertyNamePrefix, base.Name);
			}
		}
		string StyleName {
			get {
				// Name of the control property that the change notifications refer to, e.g.
				// "Style" gives "StyleName".
				return string.Format("{0}Name", base.Name);
			}
		}
		protected override IEnumerable<Attribute> GetAdditionalAttributes() {
			return new Attribute[] {
				new PropertyGridEditorAttribute {
					TemplateKey = new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_EditableStyle_PropertyGridEditor")
				},
				new OriginalPropertyAttribute(baseDescriptor.Name)
			};
		}
		/// <summary>
		/// The component is expected to be the control's XRControlStyles; notifications go to its
		/// owning control. Changing is raised before the write and Changed after it, so the
		/// designer sees one complete change of the control's style-name property.
		/// </summary>
		public override void SetValue(object component, object value) {
			var styles = component as XRControl.XRControlStyles;
			// With yields null when styles is null, and the Do calls in the two helpers then skip
			// the notification.
			var control = styles.With(x => x.Owner);
			BeforeSetValue(control);
			base.SetValue(component, value);
			AfterSetValue(control);
		}
		void AfterSetValue(XRControl control) {
			// The change service is taken from the control's Site; OnComponentChanged is raised
			// with null old and new values.
			var changeService = control.With(x => (IReportDesignerComponentChangeService)x.Site.GetService(typeof(IReportDesignerComponentChangeService)));
			changeService.Do(x => x.OnComponentChanged(control, XRAccessor.GetPropertyDescriptor(control, StyleName), null, null));
		}
		void BeforeSetValue(XRControl control) {
			var changeService = control.With(x => (IReportDesignerComponentChangeService)x.Site.GetService(typeof(IReportDesignerComponentChangeService)));
			changeService.Do(x => x.OnComponentChanging(control, XRAccessor.GetPropertyDescriptor(control, StyleName)));
		}
	}
	class EditableSymbologyPropertyDescriptor : NonExpandablePropertyDescriptor<XRBarCodeDiagramItem> {
		/// <summary>
		/// Reads XRBarCode.Symbology through the barcode diagram item's XRObject.
		/// </summary>
		public EditableSymbologyPropertyDescriptor()
			: base(PropertyDescriptorHelper.GetProperty((XRBarCode x) => x.Symbology), x => x.XRObject) {
		}
		public override string Name {
			get { return "EditableSymbology"; }
		}
		protected override IEnumerable<Attribute> GetAdditionalAttributes() {
			return new Attribute[] { 
				new PropertyGridEditorAttribute {
					TemplateKey = new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_EditableSymbology_PropertyGridEditor")
				},
				new OriginalPropertyAttribute(baseDescriptor.Name)
			};
		}
	}
	class EditableTargetBandPropertyDescriptor : NonExpandablePropertyDescriptor<SortingOptions> {
		public EditableTargetBandPropertyDescriptor()
			: base(PropertyDescriptorHelper.GetProperty((SortingOptions x) => x.TargetBand), x => x) {
		}
		public override string Name {
			get { return "EditableTargetBand"; }
		}
		protected override IEnumerable<Attribute> GetAdditionalAttributes() {
			return new Attribute[] {
				new PropertyGridEditorAttribute {
					TemplateKey = new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_EditableTargetBand_PropertyGridEditor")
				},
				new OriginalPropertyAttribute(baseDescriptor.Name)
			};
		}
	}
}
