/*
 * Carries the services a data source property editor needs: parameter access, wizard extensions,
 * the designer's service registry and the wizard settings.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    using System.Collections.Generic;
    using DevExpress.DataAccess.UI.Wizard;
    using DevExpress.DataAccess.Wizard.Services;
    using DevExpress.Utils;
    using DevExpress.Xpf.DataAccess.DataSourceWizard;
    using DevExpress.Xpf.DataAccess.Native;
    using DevExpress.Xpf.Reports.UserDesigner.Native;
    using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
    using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

    public class DataSourcePropertyEditorViewModel : ImmutableObject {
        /// <summary>
        /// All four values are set only here, because every setter is private; any of them may be
        /// null when the caller passes null.
        /// </summary>
        public DataSourcePropertyEditorViewModel(IParameterService parameterService, IDataSourceWizardExtensions @extension, IEnumerable<EntryBase> registries, DataSourceWizardSettings settings) {
            ParameterService = parameterService;
            DataSourceWizardExtensions = @extension;
            ServicesRegistry = registries;
            DataSourceWizardSettings = settings;
        }

        public IParameterService ParameterService { get; private set; }
        public IDataSourceWizardExtensions DataSourceWizardExtensions { get; private set; }
        public IEnumerable<EntryBase> ServicesRegistry { get; private set; }
        public DataSourceWizardSettings DataSourceWizardSettings { get; private set; }
    }
}
