/*
 * Maps a selected designer model to the XRChart that contains its chart element, for one-way
 * bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Mvvm.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ChartElementSelectionModelToXRChartConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var multiModel = value as IMultiModel;
			// Any value that is not an IMultiModel, including null, yields null.
			if(multiModel == null)
				return null;
			var underlyingObject = multiModel.GetUnderlyingXRObject<object>();
			// With runs the lookup only when the underlying object is a ChartElement; for any
			// other object the result is null.
			return (underlyingObject as ChartElement).With(x => CommonUtils.FindChartContainer(x));
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
