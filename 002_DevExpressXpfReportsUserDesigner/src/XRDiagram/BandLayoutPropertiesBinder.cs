/*
 * Seeds a band's layout properties with the band's current height and then binds
 * BandLayoutProperties.BandHeightF back to the band's HeightF, so height edits made through the
 * layout properties flow into the band.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Data;
using DevExpress.Mvvm;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public static class BandLayoutPropertiesBinder {
        public static void Bind(this BandLayoutProperties layoutProperties, Band xrObject) {
            float defaultValue = xrObject.HeightF;
            // For a VerticalBandsContainer, 21 is converted at the band's Dpi and added to
            // HeightF.
            if(xrObject is VerticalBandsContainer)
                defaultValue += BoundsConverter.ToFloat(21d, xrObject.Dpi);
            BindingOperations.SetBinding(layoutProperties, BandLayoutProperties.BandHeightFProperty, new Binding(BindableBase.GetPropertyName<float>(() => xrObject.HeightF)) { Source = xrObject, Mode = BindingMode.OneWayToSource, FallbackValue = defaultValue });
            // The binding only writes toward the band, so the starting value is assigned here
            // explicitly, and assigning it also pushes it through the binding.
            layoutProperties.BandHeightF = defaultValue;
        }
    }
}
