/*
 * Builds the gallery of chart view types offered when adding a series, and turns a picked view
 * type into a new series. CreateGroups runs from the base class constructor. It registers fourteen
 * captioned groups in the order written, and RegisterGroup builds the items of each group from the
 * ViewType values listed for it. When an item is picked, the base class passes its ViewType to
 * ConvertSelectedItem, which wraps it in a Series with an empty name for the selection command.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Media;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public class AddSeriesControl : ChartDesignerGalleryControlBase {
        /// <summary>
        /// The item is the Value of the clicked ChartElementItem, which RegisterGroup sets to a
        /// ViewType. Guard checks the type before the cast, and the new series always gets an empty
        /// name.
        /// </summary>
        protected override object ConvertSelectedItem(object item) {
            Guard.ArgumentMatchType<ViewType>(item, "item");
            return new Series(string.Empty, (ViewType)item);
        }
        /// <summary>
        /// This runs from the base constructor before any derived constructor body, so it uses only
        /// static data. Each call appends one group. ChangeSeriesViewTypeControl inherits this
        /// method, so editing these arrays changes which view types both the add and the change
        /// galleries offer.
        /// </summary>
        protected override IEnumerable<ChartElementGroup> CreateGroups() {
            List<ChartElementGroup> groupedItems = new List<ChartElementGroup>();
            RegisterGroup(groupedItems, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_BarSeriesGroup, new ViewType[] { ViewType.Bar, ViewType.StackedBar, ViewType.FullStackedBar, ViewType.SideBySideStackedBar, ViewType.SideBySideFullStackedBar });
            RegisterGroup(groupedItems, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_BarSeries3DGroup, new ViewType[] { ViewType.Bar3D, ViewType.StackedBar3D, ViewType.FullStackedBar3D, ViewType.ManhattanBar, ViewType.SideBySideStackedBar3D, ViewType.SideBySideFullStackedBar3D });
            RegisterGroup(groupedItems, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_PointAndBubbleSeriesGroup, new ViewType[] { ViewType.Point, ViewType.Bubble });
            RegisterGroup(groupedItems, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_LineSeriesGroup, new ViewType[] { ViewType.Line, ViewType.StackedLine, ViewType.FullStackedLine, ViewType.StepLine, ViewType.Spline, ViewType.ScatterLine, ViewType.SwiftPlot });
            RegisterGroup(groupedItems, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_LineSeries3DGroup, new ViewType[] { ViewType.Line3D, ViewType.StackedLine3D, ViewType.FullStackedLine3D, ViewType.StepLine3D, ViewType.Spline3D });
            RegisterGroup(groupedItems, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_AreaSeriesGroup, new ViewType[] { ViewType.Area, ViewType.StackedArea, ViewType.FullStackedArea, ViewType.StackedStepArea, ViewType.FullStackedStepArea, ViewType.StepArea, ViewType.SplineArea, ViewType.StackedSplineArea, ViewType.FullStackedSplineArea });
            RegisterGroup(groupedItems, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_AreaSeries3DGroup, new ViewType[] { ViewType.Area3D, ViewType.StackedArea3D, ViewType.FullStackedArea3D, ViewType.StepArea3D, ViewType.SplineArea3D, ViewType.StackedSplineArea3D, ViewType.FullStackedSplineArea3D });
            RegisterGroup(groupedItems, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_RangeSeriesGroup, new ViewType[] { ViewType.RangeBar, ViewType.SideBySideRangeBar, ViewType.RangeArea, ViewType.RangeArea3D });
            RegisterGroup(groupedItems, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_PieAndDoughnutSeriesGroup, new ViewType[] { ViewType.Pie, ViewType.Doughnut, ViewType.NestedDoughnut, ViewType.Pie3D, ViewType.Doughnut3D });
            RegisterGroup(groupedItems, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_FunnelSeriesGroup, new ViewType[] { ViewType.Funnel, ViewType.Funnel3D });
            RegisterGroup(groupedItems, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_RadarSeriesGroup, new ViewType[] { ViewType.RadarPoint, ViewType.RadarLine, ViewType.ScatterRadarLine, ViewType.RadarArea, ViewType.RadarRangeArea });
            RegisterGroup(groupedItems, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_PolarSeriesGroup, new ViewType[] { ViewType.PolarPoint, ViewType.PolarLine, ViewType.ScatterPolarLine, ViewType.PolarArea, ViewType.PolarRangeArea });
            RegisterGroup(groupedItems, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_FinancialSeriesGroup, new ViewType[] { ViewType.Stock, ViewType.CandleStick });
            RegisterGroup(groupedItems, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_GanttSeriesGroup, new ViewType[] { ViewType.Gantt, ViewType.SideBySideGantt });

            return groupedItems;
        }

        /// <summary>
        /// Builds one group. For each view type, the caption comes from SeriesViewFactory's string
        /// id. The image is the entry at the same position in SeriesViewImages as the view type
        /// holds in ViewTypes, so those two collections must stay in step.
        /// </summary>
        private static void RegisterGroup(IList<ChartElementGroup> groupedItems, ReportDesignerStringId stringId, ViewType[] viewTypes) {
            List<ChartElementItem> items = new List<ChartElementItem>();
            foreach(ViewType viewType in viewTypes) {
                string caption = SeriesViewFactory.GetStringID(viewType);
                // Array.IndexOf returns -1 when the view type is missing from ViewTypes, so every
                // type listed in CreateGroups must appear there. For example, if a type sat at
                // position 5 of ViewTypes, image 5 of SeriesViewImages would be used.
                int rawValue = Array.IndexOf(SeriesViewFactory.ViewTypes, viewType);
                ImageSource image = DevExpress.Xpf.Reports.UserDesigner.Native.WinImageHelper.GetImageSource(SeriesViewFactory.SeriesViewImages[rawValue]);
                // The ViewType itself is stored as the item value, which SelectItem later hands to
                // ConvertSelectedItem.
                items.Add(new ChartElementItem(caption, image, viewType));
            }
            // The group title is localized from the group's string id. An empty viewTypes array
            // would still add a group, with no items.
            groupedItems.Add(new ChartElementGroup(ReportDesignerLocalizer.GetString(stringId), items));
        }
    }
}
