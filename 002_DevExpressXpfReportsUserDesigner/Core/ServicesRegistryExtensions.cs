// The designer's lookup of its report wizard hook in a services registry, which 002's wizard control and
// creation controller call (services.GetWizardCustomizationService()) but the copy lacks.
using System.Collections.Generic;
using DevExpress.Xpf.DataAccess.DataSourceWizard;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard {
    public static class ReportWizardServicesRegistryExtensions {
        public static IWizardCustomizationService GetWizardCustomizationService(this IEnumerable<EntryBase> services) {
            return services.GetCustomizationService<IWizardCustomizationService>();
        }
    }
}
