/*
 * Template-based control that shows report explorer items in a tree list and lets the user delete
 * the selected item with the Delete key. Items, SelectedItem and Diagram are dependency properties
 * for binding. SelectedItem binds two-way by default, so a selection made in the tree flows back
 * to the bound source.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Key = System.Windows.Input.Key;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportExplorer {
    public class ReportExplorerControl : Control {
        public static readonly DependencyProperty ItemsProperty;
        public static readonly DependencyProperty SelectedItemProperty;
        public static readonly DependencyProperty DiagramProperty;

        static ReportExplorerControl() {
            DependencyPropertyRegistrator<ReportExplorerControl>.New()
                .Register(d => d.Items, out ItemsProperty, default(IEnumerable<IReportExplorerItem>))
                .Register(d => d.SelectedItem, out SelectedItemProperty, default(IReportExplorerItem),
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
                .Register(d => d.Diagram, out DiagramProperty, default(IDiagramControl))
                .OverrideDefaultStyleKey();
        }

        public IEnumerable<IReportExplorerItem> Items {
            get { return (IEnumerable<IReportExplorerItem>) GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        public IReportExplorerItem SelectedItem {
            get { return (IReportExplorerItem) GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public IDiagramControl Diagram {
            get { return (IDiagramControl) GetValue(DiagramProperty); }
            set { SetValue(DiagramProperty, value); }
        }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // The control template must provide a TreeListView named PART_TreeListView; otherwise
            // this cast or the subscription below throws.
            var treeListView = (TreeListView) GetTemplateChild("PART_TreeListView");
            // PreviewKeyDown tunnels, so Delete is caught before the tree list handles the key
            // itself; each template application adds another handler.
            treeListView.PreviewKeyDown += (s, e) => {
                if (e.Key == Key.Delete) {
                    // Do runs Delete only when SelectedItem is not null, yet the key is marked
                    // handled either way.
                    SelectedItem.Do(x => x.Delete());
                    e.Handled =true;
                }
            };
        }
    }
}
