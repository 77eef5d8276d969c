// The report wizard's page marker and its style choice, which 002's report wizard pages use but the copy lacks.
using DevExpress.XtraReports.Wizards;
using DevExpress.Xpf.Reports.UserDesigner.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard {
    // Marks the pages that belong to the report wizard (as against the data source wizard's).
    public interface IReportWizardPage { }
}

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    public class ReportStyleViewModel {
        public ReportStyleViewModel(ReportStyleId styleId) { StyleId = styleId; }
        public ReportStyleId StyleId { get; private set; }
        public string DisplayName { get { return StyleId.ToString(); } }
    }
}

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    // The rest of the report type page: every report type the wizard can build.
    public partial class ChooseReportTypePage {
        IEnumerable<ReportType> GetAvailableReportTypes() {
            return types ?? (types = Enum.GetValues(typeof(ReportType)).Cast<ReportType>().ToArray());
        }
    }

    // The rest of the layout page: a grouped report offers the grouped layouts, another the flat ones;
    // the chosen layout stays when the new list still has it.
    public partial class ChooseReportLayoutPage {
        static readonly ReportLayout[] flatLayouts = { ReportLayout.Columnar, ReportLayout.Tabular, ReportLayout.Justified };
        static readonly ReportLayout[] groupedLayouts = { ReportLayout.Stepped, ReportLayout.Block, ReportLayout.Outline1, ReportLayout.Outline2, ReportLayout.AlignLeft1, ReportLayout.AlignLeft2 };
        void UpdateAvailableReportLayouts() {
            var layouts = isGroupedReport ? groupedLayouts : flatLayouts;
            ReportLayouts = layouts;
            if(!layouts.Contains(ReportLayout))
                ReportLayout = layouts[0];
        }
    }
}

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    using System.Collections.Generic;
    using DevExpress.DataAccess.Wizard.Model;
    using DevExpress.DataAccess.Wizard.Services;
    using DevExpress.Xpf.DataAccess.DataSourceWizard;
    using DevExpress.XtraReports.Parameters;

    // The report wizard's parameters are the parameters of the report it builds, so query parameters
    // can be bound to them; a parameter made in the wizard is added to that report.
    class ReportWizardParameterService : IParameterService {
        readonly IWizardReportProvider reportProvider;
        public ReportWizardParameterService(IWizardReportProvider reportProvider) { this.reportProvider = reportProvider; }
        public bool CanCreateParameters { get { return true; } }
        public string AddParameterString { get { return null; } }
        public string CreateParameterString { get { return null; } }
        public DevExpress.Data.IParameter CreateParameter(System.Type type) { return new Parameter { Type = type }; }
        public IEnumerable<DevExpress.Data.IParameter> Parameters { get { return reportProvider.NewReport.Parameters; } }
        public void AddParameter(DevExpress.Data.IParameter parameter) { reportProvider.NewReport.Parameters.Add((Parameter)parameter); }
    }

    // The report wizard's page factory: the data source wizard's, over the report wizard's model.
    class ProxyWizardUIPageFactory<TModel> : WizardUIPageFactory<IDataSourceModel> where TModel : IDataSourceModel { }
}
