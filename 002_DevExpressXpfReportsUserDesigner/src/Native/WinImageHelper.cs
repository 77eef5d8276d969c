/*
 * Converts between System.Drawing images and WPF ImageSources through in-memory streams. An Image
 * is encoded in its raw format, with Bmp substituted when that format is MemoryBmp. An ImageSource
 * is turned into bytes and decoded back into an Image.
 */
using System;
using System.Windows.Media;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DevExpress.Xpf.Core.Native;
using DevExpress.Mvvm.UI.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public static class WinImageHelper {
		public static ImageSource GetImageSource(this Image image) {
			var stream = new MemoryStream();
			var rawFormat = image.RawFormat.Equals(ImageFormat.MemoryBmp) ? ImageFormat.Bmp : image.RawFormat;
			image.Save(stream, rawFormat);
			// Rewinds the stream so the reader starts at the first encoded byte.
			stream.Position = 0;
			return ImageSourceHelper.GetImageSource(stream);
		}
		public static Image GetImage(this ImageSource imageSource) {
			byte[] bytes = ImageLoader2.ImageToByteArray(imageSource, null, null);
			var stream = new MemoryStream(bytes, 0, bytes.Length);
			stream.Write(bytes, 0, bytes.Length);
			try {
				return Image.FromStream(stream, true);
			} catch { return null; }
		}
	}
}
