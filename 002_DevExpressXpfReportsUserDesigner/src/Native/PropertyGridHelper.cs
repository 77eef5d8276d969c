/*
 * Attached properties that give a PropertyGridControl its selected object and pass selection and a
 * DataViewBase down the element tree. Setting SelectedObjectDelayedBinding on a grid hands the
 * update to that grid's own ImmediateActionsManagerWithTimer. The manager is stored in a private
 * attached property and created on first use. When its action runs, it copies the value into
 * SelectedObject and reloads the grid's data. Only then does it publish the object through
 * SelectedObjectInvalidated. SelectedObject and DataView are registered as inheriting, so a value
 * set on an ancestor reaches its descendants.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Xpf.PropertyGrid.Internal;
using System.Linq.Expressions;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public sealed class PropertyGridHelper {
        public static readonly DependencyProperty SelectedObjectDelayedBindingProperty;
        public static readonly DependencyProperty SelectedObjectProperty;
        public static readonly DependencyProperty SelectedObjectInvalidatedProperty;
        public static readonly DependencyProperty DataViewProperty;
        /// <summary>
        /// Holds the per-grid action manager. Its accessors are private, so only the change handler
        /// below creates and reads it.
        /// </summary>
        [IgnoreDependencyPropertiesConsistencyChecker]
        static readonly DependencyProperty ImmediateActionsManagerProperty;

        static PropertyGridHelper() {
            var dProp = DependencyPropertyRegistrator<PropertyGridHelper>.New();
            // Only the delayed-binding registration passes a change callback. The other
            // registrations simply store values, and the two marked Inherits flow down to child
            // elements.
            dProp.RegisterAttached((PropertyGridControl d) => GetSelectedObjectDelayedBinding(d), out SelectedObjectDelayedBindingProperty, null, OnSelectedObjectDelayedBindingChanged)
                 .RegisterAttached((DependencyObject d) => GetSelectedObject(d), out SelectedObjectProperty, null, FrameworkPropertyMetadataOptions.Inherits)
                 .RegisterAttached((DependencyObject d) => GetSelectedObjectInvalidated(d), out SelectedObjectInvalidatedProperty, null)
                 .RegisterAttached((PropertyGridControl d) => GetImmediateActionsManager(d), out ImmediateActionsManagerProperty, null)
                 .RegisterAttached((DependencyObject d) => GetDataView(d), out DataViewProperty, null, FrameworkPropertyMetadataOptions.Inherits);
        }

        static ImmediateActionsManagerWithTimer GetImmediateActionsManager(PropertyGridControl d) { return (ImmediateActionsManagerWithTimer)d.GetValue(ImmediateActionsManagerProperty); }
        static void SetImmediateActionsManager(PropertyGridControl d, ImmediateActionsManagerWithTimer v) { d.SetValue(ImmediateActionsManagerProperty, v); }

        public static object GetSelectedObjectDelayedBinding(PropertyGridControl propertyGrid) {
            return propertyGrid.GetValue(SelectedObjectDelayedBindingProperty);
        }
        public static void SetSelectedObjectDelayedBinding(PropertyGridControl propertyGrid, object value) {
            propertyGrid.SetValue(SelectedObjectDelayedBindingProperty, value);
        }
        /// <summary>
        /// Keeps one manager per grid, created on the first change, so every later change goes
        /// through that same manager.
        /// </summary>
        static void OnSelectedObjectDelayedBindingChanged(PropertyGridControl propertyGrid) {
            var manager = GetImmediateActionsManager(propertyGrid);
            if(manager == null)
                SetImmediateActionsManager(propertyGrid, manager = new ImmediateActionsManagerWithTimer());

            manager.ExecuteAction(
                () => {
                    // The delayed value is read when the action runs, not when the change fired.
                    // If the action runs after several changes, the grid gets only the latest
                    // value.
                    propertyGrid.SelectedObject = GetSelectedObjectDelayedBinding(propertyGrid);
                    // InvalidateData followed by UpdateData makes the grid rebuild its rows for
                    // the new object. SelectedObjectInvalidated is set last, so anything bound to
                    // it sees a grid that already shows the object.
                    propertyGrid.InvalidateData();
                    propertyGrid.UpdateData();
                    SetSelectedObjectInvalidated(propertyGrid, propertyGrid.SelectedObject);
                }
            );
        }
        public static object GetSelectedObjectInvalidated(DependencyObject d) {
            return d.GetValue(SelectedObjectInvalidatedProperty);
        }
        public static void SetSelectedObjectInvalidated(DependencyObject d, object value) {
            d.SetValue(SelectedObjectInvalidatedProperty, value);
        }
        public static object GetSelectedObject(DependencyObject d) {
            return d.GetValue(SelectedObjectProperty);
        }
        public static void SetSelectedObject(DependencyObject d, object value) {
            d.SetValue(SelectedObjectProperty, value);
        }
        public static DataViewBase GetDataView(DependencyObject d) {
            return (DataViewBase)d.GetValue(DataViewProperty);
        }
        public static void SetDataView(DependencyObject d, DataViewBase value) {
            d.SetValue(DataViewProperty, value);
        }
    }
}
