/*
 * Picks the localized page setup margins caption that matches the report's measurement unit, for
 * one-way XAML bindings. The markup extension makes a new converter. The bound value must be the
 * report's diagram item.
 */
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using System;
using System.Data;
using System.Windows.Data;
using System.Windows.Markup;
namespace DevExpress.Xpf.Reports.UserDesigner {
	public class PageSetupMarginsMeasureUnitTextConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// This is a direct cast: a value of another type throws InvalidCastException, while
			// null passes and returns null.
			XtraReportDiagramItem reportDiagramItem = (XtraReportDiagramItem)value;
			if(reportDiagramItem == null)
				return null;
			// Only three units have captions. For example, ReportUnit.Pixels gives the
			// PageSetup_MarginsInPixels string.
			switch(reportDiagramItem.XRObject.ReportUnit) {
				case DevExpress.XtraReports.UI.ReportUnit.HundredthsOfAnInch:
					return ReportDesignerLocalizer.GetString(ReportDesignerStringId.PageSetup_MarginsInHundredthsOfAnInch);
				case DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter:
					return ReportDesignerLocalizer.GetString(ReportDesignerStringId.PageSetup_MarginsInTenthsOfAMillimeter);
				case DevExpress.XtraReports.UI.ReportUnit.Pixels:
					return ReportDesignerLocalizer.GetString(ReportDesignerStringId.PageSetup_MarginsInPixels);
				// Any other report unit throws NotSupportedException instead of returning a
				// caption.
				default:
					throw new NotSupportedException();
			}
		}
		/// <summary>
		/// One-way only.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class PageSetupMarginsMeasureUnitTextConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new PageSetupMarginsMeasureUnitTextConverter();
		}
	}
}
