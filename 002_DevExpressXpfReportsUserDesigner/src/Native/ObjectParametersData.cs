/*
 * Snapshot of only the parameters of an ObjectDataSource. SetObjectParametersData swaps them in
 * and returns a snapshot of the ones it replaced.
 */
using System.Collections.Generic;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Diagram.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class ObjectParametersData {
        public ObjectParametersData(IEnumerable<Parameter> parameterList, SelectionModel<IDiagramItem> selectionModel) {
            ParameterList = new ParameterList(parameterList);
            SelectionModel = selectionModel;
        }
        public IEnumerable<Parameter> ParameterList { get; private set; }
        public SelectionModel<IDiagramItem> SelectionModel { get; private set; }

        public static ObjectParametersData SetObjectParametersData(ObjectParametersData newValue, ObjectDataSource objectDataSource) {
            // Taken from the live Parameters before they are cleared below, so the returned
            // snapshot holds the prior set.
            var oldValue = new ObjectParametersData(objectDataSource.Parameters, newValue.SelectionModel);
            objectDataSource.BeginUpdate();
            objectDataSource.Parameters.Clear();
            // The contents are replaced inside the collection, so anything else holding this
            // Parameters collection sees the new items.
            objectDataSource.Parameters.AddRange(newValue.ParameterList);
            objectDataSource.EndUpdate();
            newValue.SelectionModel.RaisePropertyChanged(string.Empty);
            return oldValue;
        }
    }
}
