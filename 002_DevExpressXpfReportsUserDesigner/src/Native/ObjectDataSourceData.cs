/*
 * Extends the data-member snapshot with the source object and its constructor. One call can then
 * swap the whole ObjectDataSource setup and return the previous setup for undo.
 */
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Diagram.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class ObjectDataSourceData : ObjectDataMemberData {
        public ObjectDataSourceData(object dataSource, string dataMember, ParameterList parameterList, ObjectConstructorInfo constructor, SelectionModel<IDiagramItem> selectionModel) : base(dataMember, parameterList, selectionModel) {
            DataSource = dataSource;
            Constructor = constructor;
        }
        public object DataSource { get; private set; }
        public ObjectConstructorInfo Constructor { get; private set; }

        public static ObjectDataSourceData SetObjectDataSourceData(ObjectDataSourceData newValue, ObjectDataSource objectDataSource) {
            // Built before any change. The base constructor copies the current Parameters, which
            // the Clear call below would otherwise leave empty in this snapshot.
            var oldValue = new ObjectDataSourceData(objectDataSource.DataSource, objectDataSource.DataMember, objectDataSource.Parameters, objectDataSource.Constructor, newValue.SelectionModel);
            // All four assignments share one BeginUpdate/EndUpdate pair: DataSource first, then
            // DataMember, then the parameters, and Constructor last.
            objectDataSource.BeginUpdate();
            objectDataSource.DataSource = newValue.DataSource;
            objectDataSource.DataMember = newValue.DataMember;
            objectDataSource.Parameters.Clear();
            objectDataSource.Parameters.AddRange(newValue.ParameterList);
            objectDataSource.Constructor = newValue.Constructor;
            objectDataSource.EndUpdate();
            // The selection model is notified after EndUpdate, matching the other snapshot
            // classes.
            newValue.SelectionModel.RaisePropertyChanged(string.Empty);
            return oldValue;
        }
    }
}
