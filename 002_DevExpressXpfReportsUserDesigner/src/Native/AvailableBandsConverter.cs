/*
 * Lists the report bands that every selected cross-band control may use, for binding in the
 * designer. Subclasses decide for each band and control through IsValidIndex.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.Diagram.Core.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

// ReSharper disable once CheckNamespace
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public abstract class AvailableBandsConverter : IMultiValueConverter {
		#region Implementation of IMultiValueConverter
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			// Expects the report diagram item first and the selection's IMultiModel second. Null
			// is returned if either is missing or if no cross-band control is selected.
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue)) {
				return null;
			}
			// The query is deferred, so it walks the selection again for the Any check and for
			// each band's All check.
			IEnumerable<XRCrossBandControl> selectedCrossBands = ((IMultiModel)values[1]).GetAllUnderlyingItems().OfType<XRCrossBandControlDiagramItem>().Select(x => x.XRObject);
			if(!selectedCrossBands.Any()) {
				return null;
			}
			return ((XtraReportDiagramItem)values[0]).XRObject.AllBands.Where(x => IsValidBand(selectedCrossBands, x)).ToList();
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		#endregion
		bool IsValidBand(IEnumerable<XRCrossBandControl> crossBandControls, Band band) {
			return crossBandControls.All(x => IsValidIndex(band, x));
		}
		protected abstract bool IsValidIndex(Band band, XRCrossBandControl cbControl);
	}
}
