/*
 * Immutable result pairing a found Type with its associated value and a flag telling whether that
 * type was the nearest match.
 */
using System;

namespace DevExpress.Xpf.Core.Native {
    public class TypeTreeSearchResultItem<TValue> {
        public TypeTreeSearchResultItem(Type type, TValue value, bool isNearest) {
            Type = type;
            Value = value;
            IsNearest = isNearest;
        }
        public Type Type { get; private set; }
        public TValue Value { get; private set; }
        public bool IsNearest { get; private set; }
    }
}
