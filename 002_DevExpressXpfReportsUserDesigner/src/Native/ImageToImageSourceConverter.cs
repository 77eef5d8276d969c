/*
 * Two-way converter between a System.Drawing image and a WPF ImageSource; each direction casts
 * with as, so an input of the wrong type reaches With as null.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ImageToImageSourceConverter : IValueConverter {
		public object Convert(object value, Type targetType = null, object parameter = null, CultureInfo culture = null) {
			return(value as Image).With(x => x.GetImageSource());
		}
		public object ConvertBack(object value, Type targetType = null, object parameter = null, CultureInfo culture = null) {
			return(value as ImageSource).With(x => x.GetImage());
		}
	}
}
