/*
 * Supplies the designer's standard mappings from report, control, chart-element and
 * table-of-contents types to the diagram items that represent them. The class implements four
 * IModelRegistry interfaces, each with one Register method that receives a factory and makes a
 * series of Register<T> calls, each pairing a type argument with a parameterless lambda that
 * builds a fresh diagram item. No instance of a diagram item is created here; each lambda runs
 * only when the factory invokes it. The class holds no state of its own, so each Register method
 * depends only on the factory it is given.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using DevExpress.DataAccess.EntityFramework;
	using DevExpress.DataAccess.Excel;
	using DevExpress.DataAccess.ObjectBinding;
	using DevExpress.DataAccess.Sql;
	using DevExpress.XtraCharts;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.XtraReports.Parameters;
	using DevExpress.XtraReports.UI;
	using DevExpress.XtraReports.UI.PivotGrid;
	using Parameter = DevExpress.XtraReports.Parameters.Parameter;

	/// <summary>
	/// Each interface is implemented explicitly, so these Register methods are reachable only
	/// through a reference typed as the matching IModelRegistry interface, not through a
	/// StandardModelsRegistry variable.
	/// </summary>
	public class StandardModelsRegistry : IModelRegistry<XtraReportModelFactory>, IModelRegistry<XRControlModelFactory>, IModelRegistry<XRChartElementModelFactory>, IModelRegistry<XRTableOfContentsDiagramItemFactory> {
		void IModelRegistry<XtraReportModelFactory>.Register(XtraReportModelFactory factory) {
			// The report's item is not constructed directly: each invocation builds a new
			// XRDiagramControl and returns its RootItem, and this code keeps no reference to the
			// control afterwards.
			factory.Register<XtraReport>(() => new XRDiagramControl().RootItem);
		}
		void IModelRegistry<XRControlModelFactory>.Register(XRControlModelFactory factory) {
			// The general XRControl registration comes first, before the more specific control
			// types listed below are registered on the same factory.
			factory.Register<XRControl>(() => new DefaultXRControlDiagramItem());
			// Hands the same factory to DefaultControlsRegistry between the general XRControl
			// registration and the standard band and control registrations, so whatever that call
			// registers is placed on the factory at this point in the sequence.
			DefaultControlsRegistry.RaiseRegisterControls(factory);
			// The vertical band types each get their own diagram item, in addition to the general
			// Band registration further down.
			factory.Register<VerticalBandsContainer>(() => new VerticalBandsContainerDiagramItem());
			factory.Register<VerticalDetailBand>(() => new VerticalDetailBandDiagramItem());
			factory.Register<VerticalHeaderBand>(() => new VerticalHeaderBandDiagramItem());
			factory.Register<VerticalTotalBand>(() => new VerticalTotalBandDiagramItem());
			factory.Register<TopMarginBand>(() => new TopMarginBandDiagramItem());
			factory.Register<BottomMarginBand>(() => new BottomMarginBandDiagramItem());
			// Band is registered between the margin bands and the other concrete band types; each
			// concrete band type still names its own diagram item.
			factory.Register<Band>(() => new BandDiagramItem());
			factory.Register<ReportHeaderBand>(() => new ReportHeaderBandDiagramItem());
			factory.Register<ReportFooterBand>(() => new ReportFooterBandDiagramItem());
			factory.Register<PageHeaderBand>(() => new PageHeaderBandDiagramItem());
			factory.Register<PageFooterBand>(() => new PageFooterBandDiagramItem());
			factory.Register<DetailBand>(() => new DetailBandDiagramItem());
			factory.Register<DetailReportBand>(() => new DetailReportBandDiagramItem());
			factory.Register<GroupHeaderBand>(() => new GroupHeaderBandDiagramItem());
			factory.Register<GroupFooterBand>(() => new GroupFooterBandDiagramItem());
			factory.Register<SubBand>(() => new SubBandDiagramItem());
			factory.Register<BandControlsContainer>(() => new BandControlsContainerDiagramItem());
			factory.Register<XRChart>(() => new XRChartDiagramItem());
			factory.Register<XRTable>(() => new XRTableDiagramItem());
			factory.Register<XRTableRow>(() => new XRTableRowDiagramItem());
			factory.Register<XRTableCell>(() => new XRTableCellDiagramItem());
			factory.Register<XRTableOfContents>(() => new XRTableOfContentsDiagramItem());
			factory.Register<XRPictureBox>(() => new XRPictureBoxDiagramItem());
			factory.Register<XRBarCode>(() => new XRBarCodeDiagramItem());
			factory.Register<XRSparkline>(() => new XRSparklineDiagramItem());
			factory.Register<XRShape>(() => new XRShapeDiagramItem());
			factory.Register<XRRichText>(() => new XRRichTextDiagramItem());
			factory.Register<XRSubreport>(() => new XRSubreportDiagramItem());
			factory.Register<XRPageBreak>(() => new XRPageBreakDiagramItem());
			factory.Register<XRPanel>(() => new XRPanelDiagramItem());
			factory.Register<XRLabel>(() => new XRLabelDiagramItem());
			factory.Register<XRCharacterComb>(() => new XRCharacterCombDiagramItem());
			factory.Register<XRCheckBox>(() => new XRCheckBoxDiagramItem());
			factory.Register<XRLine>(() => new XRLineDiagramItem());
			factory.Register<XRZipCode>(() => new XRZipCodeDiagramItem());
			factory.Register<XRGauge>(() => new XRGaugeDiagramItem());
			factory.Register<XRPageInfo>(() => new XRPageInfoDiagramItem());
			factory.Register<XRCrossBandLine>(() => new XRCrossBandLineDiagramItem());
			factory.Register<XRCrossBandBox>(() => new XRCrossBandBoxDiagramItem());
			// Keyed by the IComponent interface rather than a report class, giving a creator for
			// components in general next to the formatting, style, parameter and data source
			// registrations that follow.
			factory.Register<System.ComponentModel.IComponent>(() => new DefaultXRComponentDiagramItem());
			factory.Register<FormattingRule>(() => new FormattingRuleDiagramItem());
			factory.Register<XRControlStyle>(() => new XRControlStyleDiagramItem());
			factory.Register<CalculatedField>(() => new CalculatedFieldDiagramItem());
			// Parameter here is the alias from the using directives, so this registration is for
			// DevExpress.XtraReports.Parameters.Parameter.
			factory.Register<Parameter>(() => new ParameterDiagramItem());
			// Each data source kind (SQL, Entity Framework, object, Excel) is mapped to its own
			// diagram item type.
			factory.Register<SqlDataSource>(() => new SqlDataSourceDiagramItem());
			factory.Register<EFDataSource>(() => new EFDataSourceDiagramItem());
			factory.Register<ObjectDataSource>(() => new ObjectDataSourceDiagramItem());
			factory.Register<ExcelDataSource>(() => new ExcelDataSourceDiagramItem());
			// Pivot grids register both the grid and its individual fields, so each field type has
			// its own creator as well.
			factory.Register<XRPivotGrid>(() => new XRPivotGridDiagramItem());
			factory.Register<XRPivotGridField>(() => new XRPivotGridFieldDiagramItem());
		}
		void IModelRegistry<XRTableOfContentsDiagramItemFactory>.Register(XRTableOfContentsDiagramItemFactory factory) {
			// The table-of-contents title and levels are registered on their own factory type
			// rather than on the control factory that handles XRTableOfContents itself.
			factory.Register<XRTableOfContentsTitle>(() => new XRTableOfContentsTitleDiagramItem());
			factory.Register<XRTableOfContentsLevel>(() => new XRTableOfContentsLevelDiagramItem());
		}
		void IModelRegistry<XRChartElementModelFactory>.Register(XRChartElementModelFactory factory) {
			// Diagram kinds are registered individually, with the base Diagram type registered
			// further down among the other chart elements.
			factory.Register<XYDiagram>(() => new ChartXYDiagramDiagramItem());
			factory.Register<XYDiagram2D>(() => new ChartXYDiagram2DDiagramItem());
			factory.Register<SwiftPlotDiagram>(() => new ChartSwiftPlotDiagramDiagramItem());
			factory.Register<RadarDiagram>(() => new RadarDiagramDiagramItem());
			factory.Register<XYDiagram3D>(() => new ChartXYDiagram3DDiagramItem());
			// The four standard axis types share one generic diagram item class, with the axis
			// type supplied as the type argument so each registration yields a distinct closed
			// type.
			factory.Register<AxisX>(() => new ChartAxisDiagramItem<AxisX>());
			factory.Register<AxisY>(() => new ChartAxisDiagramItem<AxisY>());
			factory.Register<SecondaryAxisX>(() => new ChartAxisDiagramItem<SecondaryAxisX>());
			factory.Register<SecondaryAxisY>(() => new ChartAxisDiagramItem<SecondaryAxisY>());
			// Swift plot axes use the separate ChartAxis2DDiagramItem generic, again closed over
			// each specific axis type.
			factory.Register<SwiftPlotDiagramAxisX>(() => new ChartAxis2DDiagramItem<SwiftPlotDiagramAxisX>());
			factory.Register<SwiftPlotDiagramAxisY>(() => new ChartAxis2DDiagramItem<SwiftPlotDiagramAxisY>());
			factory.Register<SwiftPlotDiagramSecondaryAxisX>(() => new ChartAxis2DDiagramItem<SwiftPlotDiagramSecondaryAxisX>());
			factory.Register<SwiftPlotDiagramSecondaryAxisY>(() => new ChartAxis2DDiagramItem<SwiftPlotDiagramSecondaryAxisY>());
			// The 3D axis uses a non-generic diagram item, unlike the 2D axis registrations above.
			factory.Register<Axis3D>(() => new ChartAxis3DDiagramItem());
			// Series labels, series base and concrete Series each get their own item; SeriesBase
			// and Series are registered as separate keys.
			factory.Register<SeriesLabelBase>(() => new ChartSeriesLabelBaseDiagramItem());
			factory.Register<SeriesBase>(() => new ChartSeriesBaseDiagramItem());
			factory.Register<Series>(() => new ChartSeriesDiagramItem());
			factory.Register<Diagram>(() => new ChartDiagramDiagramItem());
			factory.Register<XYDiagramPaneBase>(() => new ChartXYDiagramPaneDiagramItem());
			factory.Register<ConstantLine>(() => new ChartConstantLineDiagramItem());
			factory.Register<ScaleBreak>(() => new ChartScaleBreakDiagramItem());
			factory.Register<Strip>(() => new ChartStripDiagramItem());
			factory.Register<CustomAxisLabel>(() => new ChartCustomAxisLabelDiagramItem());
			factory.Register<Legend>(() => new ChartLegendDiagramItem());
			factory.Register<ChartTitle>(() => new ChartChartTitleDiagramItem());
			factory.Register<RadarAxisX>(() => new RadarAxisXDiagramItem());
			factory.Register<RadarAxisY>(() => new RadarAxisYDiagramItem());
			// Series views are registered at three levels: the general base, the XY 2D base and,
			// below, the simple-diagram base.
			factory.Register<SeriesViewBase>(() => new SeriesViewBaseDiagramItem());
			factory.Register<XYDiagram2DSeriesViewBase>(() => new XYDiagram2DSeriesViewBaseDiagramItem());
			factory.Register<Indicator>(() => new IndicatorDiagramItem());
			factory.Register<Annotation>(() => new AnnotationDiagramItem());
			factory.Register<SeriesTitle>(() => new ChartSeriesTitleDiagramItem());
			factory.Register<SimpleDiagramSeriesViewBase>(() => new ChartSimpleDiagramSeriesViewBaseDiagramItem());
			// Individual series points are the last chart element registered on this factory.
			factory.Register<SeriesPoint>(() => new ChartSeriesPointDiagramItem());
		}
	}
}
