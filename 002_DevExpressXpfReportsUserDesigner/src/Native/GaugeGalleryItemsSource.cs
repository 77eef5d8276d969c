/*
 * Supplies XAML with the gauge gallery's items as a single unnamed group that holds every listed
 * gauge style. ProvideValue concatenates the two static arrays, with the linear list first and the
 * circular list after it. It builds one GaugeGalleryGroup from them and returns it as a
 * one-element sequence through Yield.
 */
using DevExpress.Mvvm.Native;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;
using DevExpress.Xpf.ReportDesigner;
using DevExpress.XtraGauges.Core.Customization;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class GaugeGalleryItemsSource : MarkupExtension {
		static readonly IEnumerable<DashboardGaugeStyle> linearGauges = new[] {
			DashboardGaugeStyle.FullCircularDial,
			DashboardGaugeStyle.LinearAFScale,
			DashboardGaugeStyle.LinearBFScale,
			DashboardGaugeStyle.LinearCFScale,
			DashboardGaugeStyle.LinearDFScale,
			DashboardGaugeStyle.LinearERScale,
			DashboardGaugeStyle.LinearFRScale,
			DashboardGaugeStyle.LinearFScale,
			DashboardGaugeStyle.LinearGRScale,
			DashboardGaugeStyle.LinearRScale
		};
		static readonly IEnumerable<DashboardGaugeStyle> circularGauges = new[] {
			DashboardGaugeStyle.CircularFull180Dial,
			DashboardGaugeStyle.CircularFull270Dial,
			DashboardGaugeStyle.Circular100,
			DashboardGaugeStyle.Circular180,
			DashboardGaugeStyle.Circular270,
			DashboardGaugeStyle.Circular360,
			DashboardGaugeStyle.Circular90,
			DashboardGaugeStyle.CircularQuarterLeftDial,
			DashboardGaugeStyle.CircularQuarterRightDial,
			DashboardGaugeStyle.CircularThreeQuartersLeftDial,
			DashboardGaugeStyle.CircularThreeQuartersRightDial
		};
		/// <summary>
		/// Each call creates a new group, and so new gallery items; the null name leaves the group
		/// without a caption text.
		/// </summary>
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new GaugeGalleryGroup(null, linearGauges.Concat(circularGauges)).Yield();
		}
	}
}
