// Stand-in for DevExpress (FieldList part): the MVVM converter that turns a sequence into the collection type
// a binding target wants, written from 002's calls (YieldConverter).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace DevExpress.Mvvm.UI {
    public class EnumerableConverter : IValueConverter {
        // The sequence as it is when the target accepts it; else a new collection of the target type
        // (a List<T> for IEnumerable<T>/IList<T> targets, or the target class itself) holding its items.
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var items = value as IEnumerable;
            if(items == null || targetType == null || targetType.IsInstanceOfType(value))
                return value;
            Type itemType = GetItemType(targetType);
            if(itemType == null)
                return value;
            var typed = items.Cast<object>().Where(x => x == null || itemType.IsInstanceOfType(x));
            if(targetType.IsInterface) {
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
                foreach(var item in typed)
                    list.Add(item);
                return targetType.IsInstanceOfType(list) ? list : value;
            }
            if(targetType.IsArray) {
                var array = Array.CreateInstance(itemType, typed.Count());
                int i = 0;
                foreach(var item in typed)
                    array.SetValue(item, i++);
                return array;
            }
            var collection = Activator.CreateInstance(targetType);
            var add = targetType.GetMethod("Add", new[] { itemType });
            if(add == null)
                return value;
            foreach(var item in typed)
                add.Invoke(collection, new[] { item });
            return collection;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
        static Type GetItemType(Type type) {
            if(type.IsArray)
                return type.GetElementType();
            var enumerable = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>) ? type
                : type.GetInterfaces().FirstOrDefault(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return enumerable == null ? null : enumerable.GetGenericArguments()[0];
        }
    }
}
