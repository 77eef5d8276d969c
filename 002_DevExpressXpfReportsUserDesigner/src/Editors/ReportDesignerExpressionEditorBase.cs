/*
 * Base control for expression editors in the report designer. It exposes two values for a template
 * to bind: a factory that creates the editing logic, and an action that receives the editor's
 * visual root. The factory exists once both ContextInstance and ReportModel are set. The action
 * finds the "listOfInputParameters" list box and adds a hidden field-list control to its parent
 * grid. The logic later shows that control when the Fields input type is chosen. The factory also
 * creates the double-click command that inserts a field reference into the memo. Subclasses supply
 * the data source, the data member, the child-node selector and the concrete logic.
 */
using DevExpress.Data;
using DevExpress.Data.ExpressionEditor;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraReports.Native.Parameters;
using DevExpress.Xpf.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
using DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public abstract class ReportDesignerExpressionEditorBase : System.Windows.Controls.Control {
        public static readonly DependencyProperty EditValueProperty;
        public static readonly DependencyProperty ContextInstanceProperty;
        public static readonly DependencyProperty ReportModelProperty;
        private static readonly DependencyPropertyKey EditorLogicFuncPropertyKey;
        public static readonly DependencyProperty EditorLogicFuncProperty;
        private static readonly DependencyPropertyKey SetExpressionEditorCoreControlsActionPropertyKey;
        public static readonly DependencyProperty SetExpressionEditorCoreControlsActionProperty;
        private static readonly DependencyPropertyKey NodesDoubleClickCommandPropertyKey;
        public static readonly DependencyProperty NodesDoubleClickCommandProperty;

        /// <summary>
        /// Stays null until SetExpressionEditorCoreControls finds the input list box. The logic
        /// reads it lazily through a delegate, so it only needs to be set by the time the logic
        /// uses it.
        /// </summary>
        private UIElementCollection expressionEditorCoreControls;
        /// <summary>
        /// Also read lazily by the logic. It may stay null if the template has no TextEdit named
        /// "descriptionEdit".
        /// </summary>
        private TextEdit descriptionEdit;

        static ReportDesignerExpressionEditorBase() {
            // Changing ContextInstance or ReportModel calls UpdateEditorLogic. EditValue binds
            // two-way by default. The three read-only properties are set only from inside this
            // class.
            DependencyPropertyRegistrator<ReportDesignerExpressionEditorBase>.New()
                .RegisterReadOnly(d => d.EditorLogicFunc, out EditorLogicFuncPropertyKey, out EditorLogicFuncProperty, null)
                .RegisterReadOnly(d => d.SetExpressionEditorCoreControlsAction, out SetExpressionEditorCoreControlsActionPropertyKey, out SetExpressionEditorCoreControlsActionProperty, null)
                .RegisterReadOnly(d => d.NodesDoubleClickCommand, out NodesDoubleClickCommandPropertyKey, out NodesDoubleClickCommandProperty, null)
                .Register(d => d.EditValue, out EditValueProperty, null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
                .Register(d => d.ContextInstance, out ContextInstanceProperty, null, d => d.UpdateEditorLogic())
                .Register(d => d.ReportModel, out ReportModelProperty, null, d => d.UpdateEditorLogic())
                .OverrideDefaultStyleKey();
        }
        public string EditValue {
            get { return (string)GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }
        /// <summary>
        /// Null until UpdateEditorLogic has seen both ReportModel and ContextInstance non-null.
        /// </summary>
        public Func<IExpressionEditor, ExpressionEditorLogic> EditorLogicFunc {
            get { return (Func<IExpressionEditor, ExpressionEditorLogic>)GetValue(EditorLogicFuncProperty); }
            private set { SetValue(EditorLogicFuncPropertyKey, value); }
        }
        public object ContextInstance {
            get { return GetValue(ContextInstanceProperty); }
            set { SetValue(ContextInstanceProperty, value); }
        }
        public XtraReportDiagramItem ReportModel {
            get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
            set { SetValue(ReportModelProperty, value); }
        }
        public ICommand<FieldListNodeBase> NodesDoubleClickCommand {
            get { return (ICommand<FieldListNodeBase>)GetValue(NodesDoubleClickCommandProperty); }
            private set { SetValue(NodesDoubleClickCommandPropertyKey, value); }
        }
        /// <summary>
        /// Set together with EditorLogicFunc. The template calls it with the expression editor's
        /// visual root.
        /// </summary>
        public Action<UIElement> SetExpressionEditorCoreControlsAction {
            get { return (Action<UIElement>)GetValue(SetExpressionEditorCoreControlsActionProperty); }
            private set { SetValue(SetExpressionEditorCoreControlsActionPropertyKey, value); }
        }

        /// <summary>
        /// Adds the field list to the grid that holds the input list box, in row 1, starting
        /// Hidden. The list's root is the data-member node found for GetDataSource and
        /// GetDataMember. If the list box is missing, no control is added and
        /// expressionEditorCoreControls keeps its old value. The list box's parent must be a Grid,
        /// or the cast throws.
        /// </summary>
        private void SetExpressionEditorCoreControls(UIElement expressionEditor) {
            DXListBox listBoxInputTypes = LayoutTreeHelper.GetVisualChildren(expressionEditor)
                .OfType<DXListBox>().FirstOrDefault(x => x.Name == "listOfInputParameters");
            if(listBoxInputTypes != null) {
                var fieldListControl = new ExpressionEditorFieldListControl {
                    Nodes = GroupSortUtils.FindDataMemberNode(ReportModel, GetDataSource(), GetDataMember(), false).Yield(),
                    ChildNodesSelector = CreateFieldListChildNodesSelector(),
                    NodesDoubleClickCommand = NodesDoubleClickCommand,
                    Visibility = Visibility.Hidden
                };
                System.Windows.Controls.Grid.SetRow(fieldListControl, 1);
                var parentGrid = (System.Windows.Controls.Grid)listBoxInputTypes.Parent;
                parentGrid.Children.Add(fieldListControl);
                // Stored so that RefreshInputParameters can find the field list among the grid's
                // children.
                expressionEditorCoreControls = parentGrid.Children;
            }

            descriptionEdit = LayoutTreeHelper.GetVisualChildren(expressionEditor)
                .OfType<TextEdit>().FirstOrDefault(x => x.Name == "descriptionEdit");
        }
        protected abstract object GetDataSource();
        protected abstract string GetDataMember();
        /// <summary>
        /// The default selector excludes nothing. The calculated-field editor overrides it to hide
        /// the field being edited.
        /// </summary>
        protected virtual Grid.IChildNodesSelector CreateFieldListChildNodesSelector() {
            return new FieldListChildNodesSelector();
        }
        protected abstract ReportDesignerExpressionEditorLogicBase CreateExpressionEditorLogic(IExpressionEditor editor,
            object contextInstance, IEnumerable<IParameter> parameters,
            Func<UIElementCollection> getExpressionEditorCoreControlsFunc, Func<TextEdit> getDescriptionEditFunc);

        /// <summary>
        /// Does its work only once: when EditorLogicFunc is null and both inputs are set. Later
        /// changes to ContextInstance or ReportModel do not replace the factory. The factory reads
        /// both properties when it is called, so it sees their values at that time.
        /// </summary>
        private void UpdateEditorLogic() {
            if(EditorLogicFunc == null && ReportModel != null && ContextInstance != null) {
                EditorLogicFunc = (editor) => {
                    // Each call creates a new parameter service from the current ReportModel. The
                    // controls and description edit are passed as delegates because they may not
                    // exist yet.
                    var expressionEditorLogic = CreateExpressionEditorLogic(
                        editor, ContextInstance, ((DevExpress.DataAccess.Wizard.Services.IParameterService)new ReportDesignerParameterService(ReportModel)).Parameters,
                        () => expressionEditorCoreControls, () => descriptionEdit);
                    // Created again on each factory call, and bound to that call's logic instance.
                    NodesDoubleClickCommand = new DelegateCommand<FieldListNodeBase>(x => {
                        var value = GetDataMember();
                        // Turns the node's path into a path relative to the editor's data member.
                        // With data member "Orders" and node "Orders.Customer.Name", Substring(6)
                        // gives ".Customer.Name". Trimming the dot gives "Customer.Name", which is
                        // inserted as "[Customer.Name]". With an empty data member the node's full
                        // DataMember is used.
                        var valueTail = string.IsNullOrEmpty(value)
                            ? x.DataMember
                            : x.DataMember.Substring(value.Length).Trim('.');
                        expressionEditorLogic.InsertTextInExpressionMemo(string.Format("[{0}]", valueTail));
                    }, y => y.DataMember != GetDataMember());
                    return expressionEditorLogic;
                };
                SetExpressionEditorCoreControlsAction = expressionEditorCore => {
                    SetExpressionEditorCoreControls(expressionEditorCore);
                };
            }
        }
    }
}
