/*
 * Markup extension base that makes XAML markup resolve to a newly constructed T each time
 * ProvideValue runs, so each usage gets its own instance.
 */
using System;
using System.Windows.Markup;
using System.ComponentModel;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class MarkupExtension<T> : MarkupExtension where T : new() {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return Activator.CreateInstance<T>();
		}
	}
}
