/*
 * Extends the expression editor's documentation panel with field-list nodes, report explorer items
 * and commands for clicking them. These are exposed as read-only dependency properties that only
 * code in the assembly can set. Initialize drops the Parameters group before handing items to the
 * base panel. When a field entry is selected, SetSelectedOperator finds the matching field-list
 * node in the report's data sources and makes it the editor control's selected item before the
 * base selection runs.
 */
using DevExpress.Data.Controls.ExpressionEditor;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.ExpressionEditor;
using DevExpress.Xpf.ExpressionEditor.Native;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class ReportDesignerDocumentationControl : DocumentationControl {
        /// <summary>
        /// Each read-only property pairs a public DependencyProperty, used for reading and binding,
        /// with a key needed to set it. The command keys are private, so only code inside this
        /// class can set the command properties.
        /// </summary>
        public static readonly DependencyPropertyKey FieldListNodesPropertyKey;
        public static readonly DependencyProperty FieldListNodesProperty;

        public static readonly DependencyPropertyKey ReportItemsPropertyKey;
        public static readonly DependencyProperty ReportItemsProperty;

        public static readonly DependencyProperty FieldListNodeDoubleClickCommandProperty;
        static readonly DependencyPropertyKey FieldListNodeDoubleClickCommandPropertyKey;

        public static readonly DependencyProperty FieldListNodeClickCommandProperty;
        static readonly DependencyPropertyKey FieldListNodeClickCommandPropertyKey;

        public static readonly DependencyProperty ReportItemDoubleClickCommandProperty;
        static readonly DependencyPropertyKey ReportItemDoubleClickCommandPropertyKey;

        /// <summary>
        /// ChildNodesSelector is the one freely writable property here.
        /// </summary>
        public static readonly DependencyProperty ChildNodesSelectorProperty;

        public IEnumerable<FieldListNodeBase> FieldListNodes {
            get { return (IEnumerable<FieldListNodeBase>)GetValue(FieldListNodesProperty); }
            internal set { SetValue(FieldListNodesPropertyKey, value); }
        }

        public IEnumerable<IReportExplorerItem> ReportItems {
            get { return (IEnumerable<IReportExplorerItem>)GetValue(ReportItemsProperty); }
            internal set { SetValue(ReportItemsPropertyKey, value); }
        }

        public ICommand FieldListNodeDoubleClickCommand {
            // The stored value is cast to ICommand<FieldListNodeBase>, so whatever is set through
            // the key must be of that type.
            get { return (ICommand<FieldListNodeBase>)GetValue(FieldListNodeDoubleClickCommandProperty); }
            private set { SetValue(FieldListNodeDoubleClickCommandPropertyKey, value); }
        }

        public ICommand<FieldListNodeBase> FieldListNodeClickCommand {
            get { return (ICommand<FieldListNodeBase>)GetValue(FieldListNodeClickCommandProperty); }
            private set { SetValue(FieldListNodeClickCommandPropertyKey, value); }
        }

        public ICommand<IReportExplorerItem> ReportItemDoubleClickCommand {
            get { return (ICommand<IReportExplorerItem>)GetValue(ReportItemDoubleClickCommandProperty); }
            private set { SetValue(ReportItemDoubleClickCommandPropertyKey, value); }
        }

        public IChildNodesSelector ChildNodesSelector {
            get { return (IChildNodesSelector)GetValue(ChildNodesSelectorProperty); }
            set { SetValue(ChildNodesSelectorProperty, value); }
        }

        /// <summary>
        /// Registers all six properties with null defaults and overrides the default style key so
        /// the control uses its own style.
        /// </summary>
        static ReportDesignerDocumentationControl() {
            DependencyPropertyRegistrator<ReportDesignerDocumentationControl>.New()
                .RegisterReadOnly(d => d.FieldListNodes, out FieldListNodesPropertyKey, out FieldListNodesProperty, null)
                .RegisterReadOnly(d => d.ReportItems, out ReportItemsPropertyKey, out ReportItemsProperty, null)
                .Register(d => d.ChildNodesSelector, out ChildNodesSelectorProperty, null)
                .RegisterReadOnly(d => d.FieldListNodeDoubleClickCommand, out FieldListNodeDoubleClickCommandPropertyKey, out FieldListNodeDoubleClickCommandProperty, null)
                .RegisterReadOnly(d => d.FieldListNodeClickCommand, out FieldListNodeClickCommandPropertyKey, out FieldListNodeClickCommandProperty, null)
                .RegisterReadOnly(d => d.ReportItemDoubleClickCommand, out ReportItemDoubleClickCommandPropertyKey, out ReportItemDoubleClickCommandProperty, null)
                .OverrideDefaultStyleKey();
        }

        /// <summary>
        /// Flattens every group except the one keyed "Parameters" and regroups the remaining items
        /// by Category. For example, groups Fields and Parameters become a lookup holding only the
        /// field items, keyed by their categories.
        /// </summary>
        public override void Initialize(IEnumerable<FunctionInfo> functions, ILookup<string, ItemInfoBase> items) {
            var initialItems = (from gr in items
                                where gr.Key != "Parameters"
                                from i in gr
                                select i).ToLookup(x => x.Category);
            base.Initialize(functions, initialItems);
        }

        /// <summary>
        /// Sets all three command properties at once; the private command setters are called only
        /// from here.
        /// </summary>
        internal void AssignDocumentationControlCommands(ICommand<FieldListNodeBase> fieldClickCommand, ICommand<FieldListNodeBase> fieldDoubleClickCommand, ICommand<IReportExplorerItem> reportItemDoubleClickCommand) {
            this.FieldListNodeClickCommand = fieldClickCommand;
            this.FieldListNodeDoubleClickCommand = fieldDoubleClickCommand;
            this.ReportItemDoubleClickCommand = reportItemDoubleClickCommand;
        }

        Type ResultType { get; set; }

        protected override void SetSelectedOperator(ItemInfoBase item) {
            if (item != null && item.Category == ReportDesignerLocalizer.GetString(ReportDesignerStringId.ExpressionEditor_Fields_Caption)) {
                // Requires the editor attached to this control to be a
                // ReportDesignerExpressionEditorControlBase; any other type makes the cast throw.
                ReportDesignerExpressionEditorControlBase editorControl = (ReportDesignerExpressionEditorControlBase)ExpressionEditorControl.GetEditor(this);
                object dataMemberEditor = editorControl.GetDataSource();
                // A null data member becomes empty, so the path built below is just the field
                // name.
                string dataMemberName = editorControl.GetDataMember() ?? string.Empty;
                // Searches editorControl.ReportModel.DataSources, reading each node's BindingData
                // and descending through Children.
                HierarchicalDataLocator dataLocator = new HierarchicalDataLocator(editorControl.ReportModel.DataSources, "BindingData", "Children", null, new BindingDataHierarchicalPathProvider());
                // With data member "Orders" and field "Price" the path is "Orders.Price"; with no
                // data member it is "Price".
                string itemValue = string.IsNullOrEmpty(dataMemberName) ? item.Name : $"{dataMemberName}.{item.Name}";
                var selectedFieldNode = (FieldListNodeBase)dataLocator.FindItemByValue(new DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions.BindingData(dataMemberEditor, itemValue ?? String.Empty));
                editorControl.SelectedItem = selectedFieldNode;
            }

            // The base handling runs for every item, fields included, after the node selection.
            base.SetSelectedOperator(item);
        }

    }
}
