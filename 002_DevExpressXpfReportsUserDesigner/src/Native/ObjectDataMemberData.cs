/*
 * Captures a data member name and a copy of the parameter list for an ObjectDataSource.
 * SetObjectDataMemberData applies such a snapshot and returns one of the values it replaced.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Diagram.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class ObjectDataMemberData {
        public ObjectDataMemberData(string dataMember, ParameterList parameterList, SelectionModel<IDiagramItem> selectionModel) {
            DataMember = dataMember;
            // ToList copies the items into a new list. Without it, the old snapshot built from the
            // source's live Parameters would be emptied by the Clear call in
            // SetObjectDataMemberData. The Parameter objects themselves are shared, not cloned.
            ParameterList = new ParameterList(parameterList.ToList());
            SelectionModel = selectionModel;
        }
        public string DataMember { get; private set; }
        public ParameterList ParameterList { get; private set; }
        public SelectionModel<IDiagramItem> SelectionModel { get; private set; }

        public static ObjectDataMemberData SetObjectDataMemberData(ObjectDataMemberData newValue, ObjectDataSource objectDataSource) {
            var oldValue = new ObjectDataMemberData(objectDataSource.DataMember, objectDataSource.Parameters, newValue.SelectionModel);
            objectDataSource.BeginUpdate();
            objectDataSource.DataMember = newValue.DataMember;
            // Clear then AddRange replaces the contents of the existing collection in place. An
            // empty ParameterList in newValue leaves the source with no parameters.
            objectDataSource.Parameters.Clear();
            objectDataSource.Parameters.AddRange(newValue.ParameterList);
            objectDataSource.EndUpdate();
            newValue.SelectionModel.RaisePropertyChanged(string.Empty);
            return oldValue;
        }
    }
}
