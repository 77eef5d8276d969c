/*
 * Copies a service of type T from a provider into a container, replacing the container's
 * registration only when the provider supplies one; otherwise the container stays unchanged.
 */
using System;
using System.ComponentModel.Design;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public static class XpfReportServiceContainerExtensions {
        public static void OptionalReplaceService<T>(this IServiceContainer container, IServiceProvider provider) where T : class {
            T service = provider.GetService<T>();
            if(service != null)
                container.ReplaceService<T>(service);
        }
    }
}
