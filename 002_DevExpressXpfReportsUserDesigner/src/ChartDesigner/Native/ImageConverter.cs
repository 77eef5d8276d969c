/*
 * Binding converter for images. It passes values unchanged toward the target. Going back, it
 * decodes a byte array into a BitmapImage. As a markup extension it returns itself, so XAML can
 * use it inline without a resource entry.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using DevExpress.XtraCharts;
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.IO;
    using System.Windows.Media.Imaging;
    using System.Windows.Markup;

    public class ImageConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // No conversion; the source value is handed to the target as is.
            return value;
        }
        
        public BitmapImage ToImage(byte[] array) {
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            // The image is decoded from an in-memory stream over the given bytes, between
            // BeginInit and EndInit.
            image.StreamSource = new MemoryStream(array);
            image.EndInit();
            return image;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // Null maps to null; any other value is cast to byte[], which throws
            // InvalidCastException for other types.
            if(value == null) {
                return null;
            }
            else {
                BitmapImage image = ToImage((byte[])value);
                return image;
            }
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
