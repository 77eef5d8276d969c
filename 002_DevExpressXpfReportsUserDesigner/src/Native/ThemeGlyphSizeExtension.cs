/*
 * Picks a bar glyph size from the touch state of the element it is applied to: Large when touch is
 * enabled or a touchline theme is active, Small otherwise. In a style setter or on a dependency
 * property it produces a self-bound MultiBinding over the two ThemeManager properties, so the size
 * follows later theme changes. Anywhere else, or when the target service is missing, it returns
 * the default size.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ThemeGlyphSizeExtension : MarkupExtension {
		#region Nested
		class GlyphSizeConverter : IMultiValueConverter {
			object IMultiValueConverter.Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
				// Inputs that have not resolved count as not touch and give Small.
				if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
					return GlyphSize.Small;
				var isTouchEnabled = (bool)values[0];
				var isTouchTheme = (bool)values[1];
				return (isTouchEnabled || isTouchTheme) ? GlyphSize.Large : GlyphSize.Small;
			}
			object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
				throw new NotSupportedException();
			}
		}
		#endregion Nested

		public sealed override object ProvideValue(IServiceProvider serviceProvider) {
			var provideValueTarget = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));
			if(provideValueTarget == null)
				return GlyphSize.Default;

			if(provideValueTarget.TargetObject is Setter || provideValueTarget.TargetProperty is DependencyProperty) {
				var multiBinding = new MultiBinding { Converter = new GlyphSizeConverter(),
					Bindings = { new Binding { RelativeSource = RelativeSource.Self, Path = new PropertyPath(ThemeManager.IsTouchEnabledProperty) },
					new Binding { RelativeSource = RelativeSource.Self, Path = new PropertyPath(ThemeManager.IsTouchlineThemeProperty) } }
				};
				// A Setter takes the binding object itself and applies it to each styled element,
				// while a dependency property target needs the expression that ProvideValue
				// creates.
				if(provideValueTarget.TargetObject is Setter)
					return multiBinding;
				return multiBinding.ProvideValue(serviceProvider);
			}
			return GlyphSize.Default;
		}
	}
}
