/*
 * Turns two bound values, a report diagram item and a selection model, into the view model that a
 * data source property editor binds to.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Globalization;
    using System.Collections.ObjectModel;
    using DevExpress.Mvvm.Native;
    using DevExpress.Utils;
    using DevExpress.Xpf.Reports.UserDesigner.Native;
    using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
    using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.Xpf.DataAccess.Native;
    using DevExpress.Xpf.DataAccess.DataSourceWizard;

    public class DataSourcePropertyEditorViewModelConveter : IMultiValueConverter {
        public object Convert(object[] values, System.Type targetType, object parameter, CultureInfo culture) {
            // Null or DependencyProperty.UnsetValue in any slot means a binding hasn't resolved
            // yet, so the converter returns null instead of throwing.
            if (values.Any(x => x == null || x == DependencyProperty.UnsetValue))
                return null;
            XtraReportDiagramItem reportModel = Guard.ArgumentMatchType<XtraReportDiagramItem>(values[0], "values[0]");
            Guard.ArgumentNotNull(values[1], "values[1]");
            object selectionModel = values[1];
            ReportDesignerParameterService parametersService = new ReportDesignerParameterService(reportModel);
            // If the passed selection model isn't the diagram's own, wizard extensions are built
            // over that selection model; otherwise the report's own extensions are reused.
            IDataSourceWizardExtensions extension = (object)reportModel.Diagram.SelectionModel != selectionModel ? new CollectionEditorsDataSourceWizardExtensions(reportModel, selectionModel): reportModel.DataSourceWizardExtensions;

            ReportDesigner designer = ReportDesigner.GetDesigner(reportModel);
            ObservableCollection<EntryBase> entries = designer.ServicesRegistry;
            // With yields null settings when no designer is found, rather than dereferencing it.
            return new DataSourcePropertyEditorViewModel(parametersService, extension, entries, designer.With(x => x.DataSourceWizardSettings));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            // Conversion runs one way only; binding back always throws.
            throw new NotSupportedException();
        }
    }
}
