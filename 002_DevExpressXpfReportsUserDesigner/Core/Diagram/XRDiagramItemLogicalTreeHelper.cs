// The logical children (popups, smart tags) that the diagram root owns through ILogicalOwner; the copy
// lacks the helper XRDiagramRoot calls. Written from that caller: children added are listed after the
// item's own logical children until they are removed.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    static class XRDiagramItemLogicalTreeHelper {
        static readonly ConditionalWeakTable<FrameworkElement, List<object>> children = new ConditionalWeakTable<FrameworkElement, List<object>>();
        public static void AddLogicalChild(FrameworkElement item, object child) {
            var list = children.GetOrCreateValue(item);
            if(!list.Contains(child))
                list.Add(child);
        }
        public static void RemoveLogicalChild(FrameworkElement item, object child) {
            List<object> list;
            if(children.TryGetValue(item, out list))
                list.Remove(child);
        }
        public static IEnumerator GetLogicalChildrenEnumerator(FrameworkElement item, IEnumerator baseChildren) {
            var result = new List<object>();
            if(baseChildren != null)
                while(baseChildren.MoveNext())
                    result.Add(baseChildren.Current);
            List<object> list;
            if(children.TryGetValue(item, out list))
                result.AddRange(list.Where(x => !result.Contains(x)));
            return result.GetEnumerator();
        }
    }
}
