/*
 * Attachable behavior that forwards two field-list settings, complex-property display and property
 * sort order, onto the ReportDesigner it is attached to through ReportDesigner's static setters.
 * Values are pushed once when the behavior attaches and again whenever either dependency property
 * changes.
 */
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Data;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraReports.Design;
using DevExpress.XtraReports.Native.FieldList;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public class ReportDesignerFieldListOptionsBehavior : Behavior<ReportDesigner> {
        public static readonly DependencyProperty ShowComplexPropertiesProperty;
        public static readonly DependencyProperty PropertiesSortOrderProperty;

        static ReportDesignerFieldListOptionsBehavior() {
            // Registers both properties with defaults ShowComplexProperties.First and
            // ColumnSortOrder.Ascending, each wired to its own change handler.
            var dependencyPropertyRegistrator = DependencyPropertyRegistrator<ReportDesignerFieldListOptionsBehavior>.New()
                .Register(x => x.ShowComplexProperties, out ShowComplexPropertiesProperty, ShowComplexProperties.First, d => d.OnShowComplexPropertiesChanged())
                .Register(x => x.PropertiesSortOrder, out PropertiesSortOrderProperty, ColumnSortOrder.Ascending, d => d.OnPropertiesSortOrderChanged());
        }
        protected override void OnAttached() {
            // Pushes the current values here because changes made before attaching were skipped by
            // the handlers.
            base.OnAttached();
            ReportDesigner.SetShowComplexProperties(AssociatedObject, ShowComplexProperties);
            ReportDesigner.SetPropertiesSortOrder(AssociatedObject, PropertiesSortOrder);
        }

        void OnShowComplexPropertiesChanged() {
            // Before attaching there is no designer to update, and OnAttached applies the value
            // later.
            if (AssociatedObject == null)
                return;
            ReportDesigner.SetShowComplexProperties(AssociatedObject, ShowComplexProperties);
        }
        void OnPropertiesSortOrderChanged() {
            // Same deferral as above: OnAttached applies the sort order once a designer exists.
            if (AssociatedObject == null)
                return;
            ReportDesigner.SetPropertiesSortOrder(AssociatedObject, PropertiesSortOrder);
        }

        public ShowComplexProperties ShowComplexProperties {
            get { return (ShowComplexProperties)GetValue(ShowComplexPropertiesProperty); }
            set { SetValue(ShowComplexPropertiesProperty, value); }
        }
        public ColumnSortOrder PropertiesSortOrder {
            get { return (ColumnSortOrder)GetValue(PropertiesSortOrderProperty); }
            set { SetValue(PropertiesSortOrderProperty, value); }
        }
    }
}
