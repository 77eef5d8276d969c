/*
 * Walks a dot-separated property path from an object by means of ReflectionHelper. A null or empty
 * path returns the object itself. For example, "A.B" reads A from entity and then B from that
 * result.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using DevExpress.Xpf.Core.Internal;
    using System;
    using System.Reflection;

    static class ReflectionHelperExtensions {
        public static object GetPropertyValueByPath(this ReflectionHelper helper, object entity, string path) {
            if(string.IsNullOrEmpty(path))
                return entity;
            object currentValue = entity;
            object value;
            foreach(string fieldName in path.Split('.')) {
                // Each segment is looked up first among properties declared on the value's exact
                // type, then among all public instance properties, including inherited ones. If
                // neither lookup finds it, the walk throws.
                if(!helper.TryGetPropertyValue(currentValue, fieldName, out value, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public))
                    if(!helper.TryGetPropertyValue(currentValue, fieldName, out value, BindingFlags.Instance | BindingFlags.Public))
                        throw new Exception("Incorrect path");
                currentValue = value;
            }
            return currentValue;
        }

    }
}
