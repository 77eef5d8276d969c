/*
 * Adapts a ReportDesignerPropertyGrid to its expressions view. On attach it binds its own
 * SelectedObject and ShowCategories one-way to the grid's properties, switches the grid to custom
 * sorting and hooks its Sort and CustomExpand events. When expressions are shown and the selection
 * is a PropertiesSelector, it hides categories and saves the previous mode in a field. When the
 * selection becomes anything else, it turns expressions off and restores the saved mode. A Locker
 * stops the Hidden value, which flows back through the binding, from overwriting the saved mode.
 */
using System;
using System.Linq;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Data.Controls.ExpressionEditor;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Xpf.Reports.UserDesigner.PropertyGrid;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class CustomExpressionsViewBehavior : Behavior<ReportDesignerPropertyGrid> {
        #region static
        public static readonly DependencyProperty SelectedObjectProperty;
        public static readonly DependencyProperty ShowCategoriesProperty;
        static CustomExpressionsViewBehavior() {
            // Both properties get change callbacks. Registration runs once per type, before any
            // instance exists.
            DependencyPropertyRegistrator<CustomExpressionsViewBehavior>.New()
                .Register(x => x.SelectedObject, out SelectedObjectProperty, null,
                    d => { d.OnSelectionChanged(); })
                .Register(x => x.ShowCategories, out ShowCategoriesProperty, CategoriesShowMode.Visible,
                          d => { d.OnShowCategoriesChanged(); });
        }
        #endregion

        #region props
        public object SelectedObject {
            get { return (object)GetValue(SelectedObjectProperty); }
            set { SetValue(SelectedObjectProperty, value); }
        }

        public CategoriesShowMode ShowCategories {
            get { return (CategoriesShowMode)GetValue(ShowCategoriesProperty); }
            set { SetValue(ShowCategoriesProperty, value); }
        }
        #endregion

        # region logic methods

        void OnShowCategoriesChanged() {
            // This is skipped while OnSelectionChanged holds the lock. Otherwise the Hidden value
            // it writes to the grid would come back through the binding and replace the saved
            // mode.
            showCategoriesLocker.DoLockedActionIfNotLocked(() => {
                showCategories = AssociatedObject.ShowCategories;
            });
        }

        protected override void OnAttached() {
            base.OnAttached();
            // The bindings run one-way from the grid, so the callbacks react to the grid's
            // changes; nothing is pushed back to the grid through them.
            BindingOperations.SetBinding(this, SelectedObjectProperty,
                                         new Binding("SelectedObject") { Source = AssociatedObject, Mode = BindingMode.OneWay });
            BindingOperations.SetBinding(this, ShowCategoriesProperty,
                                         new Binding("ShowCategories") { Source = AssociatedObject, Mode = BindingMode.OneWay });
            // Custom mode pairs with the Sort handler subscribed next, which supplies the row
            // order.
            AssociatedObject.SortMode = PropertyGridSortMode.Custom;
            AssociatedObject.Sort += OnSort;
            AssociatedObject.CustomExpand += OnCustomExpand;
        }

        #region Show/Hide expressions

        /// <summary>
        /// With expressions off, only the saved mode is restored. Example: the saved mode is
        /// Visible and a PropertiesSelector is selected, so Visible is saved and the grid shows
        /// Hidden; selecting a control then turns expressions off and the grid returns to Visible.
        /// </summary>
        void OnSelectionChanged() {
            if(AssociatedObject.ShowExpressions)
            showCategoriesLocker.DoLockedAction(() => {
                if(!(SelectedObject is PropertiesSelector)) {
                    AssociatedObject.ShowExpressions = false;
                    AssociatedObject.ShowCategories = showCategories;
                }
                else {
                    showCategories = AssociatedObject.ShowCategories;
                    AssociatedObject.ShowCategories = CategoriesShowMode.Hidden;
                }
            });
            else
                AssociatedObject.ShowCategories = showCategories;
        }

        /// <summary>
        /// Saved category mode. It starts as Visible, matching the ShowCategories default.
        /// </summary>
        private CategoriesShowMode showCategories = CategoriesShowMode.Visible;
        private readonly Locker showCategoriesLocker = new Locker();
        #endregion Show/Hide expressions
        #region sort logic
        /// <summary>
        /// Acts only during initial expansion. Rows whose type is exactly
        /// SelectionModel&lt;RootExpressionObject&gt; open expanded; other rows keep the grid's
        /// default.
        /// </summary>
        void OnCustomExpand(object sender, CustomExpandEventArgs args) {
            if(args.IsInitializing)
            if(args.Row.Type == typeof(DevExpress.Diagram.Core.SelectionModel<RootExpressionObject>))
                args.IsExpanded = true;
        }
        /// <summary>
        /// In expressions mode, rows without children come first, because false sorts before true,
        /// and then sort by header. Otherwise, non-category rows precede categories, then sort by
        /// header. Example: leaf "B" and parent "A" give B, A.
        /// </summary>
        void OnSort(object sender, PropertyGridSortingEventArgs args) {
            args.ResultCollection = AssociatedObject.ShowExpressions ?
                args.SourceCollection.OrderBy(x => x.Children.Any()).ThenBy(x => x.Header) :
                args.SourceCollection.OrderBy(x => x.IsCategory).ThenBy(x => x.Header);
        }
        #endregion sort logic
        #endregion logic methods
    }
}
