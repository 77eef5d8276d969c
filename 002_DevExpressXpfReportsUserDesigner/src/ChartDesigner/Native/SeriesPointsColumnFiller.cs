/*
 * Behavior that rebuilds a GridControl's columns to fit the points of the bound Series. Columns
 * are filled when the behavior attaches, and again on each Series change while attached; each fill
 * clears the grid's columns first. The layout is an argument column, one column per view value,
 * then a color column, so a view with two values yields four columns.
 */
using System;
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public class SeriesPointsColumnFiller : Behavior<GridControl> {
        public static readonly System.Windows.DependencyProperty SeriesProperty;

        static SeriesPointsColumnFiller() {
            DependencyPropertyRegistrator<SeriesPointsColumnFiller>.New()
                .Register(d => d.Series, out SeriesProperty, (Series)null, d => d.OnSeriesChanged());
        }

        protected override void OnAttached() {
            base.OnAttached();
            FillColumns(this.Series);
        }
        public Series Series {
            get { return (Series)GetValue(SeriesProperty); }
            set { this.SetValue(SeriesProperty, value); }
        }
        /// <summary>
        /// Changes that arrive before attachment are ignored; OnAttached later fills the columns
        /// from whatever Series is current at that time.
        /// </summary>
        void OnSeriesChanged() {
            if(!IsAttached)
                return;
            FillColumns(Series);
        }
        void FillColumns(Series series) {
            // Clearing comes first, so a null Series leaves the grid with no columns.
            AssociatedObject.Columns.Clear();
            if(Series == null)
                return;
            AssociatedObject.Columns.Add(CreateArgumentColumn(series.ActualArgumentScaleType));
            foreach(GridColumn column in CreateValuesColumns(series))
                AssociatedObject.Columns.Add(column);
            AssociatedObject.Columns.Add(CreateColorColumn());
        }
        /// <summary>
        /// Chosen by the series' actual argument scale. DateTime binds DateTimeArgument with a date
        /// editor; every other scale binds Argument with the default editor.
        /// </summary>
        GridColumn CreateArgumentColumn(ScaleType scaleType) {
            var column = new GridColumn() { Header = ChartLocalizer.GetString(ChartStringId.Argument) };
            if(scaleType == ScaleType.DateTime) {
                column.FieldName = "DateTimeArgument";
                column.EditSettings = new DateEditSettings();
            } else
                column.FieldName = "Argument";
            return column;
        }
        /// <summary>
        /// Each value column uses the view's caption as both header and field name and records the
        /// value's position in Tag. Value columns are unbound DateTime with a date editor when the
        /// series' value scale is DateTime, and unbound Decimal otherwise. The argument column uses
        /// ActualArgumentScaleType, while these columns use ValueScaleType.
        /// </summary>
        IEnumerable<GridColumn> CreateValuesColumns(Series series) {
            List<GridColumn> result = new List<GridColumn>();
            SeriesViewBase view = series.View;
            for(int i = 0; i < view.ValuesCount; i++) {
                string caption = view.GetValueCaption(i);
                var column = new GridColumn() { Header = caption, FieldName = caption, Tag = i };
                if(series.ValueScaleType == ScaleType.DateTime) {
                    column.UnboundType = UnboundColumnType.DateTime;
                    column.EditSettings = new DateEditSettings();
                } else
                    column.UnboundType = UnboundColumnType.Decimal;
                result.Add(column);
            }
            return result;
        }
        /// <summary>
        /// Unbound object column named UnboundColor, edited with a popup color picker.
        /// </summary>
        GridColumn CreateColorColumn() {
            return new GridColumn() {
                Header = ChartLocalizer.GetString(ChartStringId.Color),
                FieldName = "UnboundColor",
                EditSettings = new PopupColorEditSettings(),
                UnboundType = UnboundColumnType.Object
            };
        }
    }
}
