/*
 * Extension methods over a wizard service registry, a sequence of EntryBase registrations, that
 * look up services and return rewritten copies of the registry. Both replace methods copy the
 * input into a new list and treat null as empty. The caller's sequence is not changed, so the
 * returned list must be used instead.
 */
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.DataAccess.DataSourceWizard.Native;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    public static class EnumerableEntryExtensions {
        public static T GetCustomizationService<T>(this IEnumerable<EntryBase> registrations) {
            return registrations.GetInstance<T>();
        }

        public static IWizardCustomizationService GetWizardCustomizationService(this IEnumerable<EntryBase> registrations) {
            return registrations.GetCustomizationService<IWizardCustomizationService>();
        }

        public static DataComponentCreator GetDataComponentCreator(this IEnumerable<EntryBase> registrations) {
            return registrations.GetInstance<DataComponentCreator>();
        }
        public static IEnumerable<EntryBase> ReplaceDataSourceCustomizationService(this IEnumerable<EntryBase> servicesRegistry, System.Func<IDataSourceWizardCustomizationService, IDataSourceWizardCustomizationService> getNewService) {
            var registrations = new List<EntryBase>(servicesRegistry ?? Enumerable.Empty<EntryBase>());
            // Matches the first entry whose service type is the interface or derives from it; only
            // that one entry is removed.
            var entry = registrations.FirstOrDefault(x => typeof(IDataSourceWizardCustomizationService).IsAssignableFrom(x.ServiceType));
            if(entry != null)
                registrations.Remove(entry);
            // The old service instance, or null when no entry matched, is passed to getNewService
            // so the new service can wrap it. The replacement is added at the end in every case,
            // so with at most one matching entry in the input, the result holds exactly one.
            var instance = getNewService(entry.With(x => x.GetInstance<IDataSourceWizardCustomizationService>()));
            registrations.Add(new InstanceEntry { ServiceType = typeof(IDataSourceWizardCustomizationService), Instance = instance });
            return registrations;
        }


        public static IEnumerable<EntryBase> OptionallyReplaceDBSchemaProviderInstance(this IEnumerable<EntryBase> servicesRegistry) {
            var registrations = new List<EntryBase>(servicesRegistry ?? Enumerable.Empty<EntryBase>());
            var entry = registrations.FirstOrDefault(x => x.ServiceType == typeof(IDBSchemaProviderEx));
            // Only a type registration is converted. Its instance is resolved once here and
            // registered as an instance entry; an entry of any other kind stays as it is.
            var typeDBSchemaProviderEntry = entry as TypeEntry;
            if(typeDBSchemaProviderEntry != null) {
                var instance = entry.GetInstance<IDBSchemaProviderEx>();
                registrations.Remove(entry);
                registrations.Add(new InstanceEntry { ServiceType = typeof(IDBSchemaProviderEx), Instance = instance });
            }

            return registrations;
        }
    }
}
