/*
 * Builds the status-bar text for the selected designer component by picking a formatter from its
 * runtime type. Reports show their name and paper kind. Controls show their name plus rounded
 * position and size. Table rows and cells are prefixed with their parent's name, and chart
 * elements show their name or trimmed text. Anything unrecognised gives an empty string.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.UI;
using DevExpress.XtraCharts;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public static class StatusInfoHelper {
		public static string GetStatusInfo(object component) {
			// Branch order matters: rows and cells are XRControls (they are passed as XRControl
			// below), so they must be tested before the XRControl branch or they would get the
			// plain control format.
			if(component is XtraReport) {
				return GetXtraReportStatusInfo((XtraReport)component);
			} else if(component is XRTableRow) {
				return GetXRTableRowStatusInfo((XRTableRow)component);
			} else if(component is XRTableCell) {
				return GetXRTableCellStatusInfo((XRTableCell)component);
			} else if(component is XRCrossBandControl) {
				return GetXRCrossBandControlStatusInfo((XRCrossBandControl)component);
			} else if(component is XRControl) {
				return GetXRControlStatusInfo((XRControl)component);
			} else if(component is ChartElement) {
				return GetChartElementStatusInfo((ChartElement)component);
			} else if(component is IComponent) {
				return GetComponentStatusInfo((IComponent)component);
			} else return string.Empty;
		}
		static string GetXtraReportStatusInfo(XtraReport report) {
			// A report without a Site gives null, not the empty string the other branches use.
			return report.Site == null ? null : string.Format(ReportLocalizer.GetString(ReportStringId.StatusBar_Report_SizeTemplate),
				report.Site.Name, report.PaperKind);
		}
		static string GetXRControlStatusInfo(XRControl control) {
			// Fills in as name, left, top, width, height, then the left and top labels; e.g.
			// label1 at 10.4,20.6 sized 100x25 gives "label1 { [left text]:10,21 [top text]:100,25
			// }".
			return GetXRControlBaseStatusInfo(control, "{0} {{ {5}:{1},{2} {6}:{3},{4} }}");
		}
		static string GetComponentStatusInfo(IComponent component) {
			return component.Site.Name;
		}
		static string GetChartElementStatusInfo(ChartElement chartElement) {
			var chartElementNamed = chartElement as ChartElementNamed;
			if(chartElementNamed != null) return chartElementNamed.Name;
			// A nameless element shows its text with all leading '(' and trailing ')' removed, so
			// "(Axis)" becomes "Axis".
			return chartElement == null || string.IsNullOrEmpty(chartElement.ToString()) ? string.Empty : chartElement.ToString().TrimStart('(').TrimEnd(')');
		}
		static string GetXRTableRowStatusInfo(XRTableRow tableRow) {
			// A row outside a table shows nothing; otherwise the table's name comes first, as in
			// "table1.row1 {...}".
			return tableRow.Table != null ?
				GetXRTableBaseStatusInfo(tableRow, tableRow.Table.Site.Name) : string.Empty;
		}
		static string GetXRTableCellStatusInfo(XRTableCell tableCell) {
			return tableCell.Row != null ?
				GetXRTableBaseStatusInfo(tableCell, tableCell.Row.Site.Name) : string.Empty;
		}
		static string GetXRCrossBandControlStatusInfo(XRCrossBandControl crossBandControl) {
			// Width is shown unrounded and with a fixed, non-localized label, unlike the other
			// control formats.
			return string.Format("{0} {{ Width:{1} }}",
				crossBandControl.Site.Name, crossBandControl.WidthF);
		}
		static string GetXRTableBaseStatusInfo(XRControl control, object arg0) {
			// The extra argument is prepended, which shifts every control placeholder up by one:
			// {0} is the parent name, {1} the control name, and {6} and {7} the labels.
			return GetXRControlBaseStatusInfo(control, "{0}.{1} {{ {6}:{2},{3} {7}:{4},{5} }}", arg0);
		}
		static string GetXRControlBaseStatusInfo(XRControl control, string format, params object[] args) {
			// Math.Round rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
			var newArgs = new object[] { 
				control.Site.Name,
				(int)Math.Round(control.LeftF),
				(int)Math.Round(control.TopF),
				(int)Math.Round(control.WidthF),
				(int)Math.Round(control.HeightF),
				ReportLocalizer.GetString(ReportStringId.StatusBar_XRControl_Left),
				ReportLocalizer.GetString(ReportStringId.StatusBar_XRControl_Top)
			};
			// Extra arguments go before the standard ones, matching the shifted placeholders in
			// the table format.
			return string.Format(format, args.Length == 0 ? newArgs : args.Concat(newArgs).ToArray());
		}
	}
}
