/*
 * Links a diagram item to the report component it edits. It exposes the component's site name as
 * an editable "Name" property and forwards attach and detach to the component's DesignSite.
 * InitializeCore wires ControlName to the site in both directions. NameOwner lets the site push
 * names in, and a OneWayToSource binding writes ControlName back to Site.Name.
 * InitializeXRObjectIfNeeded enables design mode with a resolver that maps components back to
 * diagram items. NamePropertyDescriptor wraps ControlName so that renames go through the designer
 * host's validation and change notifications, and then refresh the report's data sources.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Data.Utils;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Services;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.TypeConventer;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public abstract class XRComponentDiagramItemBase : XRObjectDiagramItem, IReportExplorerItem, IXRComponentDiagramItem {
        public static readonly DependencyProperty ControlNameProperty;
        static XRComponentDiagramItemBase() {
            // The change callback raises PropertyChanged so that plain INotifyPropertyChanged
            // listeners also see renames.
            DependencyPropertyRegistrator<XRComponentDiagramItemBase>.New()
                .Register(d => d.ControlName, out ControlNameProperty, "", d => {
                    d.RaisePropertyChanged(() => d.ControlName);
                })
                ;
        }
        protected override void OnAttachItem() {
            DesignSite.OnAddToDesignerHost();
        }
        protected override void OnDetachItem() {
            DesignSite.OnRemoveFromDesignerHost();
        }
        /// <summary>
        /// The cast requires every wrapped component's site to be a DesignSite; InitializeCore
        /// checks that it is not null.
        /// </summary>
        protected DesignSite DesignSite { get { return (DesignSite)XRObject.Site; } }
        public IComponent XRObject { get { return (IComponent)base.XRObject; } }
        
        public virtual bool HasDataBindings { get { return false; } }
        [DevExpress.XtraReports.SRCategory(ReportStringId.CatData)]
        [DisplayName("Name")]
        [ParenthesizePropertyName(true)]
        public string ControlName {
            get { return (string)GetValue(ControlNameProperty); }
            set { SetValue(ControlNameProperty, value); }
        }
        public XtraReportDiagramItem Report { get { return ((XtraReportDiagramItem)ModelOwner); } }
        string IReportExplorerItem.TypeString { get { return DefaultNameHelper.GetDisplayName(XRObject); } }
        /// <summary>
        /// DeleteCommand acts on the diagram selection, so the item is selected first. Nothing
        /// happens without a designer or when the command cannot run.
        /// </summary>
        void IReportExplorerItem.Delete() {
            var diagram = GetDiagram(this);
            diagram.SelectItem(this);
            var designer = ReportDesigner.GetDesigner(diagram);
            if(designer != null) {
                var deleteCommand = designer.ActualCommands.DeleteCommand;
                if(deleteCommand.CanExecute(null))
                    deleteCommand.Execute(null);
            }
        }
        public virtual ImageSource Icon {
            get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/Component.png", "Images/SVG/Controls/XRControl.svg"); }
        }
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // Refreshes Icon once the template exists, so that derived icons are picked up by the
            // visual tree.
            this.RaisePropertyChanged(() => Icon);
        }
        protected override void InitializeCore() {
            base.InitializeCore();
            if(DesignSite == null)
                throw new InvalidOperationException();
            // Lets the site assign a name back into ControlName, which the binding below then
            // carries on to Site.Name.
            DesignSite.NameOwner = x => ControlName = x;
            var siteName = XRObject.Site.Name;
            var defaultName = BindableBase.GetPropertyName(() => XRObject.Site.Name);
            // OneWayToSource makes ControlName the writer and Site.Name the target. FallbackValue
            // keeps the original name if the path cannot be resolved.
            var rebindBinding = new Binding(defaultName) {
                Source = XRObject.Site,
                Mode = BindingMode.OneWayToSource,
                FallbackValue = siteName
            };
            SetBinding(ControlNameProperty, rebindBinding);
            // Seeds ControlName after the binding exists, so the initial value also passes through
            // it to the site.
            ControlName = siteName;
        }
        protected override void InitializeXRObjectIfNeeded() {
            base.InitializeXRObjectIfNeeded();  
            // The resolver returns the report diagram item for the XtraReport itself and the
            // factory model for any other component. The factory's IsNew flag tells design mode
            // whether the component was just created.
            DesignSite.EnableDesignMode(XRObject, Report.Factory.IsNew(XRObject), Report.DesignerHost, c => c is XtraReport ? (DiagramItem)Report : Report.Factory.GetModel(c));
        }
        /// <summary>
        /// Editable property lists are cached per component type, so items wrapping the same
        /// control type share one list.
        /// </summary>
        protected override object EditablePropertiesCacheKey { get { return XRObject.GetType(); } }
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            var editableProperties = base.GetEditableProperties();
            var controlNamePropertyDescriptor = DependencyPropertyDescriptor.FromProperty(ControlNameProperty, typeof(XRComponentDiagramItemBase));
            var namePropertyDescriptor = new NamePropertyDescriptor(controlNamePropertyDescriptor);
            // Replaces the raw ControlName descriptor with the wrapper that raises designer
            // notifications.
            return DiagramItemPropertyHelper.InjectProperty(editableProperties, namePropertyDescriptor, null, true);
        }
    }
    /// <summary>
    /// Publishes ControlName under the name "Name" and forces it browsable, adding designer-host
    /// bookkeeping around every write.
    /// </summary>
    class NamePropertyDescriptor : DevExpress.Diagram.Core.Native.PropertyDescriptorWrapper {
        public NamePropertyDescriptor(PropertyDescriptor baseDescriptor)
            : base(baseDescriptor) {
        }
        public override string Name { get { return "Name"; } }
        public override AttributeCollection Attributes {
            get {
                return AttributeCollection.FromExisting(base.Attributes, new Attribute[]
                {
                    BrowsableAttribute.Yes
                });
            } }
        public override void SetValue(object component, object value) {
            var cmp = GetComponent(component);
            // The old site name is captured before the write, because the binding changes
            // Site.Name during base.SetValue.
            var oldValue = cmp.Site.Name;
            var designerHost = GetDesignerHost(cmp);
            // Changing is announced and the new name validated before the value is written.
            // Without a designer host, both steps are skipped.
            designerHost.Do(x => {
                x.ChangeService.OnComponentChanging(cmp, this);
                x.ValidateName(value as string);
            });
            base.SetValue(component, value);
            designerHost.Do(x => {
                // Reads the name back from the site, so the rename event reports what the site
                // actually holds after the binding update.
                x.ChangeService.OnComponentRename(cmp, oldValue, cmp.Site.Name);
                x.ChangeService.OnComponentChanged(cmp, this, oldValue, value);
            });
            (component as DiagramItem).Do<DiagramItem>(x => {
                // Data source lists may show component names, so the owning report model refreshes
                // them after a rename.
                XtraReportDiagramItem.GetReportModel(x).Do(y => {
                    y.UpdateDataSources();
                });
            });
        }
        static IComponent GetComponent(object component) {
            // Tries the report item's component first, then a component item's, and finally treats
            // the argument itself as an IComponent.
            return ((component as XtraReportDiagramItem).With(x => x.XRObject) as IComponent) ??
                ((component as XRComponentDiagramItemBase).With(x => x.XRObject)) ?? (component as IComponent);
        }
        static IReportDesignerHost GetDesignerHost(IComponent component) {
            if(component == null) return null;
            // Returns null when the site is null or offers no IReportDesignerHost.
            return component.Site.With(x => x.GetService<IReportDesignerHost>());
        }
    }
}
