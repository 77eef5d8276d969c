/*
 * Makes a mouse press anywhere on a list box item select that item's data in the list box given by
 * AssociatedListBox. The handler runs on PreviewMouseDown, which tunnels, so the item sees the
 * press before the child elements inside it do.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Editors;
using System.Windows;
using System.Windows.Input;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    public class ColorSchemeListBoxItemBehavior : Behavior<ListBoxEditItem> {
        public static readonly DependencyProperty AssociatedListBoxProperty;
        static ColorSchemeListBoxItemBehavior() {
            AssociatedListBoxProperty = DependencyProperty.Register(
                "AssociatedListBox",
                typeof(ListBoxEdit),
                typeof(ColorSchemeListBoxItemBehavior)
            );
        }

        protected override void OnAttached() {
            base.OnAttached();
            AssociatedObject.PreviewMouseDown += OnMouseDown;
        }

        public ListBoxEdit AssociatedListBox {
            get {
                return (ListBoxEdit)GetValue(AssociatedListBoxProperty);
            }
            set {
                SetValue(AssociatedListBoxProperty, value);
            }
        }

        /// <summary>
        /// Throws NullReferenceException if AssociatedListBox was never set. The item's DataContext
        /// becomes the list box's selected item.
        /// </summary>
        void OnMouseDown(object sender, MouseButtonEventArgs e) {
            AssociatedListBox.SelectedItem = AssociatedObject.DataContext;
        }

        protected override void OnDetaching() {
            AssociatedObject.PreviewMouseDown -= OnMouseDown;
            base.OnDetaching();
        }
    }
}
