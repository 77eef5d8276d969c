/*
 * Turns a field-list node picked in the expression editor popup into data member text.
 * GetDataMember takes the chosen node and, for nodes under a parameters data source, adds a
 * Parameters prefix. The result is then resolved against the report of the item selected in
 * ReportModel: a prefix equal to that report's effective data member is dropped, the display name
 * is looked up, and that name is normalized.
 */
using System;
using DevExpress.Data;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Expressions.Native;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
	public class CloseEditorOnExpressionSelectedBehavior : CloseEditorOnNodeSelectedBehaviorBase {
		public static readonly System.Windows.DependencyProperty ReportModelProperty;

		static CloseEditorOnExpressionSelectedBehavior() {
			var dependencyPropertyRegistrator = DependencyPropertyRegistrator<CloseEditorOnExpressionSelectedBehavior>.New();
			// ReportModel supplies the selected designer item that NormalizeDataMember reads; its
			// default is null.
			dependencyPropertyRegistrator.Register(d => d.ReportModel, out ReportModelProperty, default(XtraReportDiagramItem));
		}
		public XtraReportDiagramItem ReportModel {
			get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
			set { SetValue(ReportModelProperty, value); }
		}

		/// <summary>
		/// No extra work is done before the popup closes.
		/// </summary>
		protected override void BeforeClosePopup(FieldListNodeBase selectedNode) {
		}

		protected override string GetDataMember(FieldListNodeBase selectedNode) {
			string dataMember = selectedNode.With(x => x.DataMember);
			if(selectedNode.Parent.IsDataSourceNode && selectedNode.Parent.DataSource is DevExpress.XtraReports.Native.Parameters.ParametersDataSource)
				dataMember = EmbeddedFieldsHelper.GetDataMember("Parameters", dataMember);
			return NormalizeDataMember(dataMember);
		}
		string GetSelectedDataMember(string dataMember, string effectiveDataMember) {
			// Strips the prefix only when both strings are non-empty and the member starts with
			// the prefix plus a dot. Example: effective "Orders" turns "Orders.Total" into
			// "Total", but leaves "OrdersDetail.Total" unchanged.
			if(string.IsNullOrEmpty(effectiveDataMember) || string.IsNullOrEmpty(dataMember) || !dataMember.StartsWith(effectiveDataMember + "."))
				return dataMember;
			return dataMember.Substring(effectiveDataMember.Length + 1); 
		}
		string NormalizeDataMember(string dataMember) {
			var xrBase = (object)this.ReportModel.SelectedModel as XtraReportBase;
			// A selected report is used directly; for any other selection the XRObject is cast to
			// XRControl to reach the report that owns it.
			IDataContainerBase2 dataContainer = new ReportExpressionDataContainer(xrBase ?? ((XRControl)this.ReportModel.SelectedModel.XRObject).Report);
			string displayName = ((IDisplayNamePropertyContainer)dataContainer).GetDisplayName(GetSelectedDataMember(dataMember, dataContainer.With(x => x.GetEffectiveDataMember())));
			return ExpressionBindingHelper.NormalizeDataMember(displayName);
		}
	}
}
