/*
 * Picks a resource by key from a ResourceDictionary passed as the converter parameter. The key is
 * the bound value's ToString, and the "default" entry is used only when that key is missing. Every
 * other case yields DependencyProperty.UnsetValue, which WPF treats as no value from the
 * converter.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
    [System.Diagnostics.DebuggerStepThrough()]
    internal class ResourceDictionaryConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                var enumValue = value as IDisplayableEnumItem;
                string key = (enumValue != null) ? enumValue.ToString() : value.ToString();
                if (parameter is ResourceDictionary resDict)
                {
                    if (resDict.Contains(key))
                    {
                        object item = resDict[key];
                        // The resource must be exactly the target type or derive from it. A
                        // mismatch returns UnsetValue without trying "default".
                        if (item.GetType() == targetType || item.GetType().IsSubclassOf(targetType)) return item;
                    }
                    else if (resDict.Contains("default"))
                    {
                        object item = resDict["default"];
                        if (item.GetType() == targetType || item.GetType().IsSubclassOf(targetType)) return item;
                    }
                }
            }
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
