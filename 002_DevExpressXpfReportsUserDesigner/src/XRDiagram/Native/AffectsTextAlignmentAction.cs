/*
 * Applies a text alignment change to a report control as a reversible step, in the same shape as
 * the font handling. SetTextAlignmentState carries the target alignment, the property value and
 * the style priority flag. GetTextAlignmentState applies such a state and returns one holding the
 * previous values, and passing that returned state back in restores the control.
 */
using System.ComponentModel;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.Utils.Internal;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	class SetTextAlignmentState : SetStylePriorityState {
		readonly TextAlignment xrTextAlignment;
		readonly bool shouldSetTextAlignment;
		public SetTextAlignmentState(object value, bool useStyleSettings, DiagramItemFinder finder, PropertyDescriptor property, TextAlignment xrTextAlignment, bool shouldSetTextaAlignment) : base(value, useStyleSettings, finder, property) {
			this.xrTextAlignment = xrTextAlignment;
			shouldSetTextAlignment = shouldSetTextaAlignment;
		}
		public TextAlignment XRTextAlignment { get { return xrTextAlignment; } }
		public bool ShouldSetTextAlignment { get { return shouldSetTextAlignment; } }
	}
	static class TextAlignmentCustomActionsHelper {
		internal static SetTextAlignmentState GetTextAlignmentState(SetTextAlignmentState state) {
			var diagramItem = state.Finder.FindItem();
			var xrControl = (XRControl)((IXRDiagramItem)diagramItem).XRObject;
			// Whether the alignment was explicitly set is kept, so that applying the returned
			// state resets an inherited alignment instead of fixing it as an explicit value.
			var oldShouldSetTextAlignment = xrControl.ShouldSerializeTextAlignment();
			var oldValue = state.Property.GetValue(diagramItem);
			var oldUseStyleSettings = xrControl.StylePriority.UseTextAlignment;
			var oldTextAlignment = xrControl.TextAlignment;
			state.Property.SetValue(diagramItem, state.Value);
			if(state.ShouldSetTextAlignment) {
				// Report root items use the report's own alignment property; every other item,
				// rich text included, uses the general one.
				var textAligmentProperty = diagramItem is XtraReportDiagramItem ? XRDiagramItemProperties.ReportTextAlignmentProperty : XRDiagramItemProperties.TextAlignmentProperty;
				textAligmentProperty.SetValue(diagramItem, state.XRTextAlignment);
			}
			else
				xrControl.ResetTextAlignment();
			xrControl.StylePriority.UseTextAlignment = state.UseStyleSettings;
			return new SetTextAlignmentState(oldValue, oldUseStyleSettings, state.Finder, state.Property, oldTextAlignment, oldShouldSetTextAlignment);
		}
	}
}
