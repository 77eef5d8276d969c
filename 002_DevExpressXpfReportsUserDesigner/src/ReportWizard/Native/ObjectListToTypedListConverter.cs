/*
 * Converter that passes a value through unchanged toward the target. On the way back, it copies a
 * List<object> into a new List of ObjectType after checking every item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    public class ObjectListToTypedListConverter : MarkupExtension, IValueConverter {
        public Type ObjectType { get; set; }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // ObjectType must be set before ConvertBack is called, or MakeGenericType fails.
            var targetListType = typeof(List<>).MakeGenericType(ObjectType);
            IList result = (IList)Activator.CreateInstance(targetListType);
            // A value that is not exactly a List<object> yields an empty typed list. A null item
            // throws NullReferenceException in the check below.
            List<object> valueList = value as List<object>;
            if(valueList != null) {
                var convertedObj = valueList.FirstOrDefault(x => !ObjectType.IsAssignableFrom(x.GetType()));
                if(convertedObj != null)
                    throw new InvalidCastException(string.Format("Unable To Cast Objects of type{0} to type{1}", convertedObj.GetType(), ObjectType));
                valueList.ForEach(x => result.Add(x));
            }
            return result;
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
