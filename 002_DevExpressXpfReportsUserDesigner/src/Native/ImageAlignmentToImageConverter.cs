/*
 * Maps an ImageAlignment value to an SVG icon stored in this assembly. Each of the nine positions
 * selects a file named after its row and column initials. The URI is resolved against the
 * assembly's resources, and an SvgImageSourceExtension is evaluated directly to produce the image.
 * The converter also serves as its own markup extension.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class ImageAlignmentToImageConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // The value must be an ImageAlignment; a value of another type is rejected by the
            // guard.
            var sizeMode = Guard.ArgumentMatchType<ImageAlignment>(value, "value");
            // An alignment outside the nine cases keeps the empty name, which gives the path
            // Images/SVG/ImageAlignment/.svg.
            string imageName = string.Empty;
            switch(sizeMode) {
                case ImageAlignment.TopLeft:
                    // Each name combines the vertical initial (T, M, B) with the horizontal one
                    // (L, C, R), so TopLeft gives AlignmentTL and BottomCenter gives AlignmentBC.
                    imageName = "AlignmentTL";
                    break;
                case ImageAlignment.TopCenter:
                    imageName = "AlignmentTC";
                    break;
                case ImageAlignment.TopRight:
                    imageName = "AlignmentTR";
                    break;
                case ImageAlignment.MiddleLeft:
                    imageName = "AlignmentML";
                    break;
                case ImageAlignment.MiddleCenter:
                    imageName = "AlignmentMC";
                    break;
                case ImageAlignment.MiddleRight:
                    imageName = "AlignmentMR";
                    break;
                case ImageAlignment.BottomLeft:
                    imageName = "AlignmentBL";
                    break;
                case ImageAlignment.BottomCenter:
                    imageName = "AlignmentBC";
                    break;
                case ImageAlignment.BottomRight:
                    imageName = "AlignmentBR";
                    break;
            }
            var svgImageSourceExtension = new SvgImageSourceExtension();
            svgImageSourceExtension.Uri= AssemblyHelper.GetResourceUri(typeof(ImageAlignmentToImageConverter).Assembly, string.Format("Images/SVG/ImageAlignment/{0}.svg", imageName));
            // The extension is evaluated outside XAML, with null passed as the service provider.
            return ((MarkupExtension)svgImageSourceExtension).ProvideValue(null);
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
