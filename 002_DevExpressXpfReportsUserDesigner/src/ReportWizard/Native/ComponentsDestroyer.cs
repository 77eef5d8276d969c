/*
 * Removes the components of an XtraReport in three steps: each band's controls first, then the
 * bands, then the cross-band controls. Detail bands are kept, and so is any component marked as
 * inherited.
 */
using System.Collections;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    internal static class ComponentsDestroyer {
        public static void DestroyComponents(XtraReport report) {
            foreach(Band band in report.Bands)
                Destroy(band.Controls);
            Destroy(report.Bands);
            Destroy(report.CrossBandControls);
        }
        static void Destroy(XRControlCollectionBase controls) {
            // Walks a list copy, so removing items from controls does not change the sequence
            // being iterated.
            controls.Cast<XRControl>().ToList()
                .ForEach(x => {
                    if(!(x is DetailBand) && CanDestroyComponent(x))
                        ((IList)controls).Remove(x);
                });
        }
        static bool CanDestroyComponent(IComponent component) {
            InheritanceAttribute inheritanceAttribute = (InheritanceAttribute)TypeDescriptor.GetAttributes(component)[typeof(InheritanceAttribute)];
            // A component with no InheritanceAttribute counts as not inherited.
            return inheritanceAttribute == null || inheritanceAttribute.InheritanceLevel == InheritanceLevel.NotInherited;
        }
    }
}
