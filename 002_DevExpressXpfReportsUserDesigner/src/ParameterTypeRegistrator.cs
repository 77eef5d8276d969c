/*
 * Process-wide map from parameter value types to the display names shown for them. The static
 * constructor seeds ten standard types before any call, and any Register overload can add entries
 * or replace names later.
 */
using System;
using System.Collections.Generic;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public static class ParameterTypeRegistrator {
        /// <summary>
        /// Keys are types and values are display names; duplicate registrations are allowed.
        /// </summary>
        static readonly IDictionary<Type, string> types;

        static ParameterTypeRegistrator() {
            types = new Dictionary<Type, string>();
            RegisterStandardTypes();
        }

        /// <summary>
        /// Returns the live dictionary, so later registrations show up in an earlier reference.
        /// </summary>
        public static IEnumerable<KeyValuePair<Type, string>> Types {
            get { return types; }
        }

        public static void Register<T>() {
            Register(typeof(T));
        }
        public static void Register(Type type) {
            // Without an explicit name, the type's short Name is used, e.g. "Guid" for
            // System.Guid.
            Register(type, type.Name);
        }
        public static void Register<T>(string displayName) {
            Register(typeof(T), displayName);
        }
        public static void Register(Type type, string displayName) {
            // The indexer overwrites, so re-registering a type replaces its name and does not
            // throw.
            types[type] = displayName;
        }
        public static string GetDisplayName(Type type) {
            if(type == null)
                return null;
            // A null type gives null, and unregistered types fall back to their short Name.
            return types.GetValueOrDefault(type, type.Name);
        }
        static void RegisterStandardTypes() {
            Register(typeof(System.String), "String");
            Register(typeof(System.DateTime), "Date");
            Register(typeof(System.Int16), "Number (16 bit integer)");
            Register(typeof(System.Int32), "Number (32 bit integer)");
            Register(typeof(System.Int64), "Number (64 bit integer)");
            Register(typeof(float), "Number (floating-point)");
            Register(typeof(double), "Number (double-precision floating-point)");
            Register(typeof(decimal), "Number (decimal)");
            Register(typeof(bool), "Boolean");
            Register(typeof(System.Guid), "Guid");
        }
    }
}
