/*
 * Supplies the gallery groups of chart series view types for one ribbon insert-series category.
 * The constructor takes a SeriesType category and builds its groups once. ProvideValue then hands
 * that same collection to XAML on each call. Each group pairs a caption with a list of view types,
 * and each view type becomes an item carrying its string ID, its image and the view type itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Markup;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class RibbonInsertChartSeriesDataProvider : MarkupExtension {
		readonly SeriesType type;
		readonly IEnumerable<ChartElementGroup> seriesGroups;

		public RibbonInsertChartSeriesDataProvider(SeriesType type) {
			this.type = type;
			// Groups are built eagerly, so an unsupported category throws at construction time
			// rather than when the value is first requested.
			this.seriesGroups = GetSeriesGroup(type);
		}
		static IEnumerable<ChartElementGroup> GetSeriesGroup(SeriesType type) {
			switch(type) {
				case SeriesType.Bar: return GetBarGroups();
				case SeriesType.Line: return GetLineGroups();
				case SeriesType.Area: return GetAreaGroups();
				case SeriesType.Range: return GetRangeGroups();
				case SeriesType.PieAndDoughnut: return GetPieAndDoughnutGroups();
				case SeriesType.RadarAndPolar: return GetRadarAndPolarGroups();
				case SeriesType.Other: return GetOtherGroups();
				// Any SeriesType without a case here throws InvalidOperationException.
				default: throw new InvalidOperationException();
			}
		}
		static IEnumerable<ChartElementGroup> GetBarGroups() {
			// List order sets the order of groups and of the items within each group in the
			// returned collection; here 2D bar views come before 3D ones.
			List<ChartElementGroup> groups = new List<ChartElementGroup> {
				CreateGroup(ReportDesignerStringId.ChartDesigner_AddSeriesGallery_BarSeriesGroup, new[] { ViewType.Bar, ViewType.StackedBar, ViewType.FullStackedBar, ViewType.SideBySideStackedBar, ViewType.SideBySideFullStackedBar }),
				CreateGroup(ReportDesignerStringId.ChartDesigner_AddSeriesGallery_BarSeries3DGroup, new[] { ViewType.Bar3D, ViewType.StackedBar3D, ViewType.FullStackedBar3D, ViewType.SideBySideStackedBar3D, ViewType.SideBySideFullStackedBar3D, ViewType.ManhattanBar }),
			};
			return groups;
		}
		static IEnumerable<ChartElementGroup> GetLineGroups() {
			List<ChartElementGroup> groups = new List<ChartElementGroup> {
				CreateGroup(ReportDesignerStringId.ChartDesigner_AddSeriesGallery_LineSeriesGroup, new[] { ViewType.Line, ViewType.StackedLine, ViewType.FullStackedLine, ViewType.StepLine, ViewType.Spline, ViewType.ScatterLine, ViewType.SwiftPlot }),
				CreateGroup(ReportDesignerStringId.ChartDesigner_AddSeriesGallery_LineSeries3DGroup, new[] { ViewType.Line3D, ViewType.StackedLine3D, ViewType.FullStackedLine3D, ViewType.StepLine3D, ViewType.Spline3D }),
			};
			return groups;
		}
		static IEnumerable<ChartElementGroup> GetAreaGroups() {
			List<ChartElementGroup> groups = new List<ChartElementGroup> {
				CreateGroup(ReportDesignerStringId.ChartDesigner_AddSeriesGallery_AreaSeriesGroup, new[] { ViewType.Area, ViewType.StackedArea, ViewType.FullStackedArea, ViewType.StackedStepArea, ViewType.FullStackedSplineArea, ViewType.StepArea, ViewType.SplineArea, ViewType.StackedSplineArea, ViewType.FullStackedStepArea }),
				CreateGroup(ReportDesignerStringId.ChartDesigner_AddSeriesGallery_AreaSeries3DGroup, new[] { ViewType.Area3D, ViewType.StackedArea3D, ViewType.FullStackedArea3D, ViewType.StepArea3D, ViewType.SplineArea3D, ViewType.StackedSplineArea3D, ViewType.FullStackedSplineArea3D }),
			};
			return groups;
		}
		static IEnumerable<ChartElementGroup> GetRangeGroups() {
			// Range has a single group that mixes 2D and 3D views.
			List<ChartElementGroup> groups = new List<ChartElementGroup> {
				CreateGroup(ReportDesignerStringId.ChartDesigner_AddSeriesGallery_RangeSeriesGroup, new[] { ViewType.RangeBar, ViewType.SideBySideRangeBar, ViewType.RangeArea, ViewType.RangeArea3D }),
			};
			return groups;
		}
		static IEnumerable<ChartElementGroup> GetPieAndDoughnutGroups() {
			List<ChartElementGroup> groups = new List<ChartElementGroup> {
				CreateGroup("Pie Series", new[] { ViewType.Pie, ViewType.Pie3D}),
				CreateGroup("Doughnut Series", new[] { ViewType.Doughnut, ViewType.Doughnut3D, ViewType.NestedDoughnut })
			};
			return groups;
		}
		static IEnumerable<ChartElementGroup> GetRadarAndPolarGroups() {
			List<ChartElementGroup> groups = new List<ChartElementGroup> {
				CreateGroup(ReportDesignerStringId.ChartDesigner_AddSeriesGallery_RadarSeriesGroup, new[] { ViewType.RadarPoint, ViewType.RadarLine, ViewType.ScatterRadarLine, ViewType.RadarArea, ViewType.RadarRangeArea }),
				CreateGroup(ReportDesignerStringId.ChartDesigner_AddSeriesGallery_PolarSeriesGroup, new[] { ViewType.PolarPoint, ViewType.PolarLine, ViewType.ScatterPolarLine, ViewType.PolarArea, ViewType.PolarRangeArea })
			};
			return groups;
		}
		static IEnumerable<ChartElementGroup> GetOtherGroups() {
			List<ChartElementGroup> groups = new List<ChartElementGroup> {
				CreateGroup(ReportDesignerStringId.ChartDesigner_AddSeriesGallery_PointAndBubbleSeriesGroup, new[] { ViewType.Point, ViewType.Bubble }),
				CreateGroup(ReportDesignerStringId.ChartDesigner_AddSeriesGallery_FunnelSeriesGroup, new[] { ViewType.Funnel, ViewType.Funnel3D }),
				CreateGroup(ReportDesignerStringId.ChartDesigner_AddSeriesGallery_FinancialSeriesGroup, new[] { ViewType.Stock, ViewType.CandleStick }),
				CreateGroup(ReportDesignerStringId.ChartDesigner_AddSeriesGallery_GanttSeriesGroup, new[] { ViewType.Gantt, ViewType.SideBySideGantt }),
			};
			return groups;
		}
		/// <summary>
		/// Resolves the string ID to its text, then shares the string overload's item-building
		/// loop.
		/// </summary>
		static ChartElementGroup CreateGroup(ReportDesignerStringId captionId, ViewType[] viewTypes) {
			return CreateGroup(captionId.GetString(), viewTypes);
		}
		static ChartElementGroup CreateGroup(string captionId, ViewType[] viewTypes) {
			List<ChartElementItem> items = new List<ChartElementItem>();
			foreach(ViewType viewType in viewTypes) {
				string name = SeriesViewFactory.GetStringID(viewType);
				// The view type's position in SeriesViewFactory.ViewTypes is used as the index
				// into SeriesViewImages, so the two must stay parallel. IndexOf returns -1 for a
				// view type missing from ViewTypes, which is not a valid image index.
				int index = Array.IndexOf(SeriesViewFactory.ViewTypes, viewType);
				System.Windows.Media.ImageSource icon = WinImageHelper.GetImageSource(SeriesViewFactory.SeriesViewImages[index]);
				items.Add(new ChartElementItem(name, icon, viewType));
			}
			// The group is given the caption text, not an ID, despite the parameter name.
			return new ChartElementGroup(captionId, items);
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			// Returns the same cached collection on every call instead of rebuilding it.
			return seriesGroups;
		}
	}
}
