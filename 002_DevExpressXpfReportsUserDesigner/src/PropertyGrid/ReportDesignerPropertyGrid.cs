/*
 * A property grid for a report designer that works out which set of properties to show from two
 * flags. It replaces its template's top panel with a supplied template and turns off logical
 * scrolling in its view. A multi-value converter wraps a selected report control in a
 * PropertiesSelector built from that mode and the diagram's root item. When the selection moves
 * away from such a selector, the grid unsubscribes it. Error event args carry an exception with a
 * derived message and flags telling handlers whether to rethrow or show it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System.Windows.Markup;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.PropertyGrid {
    public class ReportDesignerPropertyGrid : PropertyGridControl {
        public static readonly DependencyPropertyKey ActualPropertiesShowModePropertyKey;
        public static readonly DependencyProperty ActualPropertiesShowModeProperty;
        public static readonly DependencyProperty ShowFavoritePropertiesProperty;
        public static readonly DependencyProperty ShowExpressionsProperty;
        public static readonly DependencyProperty TopPanelTemplateProperty;

        public bool ShowExpressions {
            get { return (bool)GetValue(ShowExpressionsProperty); }
            set { SetValue(ShowExpressionsProperty, value); }
        }
        public bool ShowFavoriteProperties {
            get { return (bool)GetValue(ShowFavoritePropertiesProperty); }
            set { SetValue(ShowFavoritePropertiesProperty, value); }
        }
        public PropertiesShowMode ActualPropertiesShowMode {
            get { return (PropertiesShowMode)GetValue(ActualPropertiesShowModeProperty); }
            private set { SetValue(ActualPropertiesShowModePropertyKey, value); }
        }
        public DataTemplate TopPanelTemplate {
            get { return (DataTemplate)GetValue(TopPanelTemplateProperty); }
            set { SetValue(TopPanelTemplateProperty, value); }
        }
        /// <summary>
        /// ShowFavoriteProperties and ShowExpressions both register UpdatePropertiesShowMode as
        /// their change callback, so ActualPropertiesShowMode is recomputed whenever either
        /// changes. ActualPropertiesShowMode starts as Common and can be set only through its
        /// private key.
        /// </summary>
        static ReportDesignerPropertyGrid() {
            DependencyPropertyRegistrator<ReportDesignerPropertyGrid>.New()
                .Register(d => d.TopPanelTemplate, out TopPanelTemplateProperty, null)
                .RegisterReadOnly(d => d.ActualPropertiesShowMode, out ActualPropertiesShowModePropertyKey, out ActualPropertiesShowModeProperty, PropertiesShowMode.Common)
                .Register(d => d.ShowFavoriteProperties, out ShowFavoritePropertiesProperty, false, d => d.UpdatePropertiesShowMode())
                .Register(d => d.ShowExpressions, out ShowExpressionsProperty, false, d => d.UpdatePropertiesShowMode());
        }
        /// <summary>
        /// ShowExpressions wins over favorites: both true gives Expressions, only
        /// ShowFavoriteProperties gives Favorites, and neither gives Common.
        /// </summary>
        void UpdatePropertiesShowMode() {
            if(ShowExpressions) {
                ActualPropertiesShowMode = PropertiesShowMode.Expressions;
                return;
            }
            ActualPropertiesShowMode = ShowFavoriteProperties ? PropertiesShowMode.Favorites : PropertiesShowMode.Common;
        }
        protected override void UpdateDataViewByShowCategories() {
            base.UpdateDataViewByShowCategories();
            // After the base updates DataView, the current DataView is handed to
            // PropertyGridHelper for this grid, so the helper follows every rebuild.
            PropertyGridHelper.SetDataView(this, DataView);
        }
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // The top panel is found by its template part name; the as cast yields null if the
            // part is absent or of another type.
            var panel = GetTemplateChild("PART_TopPanel") as ContentControl;
            InjectPropertiesSourceSelector(panel);
        }
        protected override void OnSelectedObjectChanged(object oldValue, object newValue) {
            base.OnSelectedObjectChanged(oldValue, newValue);
            // Only a PropertiesSelector from the previous selection is unsubscribed; any other old
            // value is left untouched.
            var oldObjectProvider = oldValue as PropertiesSelector;
            if(oldObjectProvider == null) return;
            oldObjectProvider.UnSubscribeFromPropertiesChanged();
        }
        void InjectPropertiesSourceSelector(ContentControl panel) {
            var grid = panel.Content as System.Windows.Controls.Grid;
            if(grid == null || TopPanelTemplate == null) return;
            // The grid must hold at least one child; the first one is replaced at index 0 by a
            // ContentControl showing TopPanelTemplate, so later children keep their positions.
            grid.Children.Remove(grid.Children[0]);
            var newPanel = new ContentControl { ContentTemplate = TopPanelTemplate };
            grid.Children.Insert(0, newPanel);
        }
        protected override PropertyGridView CreatePropertyGridView() {
            return new ReportDesignerPropertyGridView();
        }
        class ReportDesignerPropertyGridView : DevExpress.Xpf.PropertyGrid.PropertyGridView {
            public override void OnApplyTemplate() {
                base.OnApplyTemplate();
                // Do runs only when ScrollViewer is not null; CanContentScroll false makes the
                // viewer scroll by pixels instead of by whole items.
                ScrollViewer.Do(x => x.CanContentScroll = false);
            }
        }
    }

    public class SelectedObjectToPropertiesSelectorConverter : MarkupExtension, System.Windows.Data.IMultiValueConverter {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
        object System.Windows.Data.IMultiValueConverter.Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // While any bound input is still null or unset, the converter yields null instead of
            // failing the type checks below.
            if(values.Any(x => x == null || x == DependencyProperty.UnsetValue)) return null;
            var selectedObject = Guard.ArgumentMatchType<DevExpress.Diagram.Core.Native.IRaisePropertyChangedMultiModel>(values[0], "values[0]");
            // values[0] must be the multi-model; values[1] is read as a PropertiesShowMode only
            // for XRControl items, and every other item is returned unchanged.
            if(selectedObject.GetUnderlyingItem().XRObject is DevExpress.XtraReports.UI.XRControl) {
                var mode = Guard.ArgumentMatchType<PropertiesShowMode>(values[1], "values[1]");
                var diagramItem = (DevExpress.Xpf.Diagram.DiagramItem)selectedObject.GetUnderlyingItem();
                // The selector also gets the diagram's root item, which must be an
                // XtraReportDiagramItem or the cast throws.
                return new PropertiesSelector(selectedObject, mode, (XRDiagram.XtraReportDiagramItem)diagramItem.GetDiagram().RootItem);
            } else
                return selectedObject;
        }
        object[] System.Windows.Data.IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            // The converter is one-way; any attempt to convert back throws.
            throw new NotSupportedException();
        }
    }

    class FavoriteAttribute : Attribute { }

    public class ReportDesignerPropertyGridErrorEventArgs : RoutedEventArgs {
        readonly Exception exception;

        /// <summary>
        /// Defaults are a message from ExceptionHelper.GetInnerErrorMessage, no rethrow and a shown
        /// message; handlers may change all three.
        /// </summary>
        public ReportDesignerPropertyGridErrorEventArgs(Exception exception, RoutedEvent routedEvent, object source)
            : base(routedEvent, source) {
            this.exception = exception;
            ErrorMessage = ExceptionHelper.GetInnerErrorMessage(exception);
            Rethrow = false;
            ShowErrorMessage = true;
        }
        public Exception Exception {
            get { return exception; }
        }
        public string ErrorMessage { get; set; }
        public bool Rethrow { get; set; }
        public bool ShowErrorMessage { get; set; }
    }
}
