using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	// Loads the designer's icons. A relative path names an image among this assembly's resources
	// ("Images/..."); a one-part name is short for "Images/<name>.png". The SVG path names the vector
	// version of the same icon, which plain WPF cannot draw, so the bitmap is loaded. An icon that is not
	// among the resources gives null.
	public static class ReportDesignerImageLoader {
		static readonly string assemblyName = typeof(ReportDesignerImageLoader).Assembly.GetName().Name;

		public static ImageSource GetImageSource(string name) {
			return GetImageSource(string.Format("Images/{0}.png", name), null);
		}
		public static ImageSource GetImageSource(string imagePath, string svgImagePath) {
			return LoadImage(string.Format("pack://application:,,,/{0};component/{1}", assemblyName, imagePath));
		}
		public static ImageSource GetDXImageSource(string imageUri, string svgImagePath) {
			return LoadImage(imageUri);
		}
		static ImageSource LoadImage(string uri) {
			try {
				var image = new BitmapImage(new Uri(uri, UriKind.Absolute));
				image.Freeze();
				return image;
			} catch(IOException) {
				return null;
			}
		}
	}
}
