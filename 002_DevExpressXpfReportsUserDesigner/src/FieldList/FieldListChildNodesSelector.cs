/*
 * Supplies a grid tree's child nodes for field-list nodes, leaving out any child whose binding
 * data equals ExcludeValue.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using ReportExtensions = DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList {
    public class FieldListChildNodesSelector : IChildNodesSelector {

        public ReportExtensions.BindingData ExcludeValue { get; set; }

        public IEnumerable SelectChildren(object item) {
            FieldListNodeBase node = (FieldListNodeBase)item;
            // A null ExcludeValue turns filtering off, so every child is returned.
            return node.Children.Where(x => ExcludeValue == null || x.BindingData != ExcludeValue);
        }
    }
}
