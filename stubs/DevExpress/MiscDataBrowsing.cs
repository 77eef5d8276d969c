// Stand-in for DevExpress (FieldList part): the data browsing of DevExpress.Data.Browsing(.Design), written
// from 002's calls. Properties of a data source and of its data member path are read through ITypedList
// (DataSet tables and columns) or the item types of lists and objects. Also the small Data helpers 002 calls
// (DataPair, SplitStringHelper, enumerable extensions) and Utils.Design's EnumTypeConverter.
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Data.Browsing {
    // A data source and a member path in it, with the name shown for it.
    public class DataInfo {
        public DataInfo(object source, string member, string displayName) {
            Source = source;
            Member = member;
            DisplayName = displayName;
        }
        public object Source { get; private set; }
        public string Member { get; private set; }
        public string DisplayName { get; private set; }
    }

    // Reads the properties below a data member of a data source.
    public class DataContext : IDisposable {
        public DataContext() : this(false) { }
        public DataContext(bool suppressListFilling) { SuppressListFilling = suppressListFilling; }
        public bool SuppressListFilling { get; private set; }
        // The properties of the items that dataMember ("Orders" or "Orders.Lines") lists; empty for an unknown member.
        // A typed list (a DataSet's tables, a table's columns) is asked with the chain of properties walked so far;
        // any other source is read from its item type.
        public PropertyDescriptorCollection GetListItemProperties(object dataSource, string dataMember) {
            if(dataSource == null)
                return PropertyDescriptorCollection.Empty;
            var listSource = dataSource as IListSource;
            object list = listSource != null ? listSource.GetList() : dataSource;
            var typedList = list as ITypedList;
            var accessors = new List<PropertyDescriptor>();
            Type itemType = typedList == null ? GetItemType(list) : null;
            var properties = typedList != null ? typedList.GetItemProperties(null) : TypeDescriptor.GetProperties(itemType);
            foreach(var name in (dataMember ?? string.Empty).Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries)) {
                var property = properties == null ? null : properties.Find(name, false);
                if(property == null)
                    return PropertyDescriptorCollection.Empty;
                if(typedList != null) {
                    accessors.Add(property);
                    properties = typedList.GetItemProperties(accessors.ToArray());
                } else {
                    itemType = GetItemType(property.PropertyType);
                    properties = TypeDescriptor.GetProperties(itemType);
                }
            }
            return properties ?? PropertyDescriptorCollection.Empty;
        }
        static Type GetItemType(object list) {
            var type = list.GetType();
            if(type.IsArray || IsListType(type))
                return GetItemType(type);
            return type;
        }
        static Type GetItemType(Type type) {
            if(type.IsArray)
                return type.GetElementType();
            if(type == typeof(string))
                return type;
            var enumerable = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>) ? type
                : type.GetInterfaces().FirstOrDefault(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            if(enumerable != null)
                return enumerable.GetGenericArguments()[0];
            var indexer = typeof(IList).IsAssignableFrom(type) ? type.GetProperty("Item", new[] { typeof(int) }) : null;
            return indexer != null && indexer.PropertyType != typeof(object) ? indexer.PropertyType : type;
        }
        // The properties below dataMember whose type passes the filter.
        public PropertyDescriptorCollection GetItemProperties(object dataSource, string dataMember, Predicate<Type> filter) {
            var properties = GetListItemProperties(dataSource, dataMember).Cast<PropertyDescriptor>();
            if(filter != null)
                properties = properties.Where(p => filter(p.PropertyType));
            return new PropertyDescriptorCollection(properties.ToArray());
        }
        public static bool IsListType(Type type) {
            return type != typeof(string) && (typeof(IList).IsAssignableFrom(type) || typeof(IListSource).IsAssignableFrom(type) || typeof(ITypedList).IsAssignableFrom(type)
                || (type.IsGenericType && typeof(IEnumerable).IsAssignableFrom(type)));
        }
        public void Dispose() { }
    }
}

namespace DevExpress.Data.Browsing.Design {
    // The kind of a field list entry: its value type, list or calculated field.
    public enum TypeSpecifics {
        Default, List, Table, ServerModeView,
        String, Integer, Float, Boolean, Bool, Date, Guid,
        CalcString, CalcInteger, CalcFloat, CalcBool, CalcDate, CalcGuid,
        StringCalculatedField, NumericCalculatedField, DateTimeCalculatedField, BoolCalculatedField,
        UnboundStringCalculatedField, UnboundNumericCalculatedField, UnboundDateTimeCalculatedField
    }

    public interface IPropertyDescriptor {
        string Name { get; }
        string DisplayName { get; }
        bool IsListType { get; }
        bool IsComplex { get; }
        Type PropertyType { get; }
    }

    public class GetPropertiesEventArgs : EventArgs {
        public GetPropertiesEventArgs(IPropertyDescriptor[] properties) { Properties = properties; }
        public IPropertyDescriptor[] Properties { get; private set; }
    }

    public interface IPropertiesProvider {
        void GetListItemProperties(object dataSource, string dataMember, EventHandler<GetPropertiesEventArgs> callback);
    }

    // Hands the properties below a data member to the callback, each told apart as list, complex or simple.
    public class PropertiesProvider : IPropertiesProvider, IDisposable {
        readonly DataContext dataContext;
        public PropertiesProvider(DataContext dataContext, object dataSourceNameProvider) {
            this.dataContext = dataContext;
            DataSourceNameProvider = dataSourceNameProvider;
        }
        public object DataSourceNameProvider { get; private set; }
        public void GetListItemProperties(object dataSource, string dataMember, EventHandler<GetPropertiesEventArgs> callback) {
            var properties = dataContext.GetListItemProperties(dataSource, dataMember).Cast<PropertyDescriptor>()
                .Select(p => (IPropertyDescriptor)new PropertyDescriptorInfo(p)).ToArray();
            callback(this, new GetPropertiesEventArgs(properties));
        }
        public void Dispose() { dataContext.Dispose(); }

        class PropertyDescriptorInfo : IPropertyDescriptor {
            readonly PropertyDescriptor property;
            public PropertyDescriptorInfo(PropertyDescriptor property) { this.property = property; }
            public string Name { get { return property.Name; } }
            public string DisplayName { get { return property.DisplayName; } }
            public Type PropertyType { get { return property.PropertyType; } }
            public bool IsListType { get { return DataContext.IsListType(property.PropertyType); } }
            // A class with properties of its own, not a list or a plain value.
            public bool IsComplex {
                get {
                    var type = property.PropertyType;
                    return !IsListType && type.IsClass && type != typeof(string) && type != typeof(object) && !typeof(Array).IsAssignableFrom(type)
                        && TypeDescriptor.GetProperties(type).Count > 0;
                }
            }
        }
    }
}

namespace DevExpress.Data.Helpers {
    public static class SplitStringHelper {
        // "GroupHeader" reads "Group Header": a space before each capital that follows a lower-case letter or digit.
        public static string SplitPascalCaseString(string value) {
            if(string.IsNullOrEmpty(value))
                return value;
            var result = new System.Text.StringBuilder();
            for(int i = 0; i < value.Length; i++) {
                if(i > 0 && char.IsUpper(value[i]) && (char.IsLower(value[i - 1]) || char.IsDigit(value[i - 1])))
                    result.Append(' ');
                result.Append(value[i]);
            }
            return result.ToString();
        }
    }
}

namespace DevExpress.Utils.Design {
    // Converts an enum's values, with the enum type at hand for derived converters.
    public class EnumTypeConverter : EnumConverter {
        public EnumTypeConverter(Type enumType) : base(enumType) { }
    }
}

namespace DevExpress.Data.Native {
    // A data source and a member path in it.
    public class DataPair {
        public DataPair(object source, string member) {
            Source = source;
            Member = member;
        }
        public object Source { get; private set; }
        public string Member { get; private set; }
    }
}

namespace DevExpress.Data.Extensions {
    public static class EnumerableExtensions {
        // The position of the first item that matches, or -1.
        public static int IndexOf<T>(this IEnumerable<T> items, Func<T, bool> predicate) {
            int index = 0;
            foreach(var item in items) {
                if(predicate(item))
                    return index;
                index++;
            }
            return -1;
        }
        // The item at the index when the index is inside the list.
        public static bool TryGetValue<T>(this IList<T> items, int index, out T value) {
            bool inside = index >= 0 && index < items.Count;
            value = inside ? items[index] : default(T);
            return inside;
        }
    }
}

namespace DevExpress.Data {
    // A column or member a control can be bound to, with the members below it.
    public interface IBoundProperty {
        List<IBoundProperty> Children { get; }
        string DisplayName { get; }
        bool HasChildren { get; }
        bool IsAggregate { get; }
        bool IsList { get; }
        string Name { get; }
        IBoundProperty Parent { get; }
        Type Type { get; }
    }
}
