/*
 * Scans this assembly by reflection for every type that is neither abstract nor an open generic
 * and that implements IMetadataProvider<T>, then records that type under its T in a static map
 * that MetadataProviders exposes read-only. The map stays empty until RegisterMetadata runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm.DataAnnotations;

namespace DevExpress.Xpf.Reports.UserDesigner.PropertyGrid {
    /// <summary>
    /// The property grid's metadata: AssemblyInitializer registers, once, the metadata providers of
    /// this assembly (Native/Metadata) by the type each describes.
    /// </summary>
    static class ReportDesignerPropertyGridControl {
        static readonly Dictionary<Type, Type> metadataProviders = new Dictionary<Type, Type>();
        public static IReadOnlyDictionary<Type, Type> MetadataProviders { get { return metadataProviders; } }
        public static void RegisterMetadata() {
            var providers = typeof(ReportDesignerPropertyGridControl).Assembly.GetTypes()
                .Where(x => !x.IsAbstract && !x.IsGenericTypeDefinition)
                .SelectMany(x => x.GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IMetadataProvider<>)), (x, i) => new { Provider = x, Target = i.GetGenericArguments()[0] });
            // A later entry for the same target overwrites the earlier one, so calling
            // RegisterMetadata again adds no duplicates.
            foreach(var entry in providers)
                metadataProviders[entry.Target] = entry.Provider;
        }
    }
}
