/*
 * Markup extension that returns the localized chart string for StringId when the markup is
 * evaluated; StringId must be set before that.
 */
using System;
using System.Windows.Markup;
using DevExpress.XtraCharts.Localization;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ChartLocalizerExtension : MarkupExtension {
		public ChartStringId StringId { get; set; }
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return ChartLocalizer.GetString(StringId);
		}
	}
}
