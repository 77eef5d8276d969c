/*
 * Gives XAML the horizontal text alignments Left, Center and Right, plus Justify when AllowJustify
 * is set.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System;
using System.Windows;
namespace DevExpress.Xpf.Reports.UserDesigner {
	public class TextAlignmentItemsSourceExtension:System.Windows.Markup.MarkupExtension {		
		readonly TextAlignment[] source = new TextAlignment[] { TextAlignment.Left, TextAlignment.Center, TextAlignment.Right, TextAlignment.Justify };
		readonly TextAlignment[] simpleSource = new TextAlignment[] { TextAlignment.Left, TextAlignment.Center, TextAlignment.Right };
		public bool AllowJustify { get; set; }
		public override object ProvideValue(IServiceProvider serviceProvider) {
			// AllowJustify defaults to false, so the three-item array is returned unless XAML sets
			// it. Each extension instance owns its own arrays.
			if(!AllowJustify)
				return simpleSource;
			else
				return source;
		}
	}
}
