/*
 * Bar item selector that turns a chosen vertical alignment into a combined text alignment, keeping
 * the horizontal part of the current value.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Printing.Native;
using DevExpress.XtraPrinting;
using System.Windows;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class VerticalTextAlignmentBarItemSelector:TextAlignmentBarItemSelector {
		protected override DevExpress.XtraPrinting.TextAlignment? GetNewValue() {
			if(SelectedItem == null) {
				return null;
			}
			// The horizontal part is read from ActualValue and joined with the selected
			// VerticalAlignment. With nothing selected the result is null.
			System.Windows.TextAlignment currentHorizontalTextAlignment = DrawingConverter.GetWpfTextAlignment(ActualValue);
			DevExpress.XtraPrinting.TextAlignment xtraTextAlignment = DrawingConverter.ToXtraPrintingTextAlignment(currentHorizontalTextAlignment, (VerticalAlignment)SelectedItem);
			return xtraTextAlignment;
		}
	}
}
