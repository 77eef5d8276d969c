// Stand-in for DevExpress (the report's chart control, XRChart, and its chart model links), written from 002's calls.
using System;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts {
    public class HotTrackEventArgs : EventArgs {
        public HotTrackEventArgs(object obj) { Object = obj; }
        public object Object { get; private set; }
    }
    public delegate void HotTrackEventHandler(object sender, HotTrackEventArgs e);
}

namespace DevExpress.XtraCharts.Native {
    // Tells which chart element the pointer is over or has selected.
    public interface IChartInteractionProvider {
        event HotTrackEventHandler ObjectHotTracked;
        event HotTrackEventHandler ObjectSelected;
    }
}

namespace DevExpress.XtraReports.UI {
    using Diagram = DevExpress.XtraCharts.Diagram;
    // The report's chart control: it holds one chart and hands out its parts.
    public partial class XRChart : IChartContainer, IChartInteractionProvider, System.ComponentModel.ISupportInitialize {
        Chart chart;
        public Chart Chart { get { return chart ?? (chart = new Chart(this)); } }
        public Diagram Diagram { get { return Chart.Diagram; } set { Chart.Diagram = value; } }
        public SeriesCollection Series { get { return Chart.Series; } }
        public SeriesTemplate SeriesTemplate { get { return Chart.SeriesTemplate; } }
        public Legend Legend { get { return Chart.Legend; } }
        public LegendCollection Legends { get { return Chart.Legends; } }
        public ChartTitleCollection Titles { get { return Chart.Titles; } }
        public AnnotationCollection Annotations { get { return Chart.Annotations; } }
        public AnnotationRepository AnnotationRepository { get { return Chart.AnnotationRepository; } }
        public PaletteRepository PaletteRepository { get { return Chart.PaletteRepository; } }
        public PaletteRepository IndicatorsPaletteRepository { get { return Chart.IndicatorsPaletteRepository; } }
        // Nothing is drawn, so the pointer never rests on an element: no event is raised.
        public event HotTrackEventHandler ObjectHotTracked { add { } remove { } }
        public event HotTrackEventHandler ObjectSelected { add { } remove { } }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
