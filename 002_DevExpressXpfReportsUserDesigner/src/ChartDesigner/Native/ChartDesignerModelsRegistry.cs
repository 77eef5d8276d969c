/*
 * Fills two model factories with constructors for diagram items, one per component or
 * chart-element type the chart designer can show. Each interface is implemented explicitly, so
 * which set of mappings runs depends on the interface the caller uses to reach Register. Every
 * lambda builds a fresh diagram item each time the factory invokes it, so no item instance is
 * shared between components. Both broad types and more specific ones are registered. Which mapping
 * a component receives depends on how the factory matches types.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using System.ComponentModel;
    using DevExpress.Xpf.Reports.UserDesigner.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

    public class ChartDesignerModelsRegistry : IModelRegistry<XRControlModelFactory>, IModelRegistry<XRChartElementModelFactory> {
        /// <summary>
        /// Report-level types: bands, the band container, the chart control, data sources, pivot
        /// grids and their fields, plus a general component mapping.
        /// </summary>
        void IModelRegistry<XRControlModelFactory>.Register(XRControlModelFactory factory) {
            // Lets subscribers to the default controls registry add their mappings to this same
            // factory before the chart designer's own entries are added.
            DefaultControlsRegistry.RaiseRegisterControls(factory);
            factory.Register<XtraReports.UI.Band>(() => new ChartDesignerBandDiagramItem());
            factory.Register<BandControlsContainer>(() => new BandControlsContainerDiagramItem());
            factory.Register<XtraReports.UI.XRChart>(() => new DesignerXRChartDiagramItem());
            factory.Register<DevExpress.DataAccess.Sql.SqlDataSource>(() => new SqlDataSourceDiagramItem());
            factory.Register<DevExpress.DataAccess.EntityFramework.EFDataSource>(() => new EFDataSourceDiagramItem());
            factory.Register<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>(() => new ObjectDataSourceDiagramItem());
            factory.Register<DevExpress.DataAccess.Excel.ExcelDataSource>(() => new ExcelDataSourceDiagramItem());
            factory.Register<XtraReports.UI.XRPivotGrid>(() => new XRPivotGridDiagramItem());
            factory.Register<XtraReports.UI.PivotGrid.XRPivotGridField>(() => new XRPivotGridFieldDiagramItem());
            // IComponent is the broadest type registered here; components with no narrower mapping
            // can still have an item if the factory matches by assignability.
            factory.Register<IComponent>(() => new DefaultXRComponentDiagramItem());
        }
        /// <summary>
        /// Chart-element types: diagrams, axes, panes, series, labels, views, indicators,
        /// annotations, titles, legends, strips, constant lines, scale breaks and series points.
        /// </summary>
        void IModelRegistry<XRChartElementModelFactory>.Register(XRChartElementModelFactory factory) {
            factory.Register<XtraCharts.XYDiagram>(() => new ChartXYDiagramDiagramItem());
            factory.Register<XtraCharts.XYDiagram2D>(() => new ChartXYDiagram2DDiagramItem());
            factory.Register<XtraCharts.SwiftPlotDiagram>(() => new ChartSwiftPlotDiagramDiagramItem());
            factory.Register<XtraCharts.RadarDiagram>(() => new RadarDiagramDiagramItem());
            factory.Register<XtraCharts.XYDiagram3D>(() => new ChartXYDiagram3DDiagramItem());
            // One generic axis item class is closed over each axis type, so the four standard axis
            // mappings share one implementation and differ only in type argument.
            factory.Register<XtraCharts.AxisX>(() => new ChartAxisDiagramItem<XtraCharts.AxisX>());
            factory.Register<XtraCharts.AxisY>(() => new ChartAxisDiagramItem<XtraCharts.AxisY>());
            factory.Register<XtraCharts.SecondaryAxisX>(() => new ChartAxisDiagramItem<XtraCharts.SecondaryAxisX>());
            factory.Register<XtraCharts.SecondaryAxisY>(() => new ChartAxisDiagramItem<XtraCharts.SecondaryAxisY>());
            // Swift-plot axes use the 2D axis item variant, closed over each of their four axis
            // types in the same way.
            factory.Register<XtraCharts.SwiftPlotDiagramAxisX>(() => new ChartAxis2DDiagramItem<XtraCharts.SwiftPlotDiagramAxisX>());
            factory.Register<XtraCharts.SwiftPlotDiagramAxisY>(() => new ChartAxis2DDiagramItem<XtraCharts.SwiftPlotDiagramAxisY>());
            factory.Register<XtraCharts.SwiftPlotDiagramSecondaryAxisX>(() => new ChartAxis2DDiagramItem<XtraCharts.SwiftPlotDiagramSecondaryAxisX>());
            factory.Register<XtraCharts.SwiftPlotDiagramSecondaryAxisY>(() => new ChartAxis2DDiagramItem<XtraCharts.SwiftPlotDiagramSecondaryAxisY>());
            // The 3D axis gets its own non-generic item.
            factory.Register<XtraCharts.Axis3D>(() => new ChartAxis3DDiagramItem());
            factory.Register<XtraCharts.SeriesLabelBase>(() => new ChartSeriesLabelBaseDiagramItem());
            factory.Register<XtraCharts.SeriesBase>(() => new ChartDesignerSeriesBaseDiagramItem());
            factory.Register<XtraCharts.Series>(() => new ChartDesignerSeriesDiagramItem());
            factory.Register<XtraCharts.Diagram>(() => new ChartDiagramDiagramItem());
            factory.Register<XtraCharts.XYDiagramPaneBase>(() => new ChartXYDiagramPaneDiagramItem());
            factory.Register<XtraCharts.ConstantLine>(() => new ChartConstantLineDiagramItem());
            factory.Register<XtraCharts.ScaleBreak>(() => new ChartScaleBreakDiagramItem());
            factory.Register<XtraCharts.Strip>(() => new ChartStripDiagramItem());
            factory.Register<XtraCharts.CustomAxisLabel>(() => new ChartCustomAxisLabelDiagramItem());
            factory.Register<XtraCharts.Legend>(() => new ChartLegendDiagramItem());
            factory.Register<XtraCharts.ChartTitle>(() => new ChartChartTitleDiagramItem());
            factory.Register<XtraCharts.RadarAxisX>(() => new RadarAxisXDiagramItem());
            factory.Register<XtraCharts.RadarAxisY>(() => new RadarAxisYDiagramItem());
            factory.Register<XtraCharts.SeriesViewBase>(() => new SeriesViewBaseDiagramItem());
            factory.Register<XtraCharts.XYDiagram2DSeriesViewBase>(() => new XYDiagram2DSeriesViewBaseDiagramItem());
            factory.Register<XtraCharts.Indicator>(() => new IndicatorDiagramItem());
            factory.Register<XtraCharts.Annotation>(() => new AnnotationDiagramItem());
            factory.Register<XtraCharts.SeriesTitle>(() => new ChartSeriesTitleDiagramItem());
            factory.Register<XtraCharts.SimpleDiagramSeriesViewBase>(() => new ChartSimpleDiagramSeriesViewBaseDiagramItem());
            factory.Register<XtraCharts.SeriesPoint>(() => new ChartSeriesPointDiagramItem());
        }
    }
}
