/*
 * Gives report components design-time sites that share one DesignerHost, which keeps the list of
 * registered components, checks and generates names, serves designer services and counts open
 * transactions. EnableDesignMode for a report creates the host, then sites and registers the
 * report first. The component overload reuses that host, but a component joins the host's list
 * only when OnAddToDesignerHost runs, which Add on the host's container does. Renames go through
 * the site's Name setter, which validates against the host, then notifies the change service and
 * NameOwner. DoWithDesignMode and DoWithRuntimeProperties swap a site or the design-mode flag and
 * put it back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    /// <summary>The designer's change service: the IComponentChangeService the report items notify, which the designer can lock and attach to its surface.</summary>
    public interface IReportDesignerComponentChangeService : IComponentChangeService {
        void Lock();
        void Unlock();
        void Attach(XRDiagramControl diagram);
        /// <summary>
        /// Called by DesignSite.Name after the new name is stored; oldName is null when the
        /// component had no name before.
        /// </summary>
        void OnComponentRename(object component, string oldName, string newName);
    }
}
namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions {
    /// <summary>
    /// The site a report component gets while the designer edits it: names the component inside the
    /// designer host, hands out the host's services and maps the component to its diagram item.
    /// </summary>
    public class DesignSite : ISite {
        readonly IComponent component;
        readonly DesignerHost designerHost;
        /// <summary>
        /// May be null (ComponentContainer.Add passes null), and DiagramItem then returns null
        /// instead of calling it.
        /// </summary>
        readonly Func<IComponent, DiagramItem> getDiagramItem;
        /// <summary>
        /// True from construction; only DoWithRuntimeProperties clears it, and it sets it back
        /// afterwards.
        /// </summary>
        bool designMode = true;
        /// <summary>
        /// Null until a name comes from the previous site, the Name setter or OnAddToDesignerHost.
        /// </summary>
        string name;
        /// <summary>
        /// Reads component.Site before the caller assigns this new site, so a component that is
        /// sited again keeps its earlier name.
        /// </summary>
        public DesignSite(IComponent component, bool componentIsNew, DesignerHost designerHost, Func<IComponent, DiagramItem> getDiagramItem) {
            this.component = component;
            this.designerHost = designerHost;
            this.getDiagramItem = getDiagramItem;
            ComponentIsNew = componentIsNew;
            name = component.Site != null ? component.Site.Name : null;
        }
        public bool ComponentIsNew { get; private set; }
        /// <summary>Receives the new name whenever the site is renamed, so the item shows it.</summary>
        public Action<string> NameOwner { get; set; }
        /// <summary>
        /// Looked up on every read, so it follows whatever diagram item the delegate currently maps
        /// the component to.
        /// </summary>
        public DiagramItem DiagramItem { get { return getDiagramItem == null ? null : getDiagramItem(component); } }
        public IComponent Component { get { return component; } }
        public IContainer Container { get { return designerHost.Container; } }
        public bool DesignMode { get { return designMode; } }
        public string Name {
            get { return name; }
            // An unchanged name returns early. This matters because ValidateName passes no
            // component, so the component's own current name would count as taken. Validation runs
            // before the assignment, so a rejected name throws and leaves the old name in place.
            set {
                if(name == value)
                    return;
                designerHost.ValidateName(value);
                string oldName = name;
                name = value;
                // The change service gets the old name, which is null on a first naming. NameOwner
                // is called only when it has been set.
                designerHost.ChangeService.OnComponentRename(component, oldName, value);
                NameOwner.Do(x => x(value));
            }
        }
        /// <summary>The component's name in the report (the site's Name).</summary>
        public string ControlName { get { return Name; } }
        /// <summary>
        /// Every service request is answered by the host; the site keeps no services of its own.
        /// </summary>
        public object GetService(Type serviceType) {
            return designerHost.GetService(serviceType);
        }
        /// <summary>
        /// A name is generated only when none exists, for example "xtraReport1" for an XtraReport.
        /// The host skips a component it already holds, so a second call neither adds it again nor
        /// raises events.
        /// </summary>
        public void OnAddToDesignerHost() {
            if(string.IsNullOrEmpty(name))
                name = designerHost.CreateValidName(component);
            designerHost.AddComponent(component);
        }
        /// <summary>
        /// Only unregisters the component; the site and its name stay on the component.
        /// </summary>
        public void OnRemoveFromDesignerHost() {
            designerHost.RemoveComponent(component);
        }

        /// <summary>Sites the report in a new designer host and returns that host.</summary>
        public static IReportDesignerHost EnableDesignMode(XtraReport report, Func<IComponent, DiagramItem> getDiagramItem) {
            // Each call builds a new host. The report is sited with componentIsNew false and
            // registered at once, so it is the first entry in the host's list.
            var host = new DesignerHost(report);
            report.Site = new DesignSite(report, false, host, getDiagramItem);
            ((DesignSite)report.Site).OnAddToDesignerHost();
            return host;
        }
        /// <summary>Sites a component of the report in the report's designer host (once).</summary>
        public static void EnableDesignMode(IComponent component, bool componentIsNew, IReportDesignerHost designerHost, Func<IComponent, DiagramItem> getDiagramItem) {
            // A component that already has a design site keeps it, with its name and diagram
            // lookup.
            if(component.Site is DesignSite)
                return;
            // The host must be a DesignerHost, or the cast throws. The component is sited here but
            // not registered in the host's list.
            var host = (DesignerHost)designerHost;
            component.Site = component is XRControl
                ? new XRControlDesignSite(component, componentIsNew, host, getDiagramItem)
                : new DesignSite(component, componentIsNew, host, getDiagramItem);
        }
        /// <summary>Runs the action on the report while it is sited for design; the report's own site is put back afterwards.</summary>
        public static void DoWithDesignMode(XtraReport report, Action<XtraReport> action, Func<IComponent, DiagramItem> getDiagramItem) {
            // The report is already in design mode, so it runs with its current site and nothing
            // is restored.
            if(report.Site is DesignSite) {
                action(report);
                return;
            }
            // The old site is restored in finally even if the action throws, and the temporary
            // host is dropped.
            ISite oldSite = report.Site;
            try {
                EnableDesignMode(report, getDiagramItem);
                action(report);
            } finally {
                report.Site = oldSite;
            }
        }
        /// <summary>Runs the action with the components' sites out of design mode, so their run-time property values are used.</summary>
        public static void DoWithRuntimeProperties(IEnumerable<IComponent> components, Action<IEnumerable<IComponent>> action) {
            // Only sites still in design mode are collected, so a nested call restores only the
            // sites it changed itself. ToList is needed: a lazy query filtered on designMode would
            // find nothing once the flags are cleared.
            var sites = components.Select(x => x.Site).OfType<DesignSite>().Where(x => x.designMode).ToList();
            sites.ForEach(x => x.designMode = false);
            try {
                action(components);
            } finally {
                sites.ForEach(x => x.designMode = true);
            }
        }

        /// <summary>The designer host over the report's components: names, services, change notifications.</summary>
        public class DesignerHost : IReportDesignerHost {
            /// <summary>
            /// Components in the order they were registered.
            /// </summary>
            readonly List<IComponent> components = new List<IComponent>();
            readonly ServiceContainer services = new ServiceContainer();
            readonly ComponentChangeService changeService = new ComponentChangeService();
            readonly ComponentContainer container;
            /// <summary>
            /// Raised by CreateTransaction and lowered by each HostTransaction commit or cancel;
            /// InTransaction is true while it is above zero.
            /// </summary>
            int transactionCount;
            public DesignerHost(XtraReport rootComponent) {
                RootComponent = rootComponent;
                // The container needs the host, so it is built after RootComponent is set.
                container = new ComponentContainer(this);
            }
            public IReportDesignerComponentChangeService ChangeService { get { return changeService; } }
            public IContainer Container { get { return container; } }
            public IComponent RootComponent { get; private set; }
            public string RootComponentClassName { get { return RootComponent.GetType().FullName; } }
            public bool InTransaction { get { return transactionCount > 0; } }
            public bool Loading { get { return false; } }
            /// <summary>
            /// Holds the last description passed to CreateTransaction and is not cleared when that
            /// transaction ends.
            /// </summary>
            public string TransactionDescription { get; private set; }
            public event EventHandler<ComponentCollectionChangedEventArgs> ComponentsCollectionChanged;

            /// <summary>
            /// A component already in the list raises nothing. For a new one, the adding and added
            /// notifications bracket the list change, and the collection event follows.
            /// </summary>
            internal void AddComponent(IComponent component) {
                if(components.Contains(component))
                    return;
                changeService.OnComponentAdding(component);
                components.Add(component);
                changeService.OnComponentAdded(component);
                ComponentsCollectionChanged.Do(x => x(this, new ComponentCollectionChangedEventArgs(component, CollectionChangedAction.Add)));
            }
            /// <summary>
            /// A component that is not in the list raises nothing, which mirrors AddComponent.
            /// </summary>
            internal void RemoveComponent(IComponent component) {
                if(!components.Contains(component))
                    return;
                changeService.OnComponentRemoving(component);
                components.Remove(component);
                changeService.OnComponentRemoved(component);
                ComponentsCollectionChanged.Do(x => x(this, new ComponentCollectionChangedEventArgs(component, CollectionChangedAction.Remove)));
            }

            /// <summary>
            /// A name needs a letter or '_' first and only letters, digits and '_' after it. It
            /// must also differ, ignoring case, from every other component's site name. For
            /// example, "1label" fails, and "Label1" fails while another component is named
            /// "label1". The component passed in is left out of the comparison, and null leaves out
            /// nothing.
            /// </summary>
            public bool IsValidName(IComponent component, string name) {
                if(string.IsNullOrEmpty(name) || !(char.IsLetter(name[0]) || name[0] == '_') || !name.All(c => char.IsLetterOrDigit(c) || c == '_'))
                    return false;
                return !components.Any(x => x != component && x.Site != null && string.Equals(x.Site.Name, name, StringComparison.OrdinalIgnoreCase));
            }
            public void ValidateName(string name) {
                if(!IsValidName(null, name))
                    throw new ArgumentException(string.Format("The name '{0}' is invalid or already used.", name));
            }
            /// <summary>
            /// The component's runtime type gives the base name, not a declared type.
            /// </summary>
            public string CreateValidName(IComponent component) { return CreateValidName(component.GetType()); }
            /// <summary>
            /// Lowers the first letter of the type name and counts up from 1 until a free name is
            /// found. For example, with xRLabel1 taken, XRLabel gives "xRLabel2".
            /// </summary>
            public string CreateValidName(Type type) {
                string baseName = char.ToLowerInvariant(type.Name[0]) + type.Name.Substring(1);
                for(int i = 1; ; i++) {
                    string name = baseName + i;
                    if(IsValidName(null, name))
                        return name;
                }
            }

            /// <summary>
            /// The host, its container and its change service are answered before the service
            /// container, so services added under these types are never returned.
            /// </summary>
            public object GetService(Type serviceType) {
                if(serviceType == typeof(IDesignerHost) || serviceType == typeof(IReportDesignerHost) || serviceType == typeof(IServiceContainer))
                    return this;
                if(serviceType == typeof(IContainer))
                    return container;
                if(serviceType == typeof(IComponentChangeService) || serviceType == typeof(IReportDesignerComponentChangeService))
                    return changeService;
                return services.GetService(serviceType);
            }
            public void AddService(Type serviceType, object serviceInstance) { services.AddService(serviceType, serviceInstance); }
            public void AddService(Type serviceType, object serviceInstance, bool promote) { services.AddService(serviceType, serviceInstance, promote); }
            public void AddService(Type serviceType, ServiceCreatorCallback callback) { services.AddService(serviceType, callback); }
            public void AddService(Type serviceType, ServiceCreatorCallback callback, bool promote) { services.AddService(serviceType, callback, promote); }
            public void RemoveService(Type serviceType) { services.RemoveService(serviceType); }
            public void RemoveService(Type serviceType, bool promote) { services.RemoveService(serviceType, promote); }

            public IComponent CreateComponent(Type componentClass) { return CreateComponent(componentClass, null); }
            /// <summary>
            /// The type needs a public parameterless constructor. Adding the component to the
            /// container sites and registers it, and a null name is replaced by a generated one.
            /// </summary>
            public IComponent CreateComponent(Type componentClass, string name) {
                var component = (IComponent)Activator.CreateInstance(componentClass);
                container.Add(component, name);
                return component;
            }
            /// <summary>
            /// The component is unregistered before it is disposed; its site is not cleared.
            /// </summary>
            public void DestroyComponent(IComponent component) {
                container.Remove(component);
                component.Dispose();
            }
            public DesignerTransaction CreateTransaction() { return CreateTransaction(null); }
            /// <summary>
            /// Each call raises the open count by one, so nested transactions keep InTransaction
            /// true until every one of them commits or cancels.
            /// </summary>
            public DesignerTransaction CreateTransaction(string description) {
                TransactionDescription = description;
                transactionCount++;
                return new HostTransaction(this, description);
            }
            /// <summary>
            /// No designers are provided; callers get null for every component.
            /// </summary>
            public IDesigner GetDesigner(IComponent component) { return null; }
            public Type GetType(string typeName) { return Type.GetType(typeName); }
            public void Activate() { }
#pragma warning disable 0067
            public event EventHandler Activated;
            public event EventHandler Deactivated;
            public event EventHandler LoadComplete;
            public event DesignerTransactionCloseEventHandler TransactionClosed;
            public event DesignerTransactionCloseEventHandler TransactionClosing;
            public event EventHandler TransactionOpened;
            public event EventHandler TransactionOpening;
#pragma warning restore 0067

            /// <summary>
            /// Commit and cancel both lower the host's open-transaction count.
            /// </summary>
            sealed class HostTransaction : DesignerTransaction {
                readonly DesignerHost host;
                public HostTransaction(DesignerHost host, string description) : base(description) { this.host = host; }
                protected override void OnCommit() { host.transactionCount--; }
                protected override void OnCancel() { host.transactionCount--; }
            }
            sealed class ComponentContainer : IContainer {
                readonly DesignerHost host;
                public ComponentContainer(DesignerHost host) { this.host = host; }
                /// <summary>
                /// Returns a new snapshot array on each read, so later changes to the host's list
                /// do not show in it.
                /// </summary>
                public ComponentCollection Components { get { return new ComponentCollection(host.components.ToArray()); } }
                public void Add(IComponent component) { Add(component, null); }
                /// <summary>
                /// An existing DesignSite is reused. Otherwise a new site is made with
                /// componentIsNew true and no diagram lookup. An explicit name goes through the
                /// validating Name setter, so an invalid or taken name throws before the component
                /// is registered.
                /// </summary>
                public void Add(IComponent component, string name) {
                    var site = component.Site as DesignSite ?? new DesignSite(component, true, host, null);
                    component.Site = site;
                    if(!string.IsNullOrEmpty(name))
                        site.Name = name;
                    site.OnAddToDesignerHost();
                }
                /// <summary>
                /// Only unregisters the component; it is neither unsited nor disposed.
                /// </summary>
                public void Remove(IComponent component) { host.RemoveComponent(component); }
                public void Dispose() { }
            }
        }
    }
}
