/*
 * Snapshot of an ObjectDataSource constructor together with the selection model.
 * SetObjectConstructorData applies the new constructor and returns a snapshot of the old one for
 * reverting.
 */
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Diagram.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class ObjectConstructorData {
        public ObjectConstructorData(ObjectConstructorInfo constructor, SelectionModel<IDiagramItem> selectionModel) {
            Constructor = constructor;
            SelectionModel = selectionModel;
        }
        public ObjectConstructorInfo Constructor { get; private set; }
        public SelectionModel<IDiagramItem> SelectionModel { get; private set; }

        public static ObjectConstructorData SetObjectConstructorData(ObjectConstructorData newValue, ObjectDataSource objectDataSource) {
            var oldValue = new ObjectConstructorData(objectDataSource.Constructor, newValue.SelectionModel);
            // The assignment is wrapped in BeginUpdate/EndUpdate, and the selection model is
            // notified only after EndUpdate.
            objectDataSource.BeginUpdate();
            objectDataSource.Constructor = newValue.Constructor;
            objectDataSource.EndUpdate();
            newValue.SelectionModel.RaisePropertyChanged(string.Empty);
            return oldValue;
        }
    }
}
