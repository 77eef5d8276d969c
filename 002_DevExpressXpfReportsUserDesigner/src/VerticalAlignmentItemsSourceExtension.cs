/*
 * Gives XAML the vertical alignments Top, Center and Bottom as an items source, without Stretch.
 * Each extension instance returns its own array.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System;
using System.Windows;
namespace DevExpress.Xpf.Reports.UserDesigner {
	public class VerticalAlignmentItemsSourceExtension:System.Windows.Markup.MarkupExtension {		
		readonly VerticalAlignment[] source = new VerticalAlignment[] { VerticalAlignment.Top, VerticalAlignment.Center, VerticalAlignment.Bottom };
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return source;
		}
	}
}
