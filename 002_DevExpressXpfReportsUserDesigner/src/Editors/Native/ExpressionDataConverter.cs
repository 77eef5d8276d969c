/*
 * Packages a property path into an ExpressionData object, together with the expression result type
 * declared on the property grid's current row when one is available. Convert reads values[0] as
 * the path and an optional values[1] as a DataViewBase. GetResultType looks up the current row's
 * PropertyDescriptor and takes ResultType from its ExpressionPropertyAttribute. Conversion is one
 * way only.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.PropertyGrid.Internal;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native
{
    public class ExpressionData
    {
        public string SelectedPropertyPath { get; private set; }
        public Type ResultType { get; private set; }

        public ExpressionData(string propertyPath, Type resultType)
        {
            SelectedPropertyPath = propertyPath;
            ResultType = resultType;
        }
    }

    public class ExpressionDataConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Reflected handle to DataViewBase's non-public DataController property. It is looked up
        /// on first use and reused by later conversions on the same instance.
        /// </summary>
        PropertyInfo dataControllerProperty;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values[0] == DependencyProperty.UnsetValue || values[0] == null)
                return null;

            Type resultType = null;
            // The second binding value is optional; when it is missing or is not a DataViewBase,
            // the result type stays null.
            if (values.Skip(1).Any())
            {
                DataViewBase dataView = values[1] as DataViewBase;
                if (dataView != null)
                    resultType = GetResultType(dataView);
            }
            // values[0] must be a string at this point; any other non-null type makes this cast
            // throw.
            string propertyPath = (string)values[0];
            return new ExpressionData(propertyPath, resultType);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        Type GetResultType(DataViewBase dataViewBase)
        {
            if (dataViewBase == null || dataViewBase.CurrentRow == null)
                return null;

            if (dataControllerProperty == null)
                dataControllerProperty = typeof(DataViewBase).GetProperty("DataController", BindingFlags.Instance | BindingFlags.NonPublic);
            // The controller value is only checked for null, so a view without one yields no
            // result type.
            object dataController = dataControllerProperty?.GetValue(dataViewBase);
            if (dataController == null)
                return null;

            PropertyDescriptor descriptor = dataViewBase.GetDescriptor(dataViewBase.CurrentRow);
            if (descriptor == null)
                return null;
            ExpressionPropertyAttribute attribute = descriptor.Attributes.OfType<ExpressionPropertyAttribute>().FirstOrDefault();
            // With returns null when the row's descriptor carries no ExpressionPropertyAttribute.
            return attribute.With(x => x.ResultType);
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
