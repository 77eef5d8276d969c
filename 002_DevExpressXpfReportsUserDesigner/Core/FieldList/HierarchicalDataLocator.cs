// Finding a node in the field list's tree by its binding (data source and member path), which the field list,
// group and sort, expression editors and lookup settings actions of the copy do
// (new HierarchicalDataLocator(nodes, "BindingData", "Children", null, new BindingDataHierarchicalPathProvider()))
// but the copy lacks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraReports.Native.Parameters;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList {
    // Gives the values of the nodes from the root down to the node that holds a value (the path a lookup
    // editor's HierarchicalPathProvider gives, as EffectiveDataSourceHierarchicalPathProviderBehavior does).
    public interface IHierarchicalPathProvider {
        DevExpress.Xpf.Editors.HierarchicalPath GetItemPath(object value);
    }

    // BindingData(source, "Orders.Lines.Total") lies under (source, ""), (source, "Orders") and (source, "Orders.Lines").
    // A parameter's member is its name alone, so it lies right under its data source's root.
    public class BindingDataHierarchicalPathProvider : IHierarchicalPathProvider {
        public DevExpress.Xpf.Editors.HierarchicalPath GetItemPath(object value) { return new DevExpress.Xpf.Editors.HierarchicalPath(GetPath(value)); }
        public IEnumerable<object> GetPath(object value) {
            var data = value as BindingData;
            if(data == null)
                yield break;
            yield return new BindingData(data.Source, string.Empty);
            if(string.IsNullOrEmpty(data.Member))
                yield break;
            if(data.Source is ParametersDataSource) {
                yield return data;
                yield break;
            }
            string[] parts = data.Member.Split('.');
            for(int i = 1; i <= parts.Length; i++)
                yield return new BindingData(data.Source, string.Join(".", parts, 0, i));
        }
    }

    // The path of a binding in a lookup editor that lists one data source (the effective one): a binding of
    // another data source has no path there.
    public static class EffectiveDataSourceHierarchicalPathProvider {
        public static DevExpress.Xpf.Editors.HierarchicalPath GetItemPath(object itemValue, FieldListNodeBase effectiveDataSource) {
            var data = itemValue as BindingData;
            bool inSource = data != null && effectiveDataSource != null && Equals(data.Source, effectiveDataSource.DataSource);
            return new DevExpress.Xpf.Editors.HierarchicalPath(inSource ? new BindingDataHierarchicalPathProvider().GetPath(itemValue) : null);
        }
    }

    // Walks the items level by level along the path the provider gives, comparing each item's value (read from
    // the property named valueMember) and going down through the property named childrenMember.
    public class HierarchicalDataLocator {
        readonly IEnumerable items;
        readonly string valueMember;
        readonly string childrenMember;
        readonly Predicate<object> itemFilter;
        readonly IHierarchicalPathProvider pathProvider;

        public HierarchicalDataLocator(IEnumerable items, string valueMember, string childrenMember, Predicate<object> itemFilter, IHierarchicalPathProvider pathProvider) {
            this.items = items;
            this.valueMember = valueMember;
            this.childrenMember = childrenMember;
            this.itemFilter = itemFilter;
            this.pathProvider = pathProvider;
        }
        // The item whose value equals the given one, or null when there is none.
        public object FindItemByValue(object value) {
            if(items == null || value == null)
                return null;
            if(pathProvider == null)
                return FindInTree(items, value);
            IEnumerable level = items;
            object found = null;
            foreach(object step in pathProvider.GetItemPath(value).Values) {
                found = FindAtLevel(level, step);
                if(found == null)
                    return null;
                level = GetMember(found, childrenMember) as IEnumerable;
                if(level == null)
                    level = Enumerable.Empty<object>();
            }
            return found != null && Equals(GetMember(found, valueMember), value) ? found : null;
        }
        object FindAtLevel(IEnumerable level, object value) {
            return level.Cast<object>().FirstOrDefault(x => x != null && (itemFilter == null || itemFilter(x)) && Equals(GetMember(x, valueMember), value));
        }
        object FindInTree(IEnumerable level, object value) {
            foreach(object item in level) {
                if(item == null || (itemFilter != null && !itemFilter(item)))
                    continue;
                if(Equals(GetMember(item, valueMember), value))
                    return item;
                var children = GetMember(item, childrenMember) as IEnumerable;
                var found = children == null ? null : FindInTree(children, value);
                if(found != null)
                    return found;
            }
            return null;
        }
        static object GetMember(object item, string name) {
            if(string.IsNullOrEmpty(name))
                return item;
            var property = item.GetType().GetProperty(name);
            return property == null ? null : property.GetValue(item, null);
        }
    }
}
