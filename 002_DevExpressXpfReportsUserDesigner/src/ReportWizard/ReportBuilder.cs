/*
 * Builds the wizard's report on top of the library WizardReportBuilder. Before each kind of layout
 * is built, it binds the report to the data source and data member given to the constructor, when
 * a source was given. After the base build, it adds any bands the layout still lacks and applies
 * the designer's default font. Components are created by a nested factory that instantiates
 * toolbox items by type.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard {
	using System;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Linq;
	using DevExpress.Mvvm.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
	using DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native;
	using DevExpress.XtraReports.UI;
	using DevExpress.XtraReports.Wizards;
	using DevExpress.XtraReports.Wizards.Builder;
	using DevExpress.XtraReports.Wizards.Native;

	public class ReportBuilder : WizardReportBuilder {
		/// <summary>
		/// Null means the builders leave the report's DataSource and DataMember as they are.
		/// </summary>
		readonly object dataSource;
		readonly string dataMember;

		public ReportBuilder(object dataSource, string dataMember) : base(() => new ComponentFactory(), false) {
			this.dataSource = dataSource;
			this.dataMember = dataMember;
		}

		public override void Build(XtraReport report, ReportModel model) {
			base.Build(report, model);
			// Runs after the base build so the missing bands are judged against the finished
			// layout; vertical reports are flagged so the helper can pick the matching band kinds.
			AddMissingBands(report, model.ReportType == ReportType.Vertical);
			// Set last, so the default font is applied to the report after every layout step.
			report.Font = DefaultReportHelper.DefaultFont;
		}

		void AddMissingBands(XtraReport report, bool isVerticalReport) {
			var factory = CreateComponentFactory();
			// If the factory does not implement IDisposable, the "as" cast yields null and the
			// using block disposes nothing.
			using(factory as IDisposable) {
				var factoryWrapper = new ReportComponentFactory(report, factory);
				ReportLayoutBuilderBase.AddMissingBands(report, factoryWrapper, isVerticalReport);
			}
		}

		protected override void BeforeBuildLabelReport(XtraReport report, ReportModel model) {
			base.BeforeBuildLabelReport(report, model);
			if(dataSource == null)
				return;
			report.DataSource = dataSource;
			report.DataMember = dataMember;
		}

		/// <summary>
		/// Does not call the base method; it recalculates each band's bounds first and then the
		/// report's own bounds, after the label layout is placed.
		/// </summary>
		protected override void AfterBuildLabelReport(XtraReport report) {
			report.Bands.ForEach(x => x.UpdateBounds());
			report.UpdateBounds();
		}

		/// <summary>
		/// Unlike the label and vertical variants, this override does not call the base method
		/// before binding.
		/// </summary>
		protected override void BeforeBuildStandardReport(XtraReport report, ReportModel model) {
			if(dataSource == null)
				return;
			report.DataSource = dataSource;
			report.DataMember = dataMember;
		}

		protected override void BeforeBuildVerticalReport(XtraReport report, ReportModel model) {
			base.BeforeBuildVerticalReport(report, model);
			if(dataSource == null)
				return;
			report.DataSource = dataSource;
			report.DataMember = dataMember;
		}

		/// <summary>
		/// The binding is assigned first, and DestroyComponents runs in every case, even when no
		/// data source was given.
		/// </summary>
		protected override void BeforeBuildTemplateReport(XtraReport report, ReportModel model) {
			if(dataSource != null) {
				report.DataSource = dataSource;
				report.DataMember = dataMember;
			}
			report.DestroyComponents();
		}
		class ComponentFactory : IComponentFactory {
			/// <summary>
			/// ToolboxItem.CreateComponents can return several components; only the first whose
			/// runtime type equals the requested type exactly is kept, so subclasses do not match,
			/// and the result is null when none match.
			/// </summary>
			public IComponent Create(Type type) {
				var components = new ToolboxItem(type).CreateComponents();
				return components.FirstOrDefault(x => x.GetType() == type);
			}
		}
	}
}
