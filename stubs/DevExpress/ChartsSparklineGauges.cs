// Stand-in for DevExpress (Sparkline views and XtraGauges dashboard gauge kinds, with the report's sparkline and gauge
// controls), written from 002's calls.
using System;
using DevExpress.Sparkline;
using DevExpress.XtraGauges.Core.Customization;

namespace DevExpress.Sparkline {
    public enum SparklineViewType { Line, Area, Bar, WinLoss }
    // How a sparkline draws its values: one view class per view type.
    public abstract class SparklineViewBase {
        public abstract SparklineViewType Type { get; }
        public System.Drawing.Color Color { get; set; }
        public static SparklineViewBase CreateView(SparklineViewType viewType) {
            switch(viewType) {
                case SparklineViewType.Area: return new AreaSparklineView();
                case SparklineViewType.Bar: return new BarSparklineView();
                case SparklineViewType.WinLoss: return new WinLossSparklineView();
                default: return new LineSparklineView();
            }
        }
        // Takes over the settings that every view has.
        public virtual void Assign(SparklineViewBase view) {
            // Only Color is copied in this stub; the DevExpress views carry further settings, such
            // as point highlighting, that Assign also takes over.
            if(view == null) return;
            Color = view.Color;
        }
        public override string ToString() { return Type.ToString(); }
    }
    public class LineSparklineView : SparklineViewBase {
        public override SparklineViewType Type { get { return SparklineViewType.Line; } }
    }
    public class AreaSparklineView : LineSparklineView {
        public override SparklineViewType Type { get { return SparklineViewType.Area; } }
    }
    public class BarSparklineView : SparklineViewBase {
        public override SparklineViewType Type { get { return SparklineViewType.Bar; } }
    }
    public class WinLossSparklineView : BarSparklineView {
        public override SparklineViewType Type { get { return SparklineViewType.WinLoss; } }
    }
}

namespace DevExpress.XtraGauges.Core.Customization {
    public enum DashboardGaugeType { Circular, Linear }
    public enum DashboardGaugeTheme { Light, Dark }
    public enum DashboardGaugeStyle {
        Circular100, Circular180, Circular270, Circular360, Circular90, CircularFull180Dial, CircularFull270Dial, CircularQuarterLeftDial,
        CircularQuarterRightDial, CircularThreeQuartersLeftDial, CircularThreeQuartersRightDial, FullCircularDial, Horizontal,
        LinearAFScale, LinearBFScale, LinearCFScale, LinearDFScale, LinearERScale, LinearFRScale, LinearFScale, LinearGRScale,
        LinearHorizontal, LinearRScale, LinearVertical, Vertical,
    }
}

namespace DevExpress.XtraGauges.Core.Model {
    static class NamespaceHolder { }
}

namespace DevExpress.XtraReports.UI {
    public partial class XRSparkline {
        SparklineViewBase view;
        public SparklineViewBase View { get { return view ?? (view = SparklineViewBase.CreateView(SparklineViewType.Line)); } set { view = value; } }
    }
    public partial class XRGauge {
        public DashboardGaugeType ViewType { get; set; }
        public DashboardGaugeStyle ViewStyle { get; set; }
        public DashboardGaugeTheme ViewTheme { get; set; }
    }
}
