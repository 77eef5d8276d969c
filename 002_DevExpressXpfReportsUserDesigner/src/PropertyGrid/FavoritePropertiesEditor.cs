/*
 * Lets the user pick favorite properties for each control type in a report. Setting ReportModel
 * collects the designer host's components keyed by their favorite-property component type,
 * publishes them as AvailableControls and preselects the type of the current selection. Each
 * selected type gets a PropertyPresenter, built once from a temporary multi-model over one diagram
 * item and then cached. Save writes every cached presenter's choice into the DescriptionSet,
 * persists it, resets the favorite property service and clears the diagram's property caches so
 * the property views rebuild.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports.Extensions;
using DevExpress.XtraReports.FavoriteProperties;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;

namespace DevExpress.Xpf.Reports.UserDesigner.PropertyGrid {
    public class FavoritePropertiesEditor : Control<FavoritePropertiesEditor> {

        public static readonly DependencyProperty SelectedControlsProperty;
        public static readonly DependencyProperty ReportModelProperty;
        public XtraReportDiagramItem ReportModel {
            get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
            set { SetValue(ReportModelProperty, value); }
        }

        public static readonly DependencyProperty AvailableControlsProperty;
        public static readonly DependencyPropertyKey AvailableControlsPropertyKey;
        public static readonly DependencyPropertyKey AvailablePropertiesPropertyKey;
        public static readonly DependencyProperty AvailablePropertiesProperty;
        public IEnumerable<ControlTypeData> AvailableControls {
            get { return (IEnumerable<ControlTypeData>)GetValue(AvailableControlsProperty); }
            private set { SetValue(AvailableControlsPropertyKey, value); }
        }
        public IEnumerable<PropertyPresenter> AvailableProperties {
            get { return (IEnumerable<PropertyPresenter>)GetValue(AvailablePropertiesProperty); }
            private set { SetValue(AvailablePropertiesPropertyKey, value); }
        }

        public List<object> SelectedControls {
            get { return (List<object>)GetValue(SelectedControlsProperty); }
            set { SetValue(SelectedControlsProperty, value); }
        }

        public ICommand SaveCommand { get; private set; }

        /// <summary>
        /// Loaded in the constructor; when loading fails it starts as an empty set, so a type
        /// without stored properties simply has no entry.
        /// </summary>
        DescriptionSet FavoritePropertySet { get; set; }

        /// <summary>
        /// Attached to the diagram only while a presenter's multi-model is being built; for the
        /// report item or an XRControlDiagramItem it sets CacheKey to null, and other items keep
        /// their key.
        /// </summary>
        readonly EventHandler<DiagramCustomGetEditableItemPropertiesCacheKeyEventArgs> getCustomKey;

        static FavoritePropertiesEditor() {
            DependencyPropertyRegistrator<FavoritePropertiesEditor>.New()
                .Register(d => d.ReportModel, out ReportModelProperty, null, d => d.OnReportModelChanged())
                .Register(d => d.SelectedControls, out SelectedControlsProperty, null, d => d.OnSelectedControlsChanged())
                .RegisterReadOnly(d => d.AvailableControls, out AvailableControlsPropertyKey, out AvailableControlsProperty, null)
                .RegisterReadOnly(d => d.AvailableProperties, out AvailablePropertiesPropertyKey, out AvailablePropertiesProperty, null);
        }

        /// <summary>
        /// One diagram item per component type; when several components share a type, the last one
        /// collected wins.
        /// </summary>
        readonly Dictionary<Type, IXRDiagramItem> components = new Dictionary<Type, IXRDiagramItem>();
        /// <summary>
        /// Presenters are built lazily on first selection of a type and reused afterwards.
        /// </summary>
        readonly Dictionary<Type, PropertyPresenter> presenters = new Dictionary<Type, PropertyPresenter>();

        public FavoritePropertiesEditor() {
            DescriptionSet temp;
            if(!FavoritePropertyExtension.Instance.TryLoadProperties(out temp)) {
                temp = new DescriptionSet();
            }
            FavoritePropertySet = temp;
            // The command can run only while a ReportModel is set, which Save relies on when it
            // dereferences ReportModel.
            SaveCommand = DelegateCommandFactory.Create(Save, () => ReportModel != null);
            this.getCustomKey = (s, e) => {
                IXRDiagramItem item = e.Item == ReportModel ? (IXRDiagramItem)ReportModel : e.Item as XRControlDiagramItem;
                if(item != null)
                    e.CacheKey = null;
            };
        }

        void Save() {
            foreach(PropertyPresenter presenter in presenters.Values) {
                FavoritePropertySet.SetProperties(presenter.ComponentType.Name, presenter.GetProperties(true));
            }
            FavoritePropertyExtension.Instance.SaveProperties(FavoritePropertySet);
            // The service is looked up through the report component's site; when none is found,
            // the reset step is skipped.
            var service = ((Component)ReportModel.XRObject).Site.GetService(typeof(IFavoritePropertyService)) as IFavoritePropertyService;
            if(service != null) {
                service.Reset();
            }
            XRDiagramControl diagramControl = ReportModel.Diagram;
            diagramControl.Controller.ItemPropertiesCache.ClearItemProperties();
            diagramControl.Controller.ItemPropertiesCache.ClearItemEditableProperties();
            // Immediate stays true only while properties are refreshed, and the finally block
            // restores false even if the refresh throws.
            diagramControl.Immediate = true;
            try {
                IPropertiesProvider provider = (diagramControl.SelectionModel as IMultiModel).PropertiesProvider;
                provider.UpdateProperties();
                // Raising PropertyChanged with an empty name signals that all properties of the
                // selection model changed.
                diagramControl.SelectionModel.RaisePropertyChanged(string.Empty);
            }
            finally {
                diagramControl.Immediate = false;
            }
        }
        void OnSelectedControlsChanged() {
            // SelectedControls holds Type objects stored as object, and Cast<Type> throws on any
            // other entry; types with no collected component give a null presenter and are
            // dropped.
            PropertyPresenter[] properties = SelectedControls.Cast<Type>().Select(GetPropertyPresenter).Where(x => x != null).ToArray();
            AvailableProperties = properties;
        }
        PropertyPresenter GetPropertyPresenter(Type componentType) {
            PropertyPresenter presenter = null;
            IXRDiagramItem component;
            // A presenter is built only when none is cached and a component of that type was
            // collected; otherwise this returns the cached presenter or null.
            if(!presenters.TryGetValue(componentType, out presenter) && components.TryGetValue(componentType, out component)) {
                string[] props;
                // Stored favorites take precedence; otherwise the service suggests properties, and
                // without a service props stays null.
                if(!FavoritePropertySet.TryGetProperties(componentType.Name, out props)) {
                    var service = ((Component)ReportModel.XRObject).Site.GetService(typeof(IFavoritePropertyService)) as IFavoritePropertyService;
                    if(service != null) {
                        props = service.GetProperties(component.XRObject);
                    }
                }
                IDiagramItem item = (IDiagramItem)component;
                // The cache-key handler and the editor lock are set only around building the
                // multi-model and are both undone right after the presenter is created.
                ReportModel.Diagram.CustomGetEditableItemPropertiesCacheKey += getCustomKey;
                ReportModel.Diagram.FavoritePropertiesEditorLock = true;
                IMultiModel model = ReportModel.Diagram.Controller.CreateMultiModel(typeof(SelectionModel<>), typeof(SelectionModel<>), true,
                    item.YieldToArray(), 
                    x => x.EditableProperties);
                presenter = new PropertyPresenter(componentType, model.PropertiesProvider.Properties, props);
                ReportModel.Diagram.FavoritePropertiesEditorLock = false;
                ReportModel.Diagram.CustomGetEditableItemPropertiesCacheKey -= getCustomKey;
                presenters.Add(componentType, presenter);
            }
            return presenter;
        }
        void OnReportModelChanged() {
            // A null model resets the lists: no available controls and an empty selection.
            if(ReportModel == null) {
                components.Clear();
                AvailableControls = Enumerable.Empty<ControlTypeData>();
                SelectedControls = new List<object>();
                return;
            }
            CollectComponents();
            AvailableControls = components.Select(x => new ControlTypeData(x.Key, ((IReportExplorerItem)x.Value).Icon)).ToArray();
            object primarySelection = ReportModel.SelectedModel.XRObject;
            // Prefers the type of the primary selection. For example, if that object's runtime
            // type differs from every mapped component type, the first available type is used, and
            // with no components data is null and the selection becomes an empty list.
            ControlTypeData data = AvailableControls.SingleOrDefault(x => x.Type == primarySelection.GetType()) ?? AvailableControls.FirstOrDefault();
            SelectedControls = data.Return(x => new List<object> { x.Type }, () => new List<object>());
        }
        void CollectComponents() {
            components.Clear();
            DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions.IReportDesignerHost host = ReportModel.DesignerHost;
            foreach(IComponent comp in host.Container.Components) {
                // The report itself maps to ReportModel; every other component gets its diagram
                // model from the factory.
                IXRDiagramItem model = comp is XtraReport ? (IXRDiagramItem)ReportModel : ReportModel.Factory.GetModel(comp);
                Type componentType = GetComponentType(comp);
                if(componentType != null)
                    components[componentType] = model;
            }
        }
        /// <summary>
        /// A null component yields null, and components whose type FindComponentType does not
        /// resolve are skipped by CollectComponents.
        /// </summary>
        static Type GetComponentType(object comp) {
            if(comp == null) return null;
            return FavoritePropertyExtension.Instance.FindComponentType(comp.GetType());
        }
    }
}
