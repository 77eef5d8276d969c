/*
 * List of font sizes as floats, filled on construction from the predefined font sizes, with each
 * one cast to float.
 */
using DevExpress.Utils.Internal;
using System.Collections.Generic;
using System.Linq;
namespace DevExpress.Xpf.Reports.UserDesigner {
	public class PredefinedFontSizeFCollection:List<float> {
		public PredefinedFontSizeFCollection():
			base() {
			AddRange(FontSizeManager.GetPredefinedFontSizes().Select(x=>(float)x));
		}
	}
}
