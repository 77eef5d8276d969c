/*
 * Sets an image size that follows the target element's touch state through the same kind of
 * self-bound MultiBinding over the two ThemeManager properties. It uses TouchThemeSize when touch
 * is enabled or a touchline theme is active, and Size otherwise. Targets that are neither a Setter
 * nor a dependency property, and a missing target service, get NaN.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ThemeImageSizeExtension : MarkupExtension {
		#region Nested
		class ImageSizeConverter : IMultiValueConverter {
			readonly double size;
			readonly double touchThemeSize;

			public ImageSizeConverter(double size, double touchThemeSize) {
				this.size = size;
				this.touchThemeSize = touchThemeSize;
			}

			object IMultiValueConverter.Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
				if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
					return 0.0;
				var isTouchEnabled = (bool)values[0];
				var isTouchTheme = (bool)values[1];
				// Example: Size 16 and TouchThemeSize 24 with touch on give 24, or NaN when
				// default SVG images are off.
				return (isTouchEnabled || isTouchTheme) ? CoerceSize(touchThemeSize) : CoerceSize(size);
			}

			object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
				throw new NotSupportedException();
			}

			/// <summary>
			/// When default SVG images are off, both configured sizes are ignored and NaN is
			/// returned; on Width or Height, NaN means automatic sizing.
			/// </summary>
			static double CoerceSize(double size) {
				var skinSize = ApplicationThemeHelper.UseDefaultSvgImages;
				return !skinSize ? double.NaN : size;
			}
		}
		#endregion Nested

		public double Size { get; set; }
		public double TouchThemeSize { get; set; }
		public sealed override object ProvideValue(IServiceProvider serviceProvider) {
			var provideValueTarget = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));
			if(provideValueTarget == null)
				return double.NaN;

			if(provideValueTarget.TargetObject is Setter || provideValueTarget.TargetProperty is DependencyProperty) {
				var multiBinding = new MultiBinding { Converter = new ImageSizeConverter(Size, TouchThemeSize),
					Bindings = { new Binding { RelativeSource = RelativeSource.Self, Path = new PropertyPath(ThemeManager.IsTouchEnabledProperty) },
						new Binding { RelativeSource = RelativeSource.Self, Path = new PropertyPath(ThemeManager.IsTouchlineThemeProperty) } }
				};
				if(provideValueTarget.TargetObject is Setter)
					return multiBinding;
				return multiBinding.ProvideValue(serviceProvider);
			}
			return double.NaN;
		}
	}
}
