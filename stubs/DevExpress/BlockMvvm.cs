// Stand-in for DevExpress (Mvvm, Core area), written from 002's calls.
namespace DevExpress.Mvvm.Native {
    public enum CollectionChangedAction { Add, Remove, Replace, Move, Reset }
}
namespace DevExpress.Mvvm.Native {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    /// <summary>Lists of T laid over other sources: a property, an untyped list, two lists one after the other, a list read in another order.</summary>
    public static partial class ListAdapter<T> {
        /// <summary>A list of the one value a property holds (none while it is null, unless hasValue says otherwise).</summary>
        public static IList<T> FromObject(Func<T> getValue, Action<T> setValue, Func<bool> hasValue = null) {
            Func<bool> present = hasValue ?? (() => getValue() != null);
            return new DelegateList(() => present() ? 1 : 0, i => getValue(), (i, v) => setValue(v), (i, v) => setValue(v), i => setValue(default(T)));
        }
        /// <summary>The items of an untyped list, read and written as T.</summary>
        public static IList<T> FromObjectList(object list) {
            var source = (IList)list;
            return new DelegateList(() => source.Count, i => (T)source[i], (i, v) => source[i] = v, (i, v) => source.Insert(i, v), i => source.RemoveAt(i));
        }
        /// <summary>The first list followed by the second; an item added at the end goes to the first list when toFirst says so, else to the second.</summary>
        public static IList<T> FromTwoLists<T1, T2>(IList<T1> first, IList<T2> second, Func<T, bool> toFirst = null) where T1 : T where T2 : T {
            return new DelegateList(() => first.Count + second.Count,
                i => i < first.Count ? (T)first[i] : (T)second[i - first.Count],
                (i, v) => { if(i < first.Count) first[i] = (T1)(object)v; else second[i - first.Count] = (T2)(object)v; },
                (i, v) => {
                    if(i < first.Count || (i == first.Count && toFirst != null && toFirst(v))) first.Insert(i, (T1)(object)v);
                    else second.Insert(i - first.Count, (T2)(object)v);
                },
                i => { if(i < first.Count) first.RemoveAt(i); else second.RemoveAt(i - first.Count); });
        }
        /// <summary>The list read in the order that getIndex gives its items.</summary>
        public static IList<T> FromUnsortedList(IList<T> list, Func<T, int> getIndex) {
            Func<List<T>> sorted = () => list.OrderBy(getIndex).ToList();
            return new DelegateList(() => list.Count, i => sorted()[i], (i, v) => list[list.IndexOf(sorted()[i])] = v, (i, v) => list.Add(v), i => list.Remove(sorted()[i]));
        }

        sealed class DelegateList : IList<T> {
            readonly Func<int> count;
            readonly Func<int, T> get;
            readonly Action<int, T> set, insert;
            readonly Action<int> removeAt;
            public DelegateList(Func<int> count, Func<int, T> get, Action<int, T> set, Action<int, T> insert, Action<int> removeAt) {
                this.count = count; this.get = get; this.set = set; this.insert = insert; this.removeAt = removeAt;
            }
            public T this[int index] { get { return get(index); } set { set(index, value); } }
            public int Count { get { return count(); } }
            public bool IsReadOnly { get { return false; } }
            public void Add(T item) { insert(Count, item); }
            public void Clear() { for(int i = Count - 1; i >= 0; i--) removeAt(i); }
            public bool Contains(T item) { return IndexOf(item) >= 0; }
            public void CopyTo(T[] array, int arrayIndex) { foreach(var item in this) array[arrayIndex++] = item; }
            public IEnumerator<T> GetEnumerator() { for(int i = 0; i < Count; i++) yield return get(i); }
            IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
            public int IndexOf(T item) { for(int i = 0; i < Count; i++) if(EqualityComparer<T>.Default.Equals(get(i), item)) return i; return -1; }
            public void Insert(int index, T item) { insert(index, item); }
            public bool Remove(T item) { int i = IndexOf(item); if(i < 0) return false; removeAt(i); return true; }
            public void RemoveAt(int index) { removeAt(index); }
        }
    }
}
