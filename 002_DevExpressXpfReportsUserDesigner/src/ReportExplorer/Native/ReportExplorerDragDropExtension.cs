/*
 * Extension checks that decide whether a report control can be dragged in the report explorer and
 * whether styles or formatting rules can be assigned to it. Bands and cross-band controls can't be
 * dragged. A table row or cell can be dragged only when it has a sibling. Style and rule checks
 * look at property browsability through TypeDescriptor.
 */
using System.Windows;
using System.ComponentModel;
using DevExpress.Internal;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Native.Data;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native {
	public static class ReportExplorerDragDropExtension {
		public static bool CanDragInReportExplorer(this XRControl xrControl) {
			if(xrControl is Band || xrControl is XRCrossBandControl || xrControl is DetailReportBand)
				return false;
			XRTableRow row = xrControl as XRTableRow;
			if(row != null)
				return row.Table.Rows.Count > 1;
			XRTableCell cell = xrControl as XRTableCell;
			// Controls other than cells pass. A cell passes only when its row has another cell.
			return cell == null || cell.Row.Cells.Count > 1;
		}
		public static bool CanAssignStyle(this XRControl control) {
			if(!CanAssignStyleBase(control))
				return false;
			// A style can be assigned only if both the Styles property and its nested Style
			// property are browsable.
			var prop = TypeDescriptor.GetProperties(control.Styles)[ExpressionHelper.GetPropertyName<XRControl.XRControlStyles, XRControlStyle>(x => x.Style)];
			// The attribute indexer returns BrowsableAttribute.Default when none is declared, so a
			// property without the attribute counts as browsable.
			return prop != null && ((BrowsableAttribute)prop.Attributes[typeof(BrowsableAttribute)]).Browsable;
		}
		public static bool CanAssignRule(this XRControl control) {
			var prop = TypeDescriptor.GetProperties(control)["FormattingRules"];
			return prop != null && ((BrowsableAttribute)prop.Attributes[typeof(BrowsableAttribute)]).Browsable;
		}
		static bool CanAssignStyleBase(XRControl control) {
			var prop = TypeDescriptor.GetProperties(control)["Styles"];
			return prop != null && ((BrowsableAttribute)prop.Attributes[typeof(BrowsableAttribute)]).Browsable;
		}
	}
}
