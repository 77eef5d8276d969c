/*
 * Common base for converters that turn multi-binding values into ExpressionPropertyEditorData for
 * the report designer's expression editor. Convert resolves the component of type T, either
 * directly or through an IMultiModel wrapper, and reads an optional path and an optional result
 * type. It then asks the subclass for editor settings and a data container, and builds an
 * ExpressionEditorContext from them. Subclasses supply only CreateExpressionSettings and
 * GetSelectedDataContainer.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.Data;
using DevExpress.Data.Controls.ExpressionEditor;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.ExpressionEditor.Native;
using DevExpress.Xpf.PropertyGrid.Internal;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Native.ExpressionEditor;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public abstract class ExpressionPropertyDataConverterBase<T> : System.Windows.Markup.MarkupExtension, IMultiValueConverter where T : class , IComponent {
        protected abstract IDataContainerBase2 GetSelectedDataContainer(T selectedItem);

        /// <summary>
        /// Holds the component from the most recent successful Convert. Because ProvideValue
        /// returns this instance, the value is shared by every conversion made through it.
        /// </summary>
        protected T CurrentComponent { get; private set; }
        protected Type ResultType { get; private set; }


        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            // Expected layout: [0] diagram item, [1] component or multi-model, [2] optional path
            // string, [3] optional DataViewBase. Fewer than 2 or more than 4 values, or an unset
            // first or second value, produce null.
            if (values.Length < 2 || values.Length > 4 || values[0] == DependencyProperty.UnsetValue || values[1] == DependencyProperty.UnsetValue) return null;

            // An IMultiModel is unwrapped to its underlying XR object of type T; otherwise
            // values[1] itself is tried as T.
            T component = MayBe.Return<IMultiModel, T>(values[1] as IMultiModel,
                x => x.GetUnderlyingXRObject<T>(),
                () => values[1] as T);
            if (component == null) return null;
            CurrentComponent = component;
            string followingPath = string.Empty;
            Type resultType = null;

            // With three values such as {item, component, "Font"}, the path is "Font" and
            // resultType stays null. A non-string third value becomes an empty path.
            if (values.Length >= 3) followingPath = values[2] as string ?? string.Empty;
            if (values.Length == 4) resultType = GetResultType(values[3] as DataViewBase);
            
            // values[0] is cast directly, so it must be an XtraReportDiagramItem.
            XtraReportDiagramItem item = (XtraReportDiagramItem) values[0];
            
            ExpressionEditorSettings settings = CreateExpressionSettings(item, followingPath, resultType, component);

            // The container returned by the subclass is both passed to the context and stored as
            // SelectedComponent.
            IDataContainerBase2 dataContainer = GetSelectedDataContainer(component);
            ExpressionEditorContext context = ExpressionEditorContextFactoryCore.CreateDefault(component, dataContainer, settings,
                new ExpressionEditorColorProvider(), null);

            return new ExpressionPropertyEditorData {
                ReportModel = item,
                SelectedComponent = dataContainer,
                ExpressionEditorContext = context
            };
        }

        protected abstract ExpressionEditorSettings CreateExpressionSettings(XtraReportDiagramItem model, string propertyPath, Type resultType, T component);

        Type GetResultType(DataViewBase dataViewBase) {
            // The result type comes from the ExpressionPropertyAttribute on the current row's
            // descriptor; any missing piece yields null.
            if (dataViewBase == null || dataViewBase.CurrentRow == null) return null;

            PropertyDescriptor descriptor = dataViewBase.GetDescriptor(dataViewBase.CurrentRow);
            if (descriptor == null) return null;
            ExpressionPropertyAttribute attribute = descriptor.Attributes.OfType<ExpressionPropertyAttribute>().FirstOrDefault();
            return attribute.With(x => x.ResultType);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }

}
