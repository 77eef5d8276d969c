/*
 * Gives XAML a new list of seven encodings on each use. The list holds the system default, ASCII,
 * UTF-16 little-endian, UTF-16 big-endian without byte order mark, UTF-7, UTF-8 and UTF-32.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class EncodingCollectionExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			List<Encoding> encodings = new List<Encoding> { 
					Encoding.Default, 
					new ASCIIEncoding(),
					new UnicodeEncoding(), 
					new UnicodeEncoding(true, false),
					new UTF7Encoding(),
					new UTF8Encoding(), 
					new UTF32Encoding()
				};
			return encodings;
		}
	}
}
