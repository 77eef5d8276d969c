/*
 * Parameter service for the report designer. It copies the report's parameters into an observable
 * list and turns each parameter later added to that list into a new diagram component.
 * CreateParameter builds a WizardParameter named by the designer host, and AddParameter appends a
 * parameter to the list. The collection-changed handler then converts wizard parameters to report
 * parameters, marks each one new in the model factory and adds its model to the report's
 * components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Serialization;
using System.ComponentModel.Design;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraReports.Parameters;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.DataAccess.Wizard.Services;
using System.Collections.Specialized;
using DevExpress.Data;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Mvvm.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension {
	public class ReportDesignerParameterService : ImmutableObject, IParameterService {
		readonly ObservableCollection<IParameter> reportParameters;
		readonly IReportDesignerHost designHost;
		readonly XRControlModelFactory modelFactory;
		readonly ICollection<XRComponentDiagramItemBase> reportComponents;
		public ReportDesignerParameterService(XtraReportDiagramItem reportModel)
			: this(reportModel.XRObject.Parameters, reportModel.DesignerHost, reportModel.Factory, reportModel.Components) { }
		public ReportDesignerParameterService(IEnumerable<IParameter> reportParameters, IReportDesignerHost designHost, XRControlModelFactory modelFactory, ICollection<XRComponentDiagramItemBase> reportComponents) {
			Guard.ArgumentNotNull(reportParameters, "reportParameters");
			Guard.ArgumentNotNull(designHost, "designHost");
			Guard.ArgumentNotNull(modelFactory, "modelFactory");
			Guard.ArgumentNotNull(reportComponents, "reportComponents");
			// The list is a copy of the source sequence, and the handler is attached only after
			// copying, so the report's existing parameters are not added to the components again.
			this.reportParameters = new ObservableCollection<IParameter>(reportParameters);
			this.reportParameters.CollectionChanged += OnReportParametersCollectionChanged;
			this.designHost = designHost;
			this.modelFactory = modelFactory;
			this.reportComponents = reportComponents;
		}
		bool IParameterService.CanCreateParameters { get { return true; } }
		string IParameterService.AddParameterString { get { return ReportDesignerStringId.NewReportParameter.GetString(); } }
		IParameter IParameterService.CreateParameter(Type type) {
			WizardParameter parameter = new WizardParameter(this) { Type = type };
			// The host names a fresh Parameter, so the wizard parameter gets a name as a report
			// Parameter would; nothing is added to the list until AddParameter.
			parameter.ParameterName = designHost.CreateValidName(new Parameter());
			return parameter;
		}
		string IParameterService.CreateParameterString { get { return "Report ParameterService"; } }
		IEnumerable<IParameter> IParameterService.Parameters { get { return reportParameters; } }
		void IParameterService.AddParameter(IParameter parameter) {
			reportParameters.Add(parameter);
		}
		void OnReportParametersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			// Only additions are handled; removing, replacing, moving or resetting the list
			// throws.
			if(e.Action != NotifyCollectionChangedAction.Add)
				throw new InvalidOperationException();
			foreach(Parameter reportParameter in e.NewItems.OfType<Parameter>()) {
				// Items that are not Parameter are skipped; a WizardParameter is converted with
				// ToReportParameter, and any other Parameter is used as it is.
				Parameter parameter = (reportParameter as WizardParameter).Return(x => x.ToReportParameter(), () => reportParameter);
				AddParameterCore(parameter);
			}
		}
		/// <summary>
		/// Internal virtual, so it can be overridden within the assembly; MarkAsNew is called
		/// before GetModel requests the parameter's model.
		/// </summary>
		internal virtual void AddParameterCore(Parameter parameter) {
			modelFactory.MarkAsNew(parameter);
			// The cast throws InvalidCastException if the factory returns a model that is not an
			// XRComponentDiagramItemBase.
			var xrDiagramItem = (XRComponentDiagramItemBase)modelFactory.GetModel(parameter);
			reportComponents.Add(xrDiagramItem);
		}
	}
}
