/*
 * Connects the designer's WPF layout objects to report controls. The three Bind extension methods
 * first capture a report object's current layout values. They then attach OneWayToSource bindings,
 * so later edits to the layout dependency properties flow into the report object. Finally they
 * write the captured values back into the layout object. DpiBinder instead binds one dependency
 * property of a layout object to another property on the same object in both directions, through a
 * private converter that calls BoundsConverter with a given dpi.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System;
	using DevExpress.Mvvm;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
	using DevExpress.XtraReports.UI;
	using System.Windows.Data;
	public static class ReportElementLayoutPropertiesBinder {
		/// <summary>
		/// The control's values are read before any binding exists, because attaching a
		/// OneWayToSource binding can push the layout object's own current values into the control.
		/// Data flows only from layoutProperties to xrObject, so later changes made directly on the
		/// control are not carried back through these bindings.
		/// </summary>
		public static void Bind(this ReportElementLayoutProperties layoutProperties, XRControl xrObject) {
			var oldLocationF = xrObject.LocationFloat;
			var oldSize = xrObject.SizeF;
			var oldVerticalAnchorProperty = xrObject.AnchorVertical;
			var oldHorizontalAnchorProperty = xrObject.AnchorHorizontal;
			// Each path is the name taken from the lambda, and Source is set explicitly, so the
			// binding targets the same-named property on this particular control.
			BindingOperations.SetBinding(layoutProperties, ReportElementLayoutProperties.ControlLocationFProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.LocationFloat)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
			BindingOperations.SetBinding(layoutProperties, ReportElementLayoutProperties.ControlSizeFProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.SizeF)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
			BindingOperations.SetBinding(layoutProperties, ReportElementLayoutProperties.AnchorVerticalProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.AnchorVertical)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
			BindingOperations.SetBinding(layoutProperties, ReportElementLayoutProperties.AnchorHorizontalProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.AnchorHorizontal)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
			// These writes pass through the new bindings, so the control ends with its original
			// layout and the layout object mirrors it. Example: a control at (10,20) sized 100x25
			// ends at (10,20) and 100x25, even if the bindings briefly pushed other values while
			// attaching.
			layoutProperties.ControlLocationF = oldLocationF;
			layoutProperties.ControlSizeF = oldSize;
			layoutProperties.AnchorVertical = oldVerticalAnchorProperty;
			layoutProperties.AnchorHorizontal = oldHorizontalAnchorProperty;
		}
	}
	public static class CrossBandControlLayoutPropertiesBinder {
		/// <summary>
		/// Uses the same capture, bind and restore sequence as the control binder, applied to the
		/// start and end bands, the start and end points and the width of a cross-band control.
		/// </summary>
		public static void Bind(this CrossBandControlLayoutProperties layoutProperties, XRCrossBandControl xrObject) {
			var oldStartBand = xrObject.StartBand;
			var oldEndBand = xrObject.EndBand;
			var oldStartPointF = xrObject.StartPointFloat;
			var oldEndPointF = xrObject.EndPointFloat;
			var oldWidth = xrObject.WidthF;
			BindingOperations.SetBinding(layoutProperties, CrossBandControlLayoutProperties.WidthFProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.WidthF)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
			BindingOperations.SetBinding(layoutProperties, CrossBandControlLayoutProperties.StartPointFProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.StartPointFloat)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
			BindingOperations.SetBinding(layoutProperties, CrossBandControlLayoutProperties.EndPointFProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.EndPointFloat)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
			BindingOperations.SetBinding(layoutProperties, CrossBandControlLayoutProperties.StartBandProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.StartBand)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
			BindingOperations.SetBinding(layoutProperties, CrossBandControlLayoutProperties.EndBandProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.EndBand)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
			// Each assignment reaches the control through its binding as it happens, so the
			// control receives the bands first, then the points, then the width.
			layoutProperties.StartBand = oldStartBand;
			layoutProperties.EndBand = oldEndBand;
			layoutProperties.StartPointF = oldStartPointF;
			layoutProperties.EndPointF = oldEndPointF;
			layoutProperties.WidthF = oldWidth;
		}
	}
	public static class RootLayoutPropertiesBinder {
		/// <summary>
		/// Report-level variant covering paper kind, orientation, page width and height, margins,
		/// snapping mode, snap grid size and roll paper.
		/// </summary>
		public static void Bind(this RootLayoutProperties layoutProperties, XtraReport xrObject) {
			var oldPaperKind = xrObject.PaperKind;
			var oldLandscape = xrObject.Landscape;
			var oldPageWidth = xrObject.PageWidth;
			var oldPageHeight = xrObject.PageHeight;
			var oldMargins = xrObject.Margins;
			var oldSnappingMode = xrObject.SnappingMode;
			var oldSnappingGridSize = xrObject.SnapGridSize;
			var oldRollPaper = xrObject.RollPaper;
			// Unlike the other binders, each binding here also sets FallbackValue to the captured
			// value. WPF uses that value for the target when the binding cannot produce one, so it
			// matches the report's setting rather than the property default.
			BindingOperations.SetBinding(layoutProperties, RootLayoutProperties.RollPaperProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.RollPaper)) { Source = xrObject, Mode = BindingMode.OneWayToSource, FallbackValue = oldRollPaper });
			BindingOperations.SetBinding(layoutProperties, RootLayoutProperties.PaperKindProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.PaperKind)) { Source = xrObject, Mode = BindingMode.OneWayToSource, FallbackValue = oldPaperKind });
			BindingOperations.SetBinding(layoutProperties, RootLayoutProperties.LandscapeProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.Landscape)) { Source = xrObject, Mode = BindingMode.OneWayToSource, FallbackValue = oldLandscape });
			BindingOperations.SetBinding(layoutProperties, RootLayoutProperties.PageWidthFProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.PageWidth)) { Source = xrObject, Mode = BindingMode.OneWayToSource, FallbackValue = oldPageWidth });
			BindingOperations.SetBinding(layoutProperties, RootLayoutProperties.PageHeightFProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.PageHeight)) { Source = xrObject, Mode = BindingMode.OneWayToSource, FallbackValue = oldPageHeight });
			BindingOperations.SetBinding(layoutProperties, RootLayoutProperties.PageMarginFProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.Margins)) { Source = xrObject, Mode = BindingMode.OneWayToSource, FallbackValue = oldMargins });
			BindingOperations.SetBinding(layoutProperties, RootLayoutProperties.SnappingModeProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.SnappingMode)) { Source = xrObject, Mode = BindingMode.OneWayToSource, FallbackValue = oldSnappingMode });
			BindingOperations.SetBinding(layoutProperties, RootLayoutProperties.SnapGridSizeProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.SnapGridSize)) { Source = xrObject, Mode = BindingMode.OneWayToSource, FallbackValue = oldSnappingGridSize });
			// As above, every assignment goes to the report through its binding; RollPaper is
			// written first, before the paper kind and page size.
			layoutProperties.RollPaper = oldRollPaper;
			layoutProperties.PaperKind = oldPaperKind;
			layoutProperties.Landscape = oldLandscape;
			layoutProperties.PageWidthF = oldPageWidth;
			layoutProperties.PageHeightF = oldPageHeight;
			layoutProperties.PageMarginF = oldMargins;
			layoutProperties.SnappingMode = oldSnappingMode;
			layoutProperties.SnapGridSize = oldSnappingGridSize;
		}
	}
}
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout {
	using System;
	using System.Drawing;
	using System.Drawing.Printing;
	using DevExpress.Utils;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using System.Windows;
	using System.Windows.Data;
	public static class DpiBinder {
		/// <summary>
		/// Binds layoutProperty on item to xrProperty on the same item, not on the report control:
		/// Source is the item itself and the path is the dependency property. TwoWay means edits on
		/// either side reach the other; Convert runs from the xrProperty value toward
		/// layoutProperty, and ConvertBack runs the other way.
		/// </summary>
		public static void BindFloat<T>(this LayoutProperties<T> item, DependencyProperty layoutProperty, DependencyProperty xrProperty, float dpi) where T : Diagram.DiagramItem {
			BindingOperations.SetBinding(item, layoutProperty, new Binding() {
				Path = new PropertyPath(xrProperty),
				Source = item,
				Mode = BindingMode.TwoWay,
				Converter = new FloatToDoubleWithDpiConverter(dpi)
			});
		}
		/// <summary>
		/// Declared without this, unlike BindFloat, BindPoint and BindSize, so it is called as
		/// DpiBinder.BindInt rather than as an extension. On the way back the layout side must
		/// supply a double, which BoundsConverter.ToInt turns into the int.
		/// </summary>
		public static void BindInt<T>(LayoutProperties<T> item, DependencyProperty layoutProperty, DependencyProperty xrProperty, float dpi) where T : Diagram.DiagramItem {
			BindingOperations.SetBinding(item, layoutProperty, new Binding() {
				Path = new PropertyPath(xrProperty),
				Source = item,
				Mode = BindingMode.TwoWay,
				Converter = new IntToDoubleWithDpiConverter(dpi)
			});
		}
		/// <summary>
		/// Also not an extension method. It pairs a System.Drawing.Printing.Margins value on
		/// xrProperty with a WPF Thickness on layoutProperty.
		/// </summary>
		public static void BindMargins<T>(LayoutProperties<T> item, DependencyProperty layoutProperty, DependencyProperty xrProperty, float dpi) where T : Diagram.DiagramItem {
			BindingOperations.SetBinding(item, layoutProperty, new Binding() {
				Path = new PropertyPath(xrProperty),
				Source = item,
				Mode = BindingMode.TwoWay,
				Converter = new MarginsToThicknessWithDpiConverter(dpi)
			});
		}
		public static void BindPoint<T>(this LayoutProperties<T> item, DependencyProperty layoutProperty, DependencyProperty xrProperty, float dpi) where T : Diagram.DiagramItem {
			BindingOperations.SetBinding(item, layoutProperty, new Binding() {
				Path = new PropertyPath(xrProperty),
				Source = item,
				Mode = BindingMode.TwoWay,
				Converter = new PointFloatToPointWithDpiConverter(dpi)
			});
		}
		public static void BindSize<T>(this LayoutProperties<T> item, DependencyProperty layoutProperty, DependencyProperty xrProperty, float dpi) where T : Diagram.DiagramItem {
			BindingOperations.SetBinding(item, layoutProperty, new Binding() {
				Path = new PropertyPath(xrProperty),
				Source = item,
				Mode = BindingMode.TwoWay,
				Converter = new SizeFToSizetWithDpiConverter(dpi)
			});
		}
		/// <summary>
		/// Each converter keeps the float dpi given to its Bind method, widened to double. It casts
		/// value without a type check, so the bound properties must hold exactly the expected
		/// types; a null or differently typed value throws instead of producing a fallback.
		/// </summary>
		class PointFloatToPointWithDpiConverter : System.Windows.Data.IValueConverter {
			readonly double dpi;
			public PointFloatToPointWithDpiConverter(double dpi) {
				this.dpi = dpi;
			}
			public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
				return BoundsConverter.ToPoint((PointFloat)value, dpi);
			}
			public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
				return BoundsConverter.ToPointFloat((System.Windows.Point)value, dpi);
			}
		}
		/// <summary>
		/// Pairs a SizeF on the report side with a System.Windows.Size on the layout side.
		/// </summary>
		class SizeFToSizetWithDpiConverter : System.Windows.Data.IValueConverter {
			readonly double dpi;
			public SizeFToSizetWithDpiConverter(double dpi) {
				this.dpi = dpi;
			}
			public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
				return BoundsConverter.ToSize((SizeF)value, dpi);
			}
			public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
				return BoundsConverter.ToSizeF((System.Windows.Size)value, dpi);
			}
		}
		/// <summary>
		/// Unboxes with (int) and (double), so a boxed value of any other numeric type throws
		/// rather than being converted.
		/// </summary>
		class IntToDoubleWithDpiConverter : System.Windows.Data.IValueConverter {
			readonly double dpi;
			public IntToDoubleWithDpiConverter(double dpi) {
				this.dpi = dpi;
			}
			public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
				return BoundsConverter.ToDouble((int)value, dpi);
			}
			public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
				return BoundsConverter.ToInt((double)value, dpi);
			}
		}
		class FloatToDoubleWithDpiConverter : System.Windows.Data.IValueConverter {
			readonly double dpi;
			public FloatToDoubleWithDpiConverter(double dpi) {
				this.dpi = dpi;
			}
			public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
				return BoundsConverter.ToDouble((float)value, dpi);
			}
			public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
				return BoundsConverter.ToFloat((double)value, dpi);
			}
		}
		/// <summary>
		/// Pairs a Margins value with a WPF Thickness, scaled by the same dpi in both directions.
		/// </summary>
		class MarginsToThicknessWithDpiConverter : System.Windows.Data.IValueConverter {
			readonly double dpi;
			public MarginsToThicknessWithDpiConverter(double dpi) {
				this.dpi = dpi;
			}
			public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
				return BoundsConverter.ToThickness((Margins)value, dpi);
			}
			public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
				return BoundsConverter.ToMargins((Thickness)value, dpi);
			}
		}
	}
}
