// The chart item's view of its chart's series, as the design surface edits them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    // The series of a report chart. A change freezes the chart's diagram first and unfreezes it afterwards, so the
    // diagram is not rebuilt for a series list in the middle of a change.
    public class XRSeriesCollection : IList<Series> {
        readonly XRChart chart;
        readonly Action freeze;
        readonly Action unfreeze;
        public XRSeriesCollection(XRChart chart, Action freeze, Action unfreeze) {
            this.chart = chart;
            this.freeze = freeze;
            this.unfreeze = unfreeze;
        }
        SeriesCollection Series { get { return chart.Series; } }
        /// <summary>Set while a chart property rebuilds the series items itself: changes then pass without freezing the diagram.</summary>
        public bool IsBlocked { get; set; }
        void Change(Action action) {
            if(IsBlocked) {
                action();
                return;
            }
            freeze();
            try {
                action();
            } finally {
                unfreeze();
            }
        }
        public Series this[int index] {
            get { return Series[index]; }
            set { Change(() => { Series.RemoveAt(index); Series.Insert(index, value); }); }
        }
        public int Count { get { return Series.Count; } }
        public bool IsReadOnly { get { return false; } }
        public int IndexOf(Series item) { return Series.IndexOf(item); }
        public bool Contains(Series item) { return Series.Contains(item); }
        public void Insert(int index, Series item) { Change(() => Series.Insert(index, item)); }
        public void Add(Series item) { Change(() => Series.Add(item)); }
        public void RemoveAt(int index) { Change(() => Series.RemoveAt(index)); }
        public bool Remove(Series item) {
            if(!Contains(item))
                return false;
            Change(() => Series.Remove(item));
            return true;
        }
        public void Clear() { Change(() => Series.Clear()); }
        public void CopyTo(Series[] array, int arrayIndex) { Series.ToArray().CopyTo(array, arrayIndex); }
        public IEnumerator<Series> GetEnumerator() { return ((IEnumerable<Series>)Series).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
