/*
 * Two markup extensions return, as an IEnumerable, the members of HorizontalAlignment and
 * VerticalAlignment with Stretch removed. For HorizontalAlignment that leaves Left, Center and
 * Right.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class WatermarkPictureHorizontalAlignmentExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            // Except also removes duplicates and is evaluated lazily, so the enum values are
            // filtered each time the result is enumerated.
            return Enum.GetValues(typeof(HorizontalAlignment)).Cast<HorizontalAlignment>().Except(new HorizontalAlignment[] { HorizontalAlignment.Stretch });
        }
    }
    public class WatermarkPictureVerticalAlignmentExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return Enum.GetValues(typeof(VerticalAlignment)).Cast<VerticalAlignment>().Except(new VerticalAlignment[] { VerticalAlignment.Stretch });
        }
    }
}
