/*
 * Exposes a sparkline item's View under the name "EditableSparklineView". The property does not
 * expand, and its editor comes from a themed property grid template. When a new view object is
 * assigned, it first takes over the old view's settings through Assign and only then is stored.
 */
using System.Collections.Generic;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Sparkline;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class SparklineViewPropertyDescriptor : NonExpandablePropertyDescriptor<XRSparklineDiagramItem> {
		public SparklineViewPropertyDescriptor()
			: base(PropertyDescriptorHelper.GetProperty<XRSparkline, SparklineViewBase>(x => x.View), x => x.XRObject) {
		}
		public override string Name {
			get { return "EditableSparklineView"; }
		}
		public override void SetValue(object component, object value) {
			// The old view is read before the write, because after base.SetValue it can no longer
			// be reached.
			var oldValue = (SparklineViewBase)GetValue(component);
			var newValue = (SparklineViewBase)value;
			// Assign runs before storing, so the sparkline never holds the new view without the
			// copied settings.
			newValue.Assign(oldValue);
			base.SetValue(component, newValue);
		}
		protected override IEnumerable<System.Attribute> GetAdditionalAttributes() {
#pragma warning disable DX0028
			var editorAttribute = new PropertyGridEditorAttribute() {
				TemplateKey = new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_EditableSparklineView_PropertyGridEditor")
			};
			return editorAttribute.Yield();
#pragma warning restore DX0028
		}
	}
}
