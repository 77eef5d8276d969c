// The change service a report item hands to MakeChanges (XtraReportDiagramItem.MakeChanges, XRChangeServiceExtensions),
// which Native/XRChangeService implements but the copy lacks: undoable property changes, additions and removals of
// the report's components.
using System.ComponentModel;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public interface IXRChangeService {
        void SetProperty(object component, string propertyName, object value);
        void SetProperty(object component, string propertyName, IComponent value);
        void AddItem(IComponent component, IComponent owner = null);
        void RemoveItem(IComponent component);
    }
}
