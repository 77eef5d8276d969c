/*
 * Extension helpers that find field-list nodes and binding data for the report a selected designer
 * item belongs to. GetSelectedReport resolves an item to its report, walking up diagram owners
 * when needed, and GetEffectiveDataSource maps that report's data source and data member to a
 * field-list node. FindDataMemberNode does the lookup by searching the node tree on BindingData
 * through Children. GetExpressionNodes and GetBindingData build on the same search, to offer nodes
 * for expressions or to qualify a group field's name with a node's data member.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.Native.Parameters;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native {
    public static class GroupSortUtils {
        public static FieldListNodeBase GetEffectiveDataSource(this XtraReportDiagramItem reportModel, XtraReportBase selectedReport) {
            if(selectedReport == null) {
                return null;
            }
            // The report's DataMember is paired with the data source the report resolves as
            // effective, and that pair is searched for in the field list.
            string dataMember = selectedReport.DataMember;
            object effectiveDataSource = selectedReport.GetEffectiveDataSource();
            return FindDataMemberNode(reportModel, effectiveDataSource, dataMember);
        }
        public static FieldListNodeBase FindDataMemberNode(this XtraReportDiagramItem reportModel, object dataSource,
           string dataMember, bool considerPivotGridAsDataSource = false) {
            BindingData bindingData = new BindingData(dataSource, dataMember);
            BindingDataHierarchicalPathProvider converter = new BindingDataHierarchicalPathProvider();
            // With considerPivotGridAsDataSource, nodes are rebuilt from data sources collected
            // with pivot grids counted in; otherwise the model's existing FieldListNodes are
            // searched.
            IEnumerable<FieldListNodeBase> nodes = considerPivotGridAsDataSource
                ? FieldListDataSource.GetDataSourceNodes(reportModel.XRObject, reportModel.Diagram, () => DataSourcesCollector.GetDataSources(reportModel.XRObject, considerPivotGridAsDataSource))
                : reportModel.FieldListNodes;
            // The locator matches on each node's BindingData and descends through Children, using
            // BindingDataHierarchicalPathProvider as its path converter; a miss or a hit that is
            // not a FieldListNodeBase gives null.
            var locator = new HierarchicalDataLocator(nodes, "BindingData", "Children", null, converter);
            var result = locator.FindItemByValue(bindingData) as FieldListNodeBase;
            return result;
        }
        public static FieldListNodeBase FindParametersNode(this XtraReportDiagramItem reportModel) {
            // SingleOrDefault gives null when no node has a ParametersDataSource and throws if
            // more than one does.
            return reportModel.FieldListNodes.SingleOrDefault(x => x.DataSource is ParametersDataSource);
        }
        public static IEnumerable<FieldListNodeBase> GetExpressionNodes(this XtraReportDiagramItem reportModel, object dataSource,
            string dataMember, bool considerPivotGridAsDataSource = false, bool addParametersNode = true) {
            BindingData bindingData = new BindingData(dataSource, dataMember);
            BindingDataHierarchicalPathProvider converter = new BindingDataHierarchicalPathProvider();
            IEnumerable<FieldListNodeBase> nodes = considerPivotGridAsDataSource
                ? FieldListDataSource.GetDataSourceNodes(reportModel.XRObject, reportModel.Diagram, () => DataSourcesCollector.GetDataSources(reportModel.XRObject, considerPivotGridAsDataSource))
                : reportModel.FieldListNodes;
            var locator = new HierarchicalDataLocator(nodes, "BindingData", "Children", null, converter);
            // The found node, even a null one, is wrapped into a sequence so the parameters node
            // can be appended; nulls are removed on return.
            IEnumerable<FieldListNodeBase> selectedDataMemberNode = (locator.FindItemByValue(bindingData) as FieldListNodeBase).Yield();
            IEnumerable<FieldListNodeBase> expressionNodes = selectedDataMemberNode;
            FieldListNodeBase parametersNode = reportModel.FindParametersNode();
            // Parameters are appended only when requested and non-empty, so a found node plus
            // parameters gives two items, while no match and no parameters gives an empty
            // sequence.
            if(addParametersNode && !(parametersNode == null) && parametersNode.Children.Any()) {
                expressionNodes = expressionNodes.Concat(parametersNode.Yield());
            }
            return expressionNodes.Where(x => x != null);
        }
        public static IEnumerable<IXRDiagramItem> GetOwners(this IXRDiagramItem selectedXRModel) {
            // Starting at the parent, Flatten keeps following ParentItem until none is left; the
            // report item itself is excluded, and Cast throws if any other ancestor is not an
            // IXRDiagramItem.
            List<IXRDiagramItem> owners = (selectedXRModel as IDiagramItem).With<IDiagramItem, List<IXRDiagramItem>>(m => m.ParentItem().Yield()
                .Flatten(c => c.ParentItem().Return<IDiagramItem, IEnumerable<IDiagramItem>>(
                   o => o.Yield(), () => Enumerable.Empty<IDiagramItem>())).
                   Where(x => !(x is XtraReportDiagramItem))
                    .Cast<IXRDiagramItem>().ToList());
            return owners;
        }
        public static XtraReportBase GetSelectedReport(this IXRDiagramItem selectedModel) {
            if(selectedModel == null) {
                return null;
            }
            if(selectedModel.XRObject is XtraReportBase) {
                return (XtraReportBase)selectedModel.XRObject;
            }
            // Cross-band controls are tested before the general XRControl case so they resolve to
            // RootReport instead of Report; swapping the checks would change their result.
            if(selectedModel is XRCrossBandControlDiagramItem) {
                return ((XRControl)selectedModel.XRObject).RootReport;
            }
            if(selectedModel.XRObject is XRControl) {
                return ((XRControl)selectedModel.XRObject).Report;
            }
            // Items without an XRControl fall back to the first owner holding one, giving null if
            // no owner does.
            var owner = selectedModel.GetOwners().Select(x => x.XRObject)
                .OfType<XRControl>().FirstOrDefault();
            return owner.With(x => x.Report);
        }
        public static BindingData GetBindingData(this XtraReportDiagramItem reportModel, GroupField field, FieldListNodeBase effectiveDataSource) {
            if(effectiveDataSource == null) {
                // Without a data-source node, the bare field name is used with a null data source.
                return new BindingData(null, field.FieldName);
            }
            // With DataMember "Orders" and field "Price" the path is "Orders.Price"; an empty
            // DataMember leaves just "Price".
            string fieldNameWithPath = string.IsNullOrEmpty(effectiveDataSource.DataMember) ?
                field.FieldName : effectiveDataSource.DataMember + "." + field.FieldName;
            FieldListNodeBase node = FindDataMemberNode(reportModel, effectiveDataSource.DataSource, fieldNameWithPath);
            // Gives null when the qualified path has no node in the tree.
            return node.With(x => x.BindingData);
        }
    }
}
