/*
 * Turns a report into the list of its group header bands and detail report bands for XAML
 * bindings. A value that is not a report yields null, and converting back throws.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ControlsToRunningBandsConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new ControlsToRunningBandsConverter();
		}
	}

	public class ControlsToRunningBandsConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var report = value as XtraReport;
			if(report == null) return null;
			// ToList builds a new list on each conversion, so bands added later appear only when
			// the binding converts again.
			return report.AllControls<Band>().Where(x => x is GroupHeaderBand || x is DetailReportBand).ToList();
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
