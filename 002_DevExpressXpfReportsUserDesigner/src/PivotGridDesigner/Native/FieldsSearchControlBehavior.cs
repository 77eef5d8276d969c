/*
 * Resets the attached search control whenever IsVisible changes, in either direction, so every
 * showing of the field list starts with no search text or filter.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native {
    using DevExpress.Mvvm.UI.Interactivity;
    using DevExpress.Xpf.Editors;
    using System.Windows;
    using DevExpress.Mvvm.Native;
    using DevExpress.Mvvm.UI.Native;

    public class FieldsSearchControlBehavior : Behavior<SearchControl> {
        public static readonly DependencyProperty IsVisibleProperty;

        static FieldsSearchControlBehavior() {
            DependencyPropertyRegistrator<FieldsSearchControlBehavior>.New()
                .Register(d => d.IsVisible, out IsVisibleProperty, false, d => d.OnIsVisibleChanged());
        }

        public bool IsVisible {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }
        void OnIsVisibleChanged() {
            // Do skips the call while the behavior is not attached to a control.
            AssociatedObject.Do(x => x.FilterCriteria = null);
            AssociatedObject.Do(x => x.SearchText = null);
        }
    }
}
