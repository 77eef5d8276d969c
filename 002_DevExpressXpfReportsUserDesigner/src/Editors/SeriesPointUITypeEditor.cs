/*
 * Lets a user pick one point of an XRChart by first choosing one of its series. The chart's
 * series, the chosen series' points and the chosen point are exposed as dependency properties.
 * Changes cascade through property-changed callbacks: a new Chart fills Series, which selects the
 * first series. That fills Points and refreshes a warning text, which in turn selects the first
 * point as EditValue and sets IsPointChosen. WPF raises these callbacks only when a value actually
 * changes, so repeated assignments along the chain do nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Mvvm.Native;
using DevExpress.Charts.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class SeriesPointUITypeEditor : Control {
        public static readonly DependencyProperty EditValueProperty;
        public static readonly DependencyProperty ChartProperty;
        public static readonly DependencyProperty SelectedSeriesProperty;
        public static readonly DependencyProperty IsPointChosenProperty;
        /// <summary>
        /// Read-only properties are written only through their private keys. Bindings and outside
        /// code can read Series, Points, IsPointChosen and the status text but cannot set them.
        /// </summary>
        static readonly DependencyPropertyKey IsPointChosenPropertyKey;
        public static readonly DependencyProperty SeriesProperty;
        static readonly DependencyPropertyKey SeriesPropertyKey;
        public static readonly DependencyProperty PointsProperty;
        static readonly DependencyPropertyKey PointsPropertyKey;
        public static readonly DependencyProperty SeriesStatusInfoProperty;
        static readonly DependencyPropertyKey SeriesStatusInfoPropertyKey;
        public static readonly DependencyProperty SeriesStatusInfoVisibleProperty;
        static readonly DependencyPropertyKey SeriesStatusInfoVisiblePropertyKey;

        public SeriesPoint EditValue {
            get { return (SeriesPoint)GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }
        public XRChart Chart {
            get { return (XRChart)GetValue(ChartProperty); }
            set { SetValue(ChartProperty, value); }
        }
        public Series SelectedSeries {
            get { return (Series)GetValue(SelectedSeriesProperty); }
            set { SetValue(SelectedSeriesProperty, value); }
        }
        public bool IsPointChosen {
            get { return (bool)GetValue(IsPointChosenProperty); }
            private set { SetValue(IsPointChosenPropertyKey, value); }
        }
        public IEnumerable<Series> Series {
            get { return (IEnumerable<Series>)GetValue(SeriesProperty); }
            private set { SetValue(SeriesPropertyKey, value); }
        }
        public IEnumerable<SeriesPoint> Points {
            get { return (IEnumerable<SeriesPoint>)GetValue(PointsProperty); }
            private set { SetValue(PointsPropertyKey, value); }
        }
        public string SeriesStatusInfo {
            get { return (string)GetValue(SeriesStatusInfoProperty); }
            private set { SetValue(SeriesStatusInfoPropertyKey, value); }
        }
        public bool SeriesStatusInfoVisible {
            get { return (bool)GetValue(SeriesStatusInfoVisibleProperty); }
            private set { SetValue(SeriesStatusInfoVisiblePropertyKey, value); }
        }

        static SeriesPointUITypeEditor() {
            // EditValue binds two-way by default, so the first-point selection made by
            // OnPointsChanged flows back to whatever the editor is bound to.
            DependencyPropertyRegistrator<SeriesPointUITypeEditor>.New()
                .Register(d => d.EditValue, out EditValueProperty, null, (d) => d.OnEditValueChanged(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
                .Register(d => d.Chart, out ChartProperty, null, (d) => d.OnChartChanged())
                .Register(d => d.SelectedSeries, out SelectedSeriesProperty, null, (d) => d.OnSelectedSeriesChanged())
                .RegisterReadOnly(d => d.IsPointChosen, out IsPointChosenPropertyKey, out IsPointChosenProperty, false)
                .RegisterReadOnly(d => d.Series, out SeriesPropertyKey, out SeriesProperty, null, (d) => d.OnSeriesChanged())
                .RegisterReadOnly(d => d.Points, out PointsPropertyKey, out PointsProperty, null, (d) => d.OnPointsChanged())
                .RegisterReadOnly(d => d.SeriesStatusInfo, out SeriesStatusInfoPropertyKey, out SeriesStatusInfoProperty, null, (d) => d.OnSeriesStatusInfoChanged())
                .RegisterReadOnly(d => d.SeriesStatusInfoVisible, out SeriesStatusInfoVisiblePropertyKey, out SeriesStatusInfoVisibleProperty, false)
                .OverrideDefaultStyleKey();
        }

        void OnEditValueChanged() {
            IsPointChosen = EditValue != null;
        }
        void OnChartChanged() {
            // With yields null for a null chart, which clears Series and, through the chain,
            // SelectedSeries, Points and EditValue. By the next line OnSeriesChanged has usually
            // already set the same first series, so that assignment raises no second callback.
            Series = Chart.With(x => CreateSeriesViewModels(x.Series));
            SelectedSeries = Series.With(x => x.FirstOrDefault());
        }
        void OnSelectedSeriesChanged() {
            // Picking a series always builds Points as a new list, so OnPointsChanged runs and
            // EditValue moves to that series' first point. EditValue becomes null when the series
            // has no points or no series is selected.
            Points = SelectedSeries.With(x => GetPoints(x));
            UpdateSeriesStatusInfo();
        }
        void OnSeriesChanged() {
            SelectedSeries = Series.With(x => x.FirstOrDefault());
        }
        void OnPointsChanged() {
            EditValue = Points.With(x => x.FirstOrDefault());
        }
        void OnSeriesStatusInfoChanged() {
            SeriesStatusInfoVisible = !string.IsNullOrEmpty(SeriesStatusInfo);
        }
        void UpdateSeriesStatusInfo() {
            // Cleared first so a warning from the previously selected series never lingers; the
            // empty value also hides the status through OnSeriesStatusInfoChanged.
            SeriesStatusInfo = null;
            if(SelectedSeries == null)
                return;
            IChartContainer controller = Chart;
            // Statistics are computed over the whole underlying chart and indexed by the selected
            // series. A non-empty entry produces the localized PSSZOrderWarning text followed by a
            // message built from those entries.
            var incompatibilityInfo = CommonUtils.GetSeriesIncompatibilityStatistics(controller.Chart)[SelectedSeries];
            if(incompatibilityInfo != null && incompatibilityInfo.Count > 0)
                SeriesStatusInfo = ChartLocalizer.GetString(ChartStringId.PSSZOrderWarning) + SeriesIncompatibilityHelper.ConstructMessage(incompatibilityInfo);
        }

        /// <summary>
        /// Copies the collection into a new list holding the chart's own Series objects, so the
        /// Series property keeps a snapshot of them.
        /// </summary>
        static IEnumerable<Series> CreateSeriesViewModels(SeriesCollection seriesCollection) {
            return seriesCollection.Cast<Series>().ToList();
        }
        /// <summary>
        /// Each call returns a new list, which is what makes every series change reach
        /// OnPointsChanged even when two series hold the same points.
        /// </summary>
        static IEnumerable<SeriesPoint> GetPoints(Series series) {
            return series.Points.Cast<SeriesPoint>().ToList();
        }
    }
}
