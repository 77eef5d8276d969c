/*
 * Gives XAML a list holding one newly created sparkline view per SparklineViewType value, in
 * ascending order of the enum's values.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using DevExpress.Sparkline;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SparklineViewTypes : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return Enum.GetValues(typeof(SparklineViewType))
				.Cast<SparklineViewType>()
				.Select(x => SparklineViewBase.CreateView(x))
				.ToList();
		}
	}
}
