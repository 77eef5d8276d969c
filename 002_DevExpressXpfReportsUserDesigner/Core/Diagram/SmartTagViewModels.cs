/*
 * The smart tag view models read and write properties of the report object behind the surface's
 * primary selection. They resolve a dotted path one name at a time through TypeDescriptor, and a
 * write raises a change for the path's first name. SubscribeToPropertiesChanged hooks the primary
 * selection's PropertyChanged and forwards each name unchanged. Reads always follow the current
 * selection, but the hook stays on the item that was selected when it was made, until it is called
 * again. Call UnSubscribeFromPropertiesChanged before dropping a model, or the hooked item keeps
 * its handler.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.Mvvm;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags {
    /// <summary>
    /// The smart tag of the selected report element: reads and writes the element's properties by
    /// name (a dotted name reaches a nested object) and tells its view when the element changes.
    /// </summary>
    public abstract class SmartTagViewModelBase : BindableBase {
        /// <summary>
        /// The item this smart tag was made for; it is used only to reach its diagram, so values
        /// come from the primary selection even when that is another item.
        /// </summary>
        readonly DiagramItem reportModel;
        /// <summary>
        /// The exact instance that was hooked, kept so that the same object is unhooked even after
        /// the selection has moved.
        /// </summary>
        INotifyPropertyChanged subscribed;
        protected SmartTagViewModelBase(DiagramItem reportModel) {
            this.reportModel = reportModel;
        }
        public DiagramItem ReportModel { get { return reportModel; } }
        /// <summary>The report object behind the surface's primary selection, or null.</summary>
        protected object Target {
            get {
                // Null when the item is not on a diagram, when nothing is selected, or when the
                // selection is not an IXRDiagramItem; every read and write then finds no property.
                var diagram = reportModel.GetDiagram();
                var item = (diagram == null ? null : diagram.PrimarySelection) as IXRDiagramItem;
                return item == null ? null : item.XRObject;
            }
        }
        /// <summary>
        /// Null for a null component, and null from the collection's name indexer when no property
        /// has that name.
        /// </summary>
        static PropertyDescriptor FindProperty(object component, string name) {
            return component == null ? null : TypeDescriptor.GetProperties(component)[name];
        }
        /// <summary>
        /// Walks every name but the last, then looks up the last one on the object reached. For
        /// example, "A.B" reads A on the target and looks up B on that value. A plain name such as
        /// "Text" skips the loop. The path must not be null, since Split is called on it.
        /// </summary>
        object Resolve(string path, out PropertyDescriptor property) {
            string[] names = path.Split('.');
            object component = Target;
            // Stops early once a step yields null, either a missing property or a null value. The
            // final lookup then returns a null property.
            for(int i = 0; i < names.Length - 1 && component != null; i++) {
                var nested = FindProperty(component, names[i]);
                component = nested == null ? null : nested.GetValue(component);
            }
            property = FindProperty(component, names.Last());
            return component;
        }
        protected object GetPropertyValue(string path) {
            PropertyDescriptor property;
            object component = Resolve(path, out property);
            // Null both for a missing property and for a property whose value is null; callers
            // cannot tell the two apart.
            return property == null ? null : property.GetValue(component);
        }
        protected void SetPropertyValue(string path, object value) {
            PropertyDescriptor property;
            object component = Resolve(path, out property);
            // A missing or read-only property makes this a silent no-op that raises no change.
            if(property == null || property.IsReadOnly)
                return;
            property.SetValue(component, value);
            // Only the first name is raised. For "A.B", views bound to A are told to read it
            // again.
            RaisePropertyChanged(path.Split('.').First());
        }
        public void SubscribeToPropertiesChanged() {
            // Unhooking first keeps repeated calls from adding the handler twice.
            UnSubscribeFromPropertiesChanged();
            var diagram = reportModel.GetDiagram();
            // Hooks the diagram item itself, not its report object; a selection without
            // INotifyPropertyChanged leaves nothing hooked.
            subscribed = (diagram == null ? null : diagram.PrimarySelection) as INotifyPropertyChanged;
            if(subscribed != null)
                subscribed.PropertyChanged += OnTargetPropertyChanged;
        }
        public void UnSubscribeFromPropertiesChanged() {
            if(subscribed != null)
                subscribed.PropertyChanged -= OnTargetPropertyChanged;
            // Cleared so that a second unsubscribe, or a later subscribe, does nothing to the old
            // item.
            subscribed = null;
        }
        void OnTargetPropertyChanged(object sender, PropertyChangedEventArgs e) {
            RaisePropertyChanged(e.PropertyName);
        }
    }
    /// <summary>
    /// These subclasses only pass their item to the base; they differ in type alone, one for each
    /// band or control kind.
    /// </summary>
    public class BandSmartTagViewModel : SmartTagViewModelBase {
        public BandSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class DetailBandSmartTagViewModel : SmartTagViewModelBase {
        public DetailBandSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class DetailReportBandSmartTagViewModel : SmartTagViewModelBase {
        public DetailReportBandSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class GroupFooterBandSmartTagViewModel : SmartTagViewModelBase {
        public GroupFooterBandSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class GroupHeaderBandSmartTagViewModel : SmartTagViewModelBase {
        public GroupHeaderBandSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class PageHeaderBandSmartTagViewModel : SmartTagViewModelBase {
        public PageHeaderBandSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class ReportFooterBandSmartTagViewModel : SmartTagViewModelBase {
        public ReportFooterBandSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class ReportHeaderBandSmartTagViewModel : SmartTagViewModelBase {
        public ReportHeaderBandSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class SubBandSmartTagViewModel : SmartTagViewModelBase {
        public SubBandSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class VerticalDetailBandSmartTagViewModel : SmartTagViewModelBase {
        public VerticalDetailBandSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class VerticalHeaderBandSmartTagViewModel : SmartTagViewModelBase {
        public VerticalHeaderBandSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class VerticalTotalBandSmartTagViewModel : SmartTagViewModelBase {
        public VerticalTotalBandSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class XRBarCodeSmartTagViewModel : SmartTagViewModelBase {
        public XRBarCodeSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class XRCharacterCombSmartTagViewModel : SmartTagViewModelBase {
        public XRCharacterCombSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class XRChartSmartTagViewModel : SmartTagViewModelBase {
        public XRChartSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class XRCheckBoxSmartTagViewModel : SmartTagViewModelBase {
        public XRCheckBoxSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class XRCrossBandBoxSmartTagViewModel : SmartTagViewModelBase {
        public XRCrossBandBoxSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class XRCrossBandLineSmartTagViewModel : SmartTagViewModelBase {
        public XRCrossBandLineSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class XRGaugeSmartTagViewModel : SmartTagViewModelBase {
        public XRGaugeSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class XRLabelSmartTagViewModel : SmartTagViewModelBase {
        public XRLabelSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class XRLineSmartTagViewModel : SmartTagViewModelBase {
        public XRLineSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class XRPageInfoSmartTagViewModel : SmartTagViewModelBase {
        public XRPageInfoSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class XRPictureBoxSmartTagViewModel : SmartTagViewModelBase {
        public XRPictureBoxSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class XRPivotGridSmartTagViewModel : SmartTagViewModelBase {
        public XRPivotGridSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class XRRichTextSmartTagViewModel : SmartTagViewModelBase {
        public XRRichTextSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class XRShapeSmartTagViewModel : SmartTagViewModelBase {
        public XRShapeSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class XRSparkLineSmartTagViewModel : SmartTagViewModelBase {
        public XRSparkLineSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class XRSubreportSmartTagViewModel : SmartTagViewModelBase {
        public XRSubreportSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class XRTableCellSmartTagViewModel : SmartTagViewModelBase {
        public XRTableCellSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
    public class XRTableOfContentsSmartTagViewModel : SmartTagViewModelBase {
        public XRTableOfContentsSmartTagViewModel(DiagramItem reportModel) : base(reportModel) { }
    }
}
