using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Xpf.Core.Native {
    /// <summary>
    /// Values keyed by type. Find walks the type's base chain: each registered type found gives one
    /// result, and the one closest to the searched type is marked IsNearest.
    /// </summary>
    public class TypeTree<T> {
        readonly Dictionary<Type, T> values = new Dictionary<Type, T>();
        public bool TryAdd(Type type, T value) {
            if(values.ContainsKey(type))
                return false;
            values.Add(type, value);
            return true;
        }
        public IEnumerable<TypeTreeSearchResultItem<T>> Find(Type type) {
            bool nearest = true;
            for(Type current = type; current != null; current = current.BaseType) {
                T value;
                if(values.TryGetValue(current, out value)) {
                    yield return new TypeTreeSearchResultItem<T>(current, value, nearest);
                    nearest = false;
                }
            }
        }
    }
}
