/*
 * Attaches to a grid that lists field-list nodes and, when the user selects a leaf node, writes a
 * value derived from that node into a popup editor and closes the popup. Selection changes are
 * handled only between OnAttached and OnDetaching. Derived classes supply BeforeClosePopup, which
 * runs first, and GetDataMember, whose result becomes the editor value.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.XtraReports.Wizards.Templates;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    public abstract class CloseEditorOnNodeSelectedBehaviorBase : Behavior<GridControl> {
        public static readonly DependencyProperty PopupProperty;

        protected abstract void BeforeClosePopup(FieldListNodeBase selectedNode);
        protected abstract string GetDataMember(FieldListNodeBase selectedNode);

        static CloseEditorOnNodeSelectedBehaviorBase() {
            DependencyPropertyRegistrator<CloseEditorOnNodeSelectedBehaviorBase>.New()
                .Register(d => d.Popup, out PopupProperty, null);
        }
        public BaseEdit Popup {
            get { return (BaseEdit)GetValue(PopupProperty); }
            set { SetValue(PopupProperty, value); }
        }

        protected override void OnAttached() {
            base.OnAttached();
            AssociatedObject.SelectionChanged += OnSelectionChanged;
        }
        protected override void OnDetaching() {
            AssociatedObject.SelectionChanged -= OnSelectionChanged;
            base.OnDetaching();
        }
        private void OnSelectionChanged(object sender, GridSelectionChangedEventArgs e) {
            var selectedNode = AssociatedObject.SelectedItem as FieldListNodeBase;
            if (selectedNode == null)
                return;
            // Data source nodes never close the popup, even when they have no children.
            if (selectedNode.IsDataSourceNode)
                return;
            // Nodes whose Children holds any item are ignored, and a null Children counts as
            // empty. Nothing happens while Popup is unset.
            if (!selectedNode.Children.Return(x => x.Any(), () => false) && Popup != null) {
                BeforeClosePopup(selectedNode);
                // Popup must actually be a PopupBaseEdit; for any other editor this cast throws on
                // the first leaf selection.
                var popUpControl = (PopupBaseEdit)Popup;
                popUpControl.EditValue = GetDataMember(selectedNode);
                popUpControl.ClosePopup();
            }
        }
    }
}
