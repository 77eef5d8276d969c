/*
 * Turns a bound value into a resource for the target property by using the value's string form as
 * the key into the ResourceDictionary passed as the converter parameter. The "default" entry is
 * used when the key is missing, and any result of an unsuitable type is rejected.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client
{
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Retrieves a ResourceDictionary item based on the item type (e.g., Approval.Timesheet).
    /// </summary>
    /// <example>
    /// {Binding Converter={StaticResource ResourceDictionaryConverter}, ConverterParameter={StaticResource ToolbarButtons}}
    /// </example>
    [DebuggerStepThrough]
    public class ResourceDictionaryConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                string key = (value as IDisplayableEnumItem)?.ToString() ?? value.ToString();
                ResourceDictionary resource = parameter as ResourceDictionary;

                // A null or non-dictionary parameter makes both branches false.
                if (resource?.Contains(key) == true)
                {
                    object result = resource[key];

                    // Only a result of the target type or a subclass of it is returned, so a
                    // wrong-typed entry falls through to UnsetValue.
                    if (result.GetType() == targetType || result.GetType().IsSubclassOf(targetType))
                    {
                        return result;
                    }
                }
                else if (resource?.Contains("default") == true)
                {
                    object result = resource["default"];

                    if (result.GetType() == targetType || result.GetType().IsSubclassOf(targetType))
                    {
                        return result;
                    }
                }
            }

            // UnsetValue tells the binding to use its fallback rather than a value.
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
