/*
 * Converts a band kind and a resize mode into the border thickness of a resize adorner for XAML
 * multi-bindings. ProvideValue returns the converter itself, so it can be used inline as a markup
 * extension.
 */
using ResizeMode = DevExpress.Diagram.Core.ResizeMode;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Data.Helpers;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class BandKindResizeModeToAdornerThicknessConverter : MarkupExtension, IMultiValueConverter {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		object IMultiValueConverter.Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// If either binding source hasn't resolved yet, this returns a zero thickness instead
			// of casting UnsetValue, which would throw.
			if(values.Any(x => x == DependencyProperty.UnsetValue))
				return default(Thickness);
			// A vertical band resized horizontally gets a 2-unit border on all four sides; every
			// other combination gets only a 2-unit bottom edge.
			if(((BandKind)values[0]).IsVerticalBand() && (ResizeMode)values[1] == ResizeMode.Horizontal)
				return new Thickness(2);
			return new Thickness(0, 0, 0, 2);
		}
		object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
