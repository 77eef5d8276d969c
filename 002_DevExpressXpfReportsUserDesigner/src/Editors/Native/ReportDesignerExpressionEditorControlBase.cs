/*
 * Adapts the expression editor to the report designer. Three dependency properties, the selected
 * field list node, the context object being edited and the report model, feed
 * OnContextInstanceChanged, which fills the documentation control with field list nodes and report
 * items once all inputs are set. Commands from that control insert a field or report item into the
 * expression: a data member is first rewritten to its display form relative to the context's data
 * member, then trimmed to the field name at the caret. Saving is refused when the text can't be
 * mapped back to real property names.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Windows;
    using DevExpress.Data;
    using DevExpress.Data.Controls.ExpressionEditor;
    using DevExpress.Mvvm.Native;
    using DevExpress.Mvvm.UI.Native;
    using DevExpress.Xpf.ExpressionEditor;
    using DevExpress.Xpf.ExpressionEditor.Native;
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Reports.UserDesigner.FieldList;
    using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
    using DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native;
    using DevExpress.Xpf.Reports.UserDesigner.Localization;
    using DevExpress.Xpf.Reports.UserDesigner.Native;
    using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.XtraReports;
    using DevExpress.XtraReports.Expressions.Native;
    using DevExpress.XtraReports.Native;
    using DevExpress.XtraReports.Native.ExpressionEditor;
    using DevExpress.XtraReports.Native.Parameters;
    using DevExpress.XtraReports.UI;

    public abstract class ReportDesignerExpressionEditorControlBase : ExpressionEditorControl {
        public static readonly DependencyProperty SelectedItemProperty;
        public static readonly DependencyProperty ContextInstanceProperty;
        public static readonly DependencyProperty ReportModelProperty;
        /// <summary>
        /// Casts the base class field, so a documentation control of any other type makes this
        /// throw InvalidCastException.
        /// </summary>
        internal ReportDesignerDocumentationControl DocumentationControl { get { return (ReportDesignerDocumentationControl)documentationControl; } }
        public FieldListNodeBase SelectedItem {
            get { return (FieldListNodeBase)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }
        public IDataContainerBase2 ContextInstance {
            get { return (IDataContainerBase2)GetValue(ContextInstanceProperty); }
            set { SetValue(ContextInstanceProperty, value); }
        }
        public XtraReportDiagramItem ReportModel {
            get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
            set { SetValue(ReportModelProperty, value); }
        }

        /// <summary>
        /// ContextInstance, ReportModel and the overridden Context property all route changes to
        /// OnContextInstanceChanged, so the field list refreshes whichever input arrives last.
        /// </summary>
        static ReportDesignerExpressionEditorControlBase() {
            DependencyPropertyRegistrator<ReportDesignerExpressionEditorControlBase>.New()
                .Register(d => d.SelectedItem, out SelectedItemProperty, null)
                .Register(d => d.ContextInstance, out ContextInstanceProperty, null,
                    d => d.OnContextInstanceChanged())
                .Register(d => d.ReportModel, out ReportModelProperty, null,
                    d => d.OnContextInstanceChanged())
                .OverrideMetadata(ContextProperty, null, d => d.OnContextInstanceChanged())
                .OverrideDefaultStyleKey();
        }

        /// <summary>
        /// Both helpers return null when ContextInstance is null.
        /// </summary>
        internal object GetDataSource() {
            return ContextInstance.With(x => x.GetEffectiveDataSource());
        }
        internal string GetDataMember() {
            return ContextInstance.With(x => x.GetEffectiveDataMember());
        }
        /// <summary>
        /// For a calculated field, its own data source and full path go into ExcludeValue; any
        /// other context gets a selector with no exclusion.
        /// </summary>
        protected virtual IChildNodesSelector GetChildNodeSelector() {
            if(ContextInstance is CalculatedField)
                return new FieldListChildNodesSelector {
                    ExcludeValue = new DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions.BindingData(ContextInstance.GetEffectiveDataSource(), GetFullPath())
                };
            else
                return new FieldListChildNodesSelector();
        }
        /// <summary>
        /// Example: data member "Orders" and a field named "Total" give "Orders.Total"; an empty
        /// data member gives just "Total".
        /// </summary>
        string GetFullPath() {
            string designatedDataSource = ContextInstance.GetEffectiveDataMember();
            return string.IsNullOrEmpty(designatedDataSource) ?
                ((CalculatedField)ContextInstance).Name : designatedDataSource + "." + ((CalculatedField)ContextInstance).Name;
        }
        /// <summary>
        /// Mapping the display text to real property values throws on text it can't resolve, and
        /// that exception becomes a refusal to save.
        /// </summary>
        protected override bool CanSaveExpression() {
            try {
                ((IDisplayNamePropertyContainer)ContextInstance).GetRealPropertyValue(AutoCompleteListViewModel.GetText());
                return base.CanSaveExpression();
            }
            catch {
                return false;
            }
        }
        public override void AttachDocumentationControl(DocumentationControl documentationControl) {
            base.AttachDocumentationControl(documentationControl);
            DocumentationControl.AssignDocumentationControlCommands(
                DelegateCommandFactory.Create<FieldListNodeBase>(SetSelectedOperator),
                DelegateCommandFactory.Create<FieldListNodeBase>(InsertFieldToExpression, CanInsertFieldToExpression),
                DelegateCommandFactory.Create<IReportExplorerItem>(InsertReportItemToExpression, CanInsertReportItemToExpression));
            // The documentation control may be attached after the context is set, so the refresh
            // is repeated here.
            OnContextInstanceChanged();
        }
        protected override DevExpress.DataAccess.Native.ExpressionEditor.ExpressionEditorController CreateExpressionEditorController(IntelliSenseRichEdit richEdit, DevExpress.DataAccess.Native.ExpressionEditor.IAutoCompleteWindow autoComplete, DevExpress.DataAccess.Native.ExpressionEditor.IExpressionDocumentationControl documentationControl, DevExpress.DataAccess.Native.ExpressionEditor.IToolTipProvider toolTipProvider, ExpressionEditorContext context) {
            return new ReportExpressionEditorController(richEdit, autoComplete, documentationControl, toolTipProvider, context);
        }
        /// <summary>
        /// List nodes clear the operator description; any other node shows the matching operator
        /// info, or a generic field entry typed by the node.
        /// </summary>
        void SetSelectedOperator(FieldListNodeBase field) {
            if(documentationControl == null) return;
            if(field.IsListNode()) {
                documentationControl.SelectedOperatorInfo = null;
                return;
            }
            ItemInfoBase info = documentationControl.OperatorsInfo.FirstOrDefault(x => x.Name == field.DisplayName);
            documentationControl.SelectedOperatorInfo = info ?? new ColumnInfo {
                Category = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ExpressionEditor_Fields_Caption),
                Type = field.GetNodeType()
            };
        }
        /// <summary>
        /// Strips the context's own data member prefix: with context "Orders", "Orders.Total"
        /// becomes "Total"; a member without the "Orders." prefix is returned unchanged.
        /// </summary>
        string GetSelectedDataMember(string dataMember) {
            if(string.IsNullOrEmpty(GetDataMember()) || string.IsNullOrEmpty(dataMember) || !dataMember.StartsWith(GetDataMember() + "."))
                return dataMember;
            return dataMember.Substring(GetDataMember().Length + 1);
        }
        /// <summary>
        /// Parameter syntax bypasses display mapping; other members become display names, then the
        /// field name at the caret is taken from the current text and normalized.
        /// </summary>
        string NormalizeDataMember(string dataMember, bool isHandler) {
            string realDataMember = dataMember;
            if(ExpressionBindingHelper.IsParameterSyntax(realDataMember)) return realDataMember;
            string displayDataMember = GetDisplayDataMember(dataMember, isHandler, realDataMember);
            FieldNameHelper helper = new FieldNameHelper(AutoCompleteListViewModel.GetText());
            string fieldName = helper.GetFieldName(displayDataMember, AutoCompleteListViewModel.GetCaretPosition());
            return ExpressionBindingHelper.NormalizeDataMember(fieldName);
        }
        /// <summary>
        /// Report item members (isHandler) pass through as is; otherwise advanced expression mode
        /// uses the display property value and the other modes the display name.
        /// </summary>
        string GetDisplayDataMember(string dataMember, bool isHandler, string realDataMember) {
            return isHandler ? realDataMember :
                (ReportModel.DataBindingMode != DataBindingMode.ExpressionsAdvanced) ?
                ((IDisplayNamePropertyContainer)ContextInstance).GetDisplayName(GetSelectedDataMember(dataMember)) :
                ((IDisplayNamePropertyContainer)ContextInstance).GetDisplayPropertyValue(GetSelectedDataMember(dataMember));
        }
        void InsertFieldToExpression(FieldListNodeBase node) {
            string propertyDataMember = node.With(x => x.DataMember);
            FieldListNodeBase source = node.Parent;
            // Root data source nodes have nothing to insert.
            if(source == null && node.IsDataSourceNode) return;
            // Members under the parameters data source are wrapped in parameter syntax, so
            // NormalizeDataMember later returns them untouched.
            if(source.IsDataSourceNode && source.DataSource is ParametersDataSource) {
                propertyDataMember = ExpressionBindingHelper.GetParameterSyntax(propertyDataMember);
            }
            propertyDataMember = NormalizeDataMember(propertyDataMember, false);
            OnDocumentationControlElementSelected(this, new IntelliElementSelectedEventArgs(propertyDataMember));
        }
        /// <summary>
        /// Example: with context data member "Orders", a node "Orders" is rejected while
        /// "Orders.Total" is accepted; parameter nodes need a non-empty member.
        /// </summary>
        bool CanInsertFieldToExpression(FieldListNodeBase node) {
            if(node == null) return false;
            return (node.DataSource is ParametersDataSource && !string.IsNullOrEmpty(node.DataMember)) ||
                node.DataMember != GetDataMember();
        }
        void InsertReportItemToExpression(IReportExplorerItem item) {
            XRControl report = (item as DevExpress.Diagram.Core.IDiagramItem).With(x => x.GetXRObject<XRControl>());
            if(report == null) return;
            // The report itself is referenced as "Report"; other controls are referenced by their
            // Name, under the "ReportItems" member.
            string itemName = report is XtraReport ? "Report" : report.Name;
            string dataMember = EmbeddedFieldsHelper.GetDataMember("ReportItems", itemName);
            dataMember = NormalizeDataMember(dataMember, true);
            OnDocumentationControlElementSelected(this, new IntelliElementSelectedEventArgs(dataMember));
        }
        /// <summary>
        /// Every report explorer item may be inserted; InsertReportItemToExpression itself returns
        /// early for items with no XRControl.
        /// </summary>
        bool CanInsertReportItemToExpression(IReportExplorerItem item) {
            return true;
        }
        void OnContextInstanceChanged() {
            // Does nothing until context, report model, context instance and documentation control
            // are all available.
            if(Context == null || ReportModel == null || ContextInstance == null || DocumentationControl == null) return;
            DocumentationControl.ChildNodesSelector = GetChildNodeSelector();
            // Advanced expression mode shows the report model's full field list; other modes build
            // nodes from the context's effective data source and data member.
            DocumentationControl.FieldListNodes = (ReportModel.DataBindingMode == DataBindingMode.ExpressionsAdvanced) ? ReportModel.FieldListNodes : GroupSortUtils.GetExpressionNodes(ReportModel, GetDataSource(), GetDataMember(), false, true);
            // The report explorer list contains only the report model itself.
            DocumentationControl.ReportItems = ReportModel.Yield();
        }
    }
}
