/*
 * Holds a shape type's display name and a WPF icon, both computed once in the constructor and
 * never changed.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Windows.Media;
	using DevExpress.Utils;
	using DevExpress.Xpf.Core.Native;
	using DevExpress.Xpf.Editors.Themes;
	using DevExpress.XtraPrinting.Native;
	using DevExpress.XtraPrinting.Shape.Native;

	public class RotatedShapeViewModel : ImmutableObject {
		private readonly string displayName;
		private readonly ImageSource icon;

		public RotatedShapeViewModel(ShapeId shapeId) {
			displayName = DisplayTypeNameHelper.GetDisplayTypeName(shapeId);
			icon = GetIcon(shapeId);
		}

		public string DisplayName {
			get { return displayName; }
		}

		public ImageSource Icon {
			get { return icon; }
		}

		private static ImageSource GetIcon(ShapeId shapeId) {
			// The shape's position in ShapeNamesIds selects its sample image, so the id list and
			// the image list must stay in the same order.
			int index = Array.IndexOf(ShapeFactory.ShapeNamesIds, shapeId);
			var image = ShapeFactory.SampleImages.Images[index];
			var result = new System.Windows.Media.Imaging.BitmapImage();
			using(MemoryStream memoryStream = new MemoryStream()) {
				image.Save(memoryStream, ImageFormat.Png);
				// Save leaves the stream at its end, so it is rewound before the bitmap reads it.
				memoryStream.Position = 0;
				result.BeginInit();
				result.StreamSource = memoryStream;
				// OnLoad makes EndInit decode the whole stream at once, which lets the using block
				// dispose the MemoryStream right afterwards.
				result.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
				result.EndInit();
			}
			return result;
		}
	}
}
