/*
 * Holds a report model and a start page type for customizing the report wizard. Both setters
 * reject null, and the constructor goes through them, so neither value can be null after
 * construction.
 */
using DevExpress.Utils;
using DevExpress.XtraReports.Wizards;
using System;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard {
	public class ReportWizardCustomizationModel {
		XtraReportModel model;
		Type startPage;
		public XtraReportModel Model {
			get { return model; }
			set {
				Guard.ArgumentNotNull(value, "value");
				model = value;
			}
		}
		public Type StartPage {
			get { return startPage; }
			set {
				Guard.ArgumentNotNull(value, "value");
				startPage = value;
			}
		}
		public ReportWizardCustomizationModel(XtraReportModel model, Type startPage) {
			Model = model;
			StartPage = startPage;
		}
	}
}
