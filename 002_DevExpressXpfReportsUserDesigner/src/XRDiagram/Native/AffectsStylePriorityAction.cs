/*
 * Ties individual diagram property actions to the matching StylePriority flag of a report control.
 * Each class only reads and writes one flag through GetUseStyleSettings and SetUseStyleSettings,
 * and the surrounding change logic comes from its base class. Five classes derive from
 * AffectsStylePriorityActionBase. The borders, border width and padding actions derive from
 * AffectStyleAndCorrectSizeActionBase, each typed with its own picture box state class.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	sealed class AffectsBackColorStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseBackColor;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseBackColor = useStyleSettings;
		}
	}
	sealed class AffectsBorderColorStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseBorderColor;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseBorderColor = useStyleSettings;
		}
	}
	sealed class AffectsBorderDashStyleStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseBorderDashStyle;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseBorderDashStyle = useStyleSettings;
		}
	}
	/// <summary>
	/// One of three size-correcting actions. The generic argument PictureBoxBordersState selects
	/// the state type the base class works with, while this class supplies only the UseBorders
	/// flag.
	/// </summary>
	class AffectsBordersStylePriorityAndCorrectSizeAction : AffectStyleAndCorrectSizeActionBase<PictureBoxBordersState> {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseBorders;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseBorders = useStyleSettings;
		}
	}
	class AffectsBorderWidthStylePriorityAndCorrectSizeAction : AffectStyleAndCorrectSizeActionBase<PictureBoxBorderWidthState> {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseBorderWidth;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseBorderWidth = useStyleSettings;
		}
	}
	/// <summary>
	/// Toggles UseFont only; FontCustomActionsHelper.GetFontState writes the same flag while
	/// applying a font state.
	/// </summary>
	sealed class AffectsFontStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseFont;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseFont = useStyleSettings;
		}
	}
	/// <summary>
	/// The foreground color property maps to the UseForeColor flag.
	/// </summary>
	sealed class AffectsForegroundColorStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseForeColor;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseForeColor = useStyleSettings;
		}
	}
	class AffectsPaddingStylePriorityAndCorrectSizeAction : AffectStyleAndCorrectSizeActionBase<PictureBoxPaddingState> {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UsePadding;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UsePadding = useStyleSettings;
		}
	}
}
