/*
 * Builds one shared table of PropertyDescriptor objects that a generic editor such as a property
 * grid can use to read and write report-designer diagram items. Many entries take a WPF dependency
 * property through DependencyPropertyDescriptor.FromProperty. They either expose it as is or wrap
 * it in ProxyPropertyDescriptor.Create, whose selector picks the object that holds the value: the
 * item itself, its LayoutProperties or its XRObject. Styling entries go through
 * EffectiveValuePropertyDescriptor, which pairs a report-control property with a getter for its
 * effective value and, in its longer form, with a diagram-item dependency property and a reset
 * action. Chart, sparkline, shape and sorting entries are instances of dedicated descriptor
 * classes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.Native.ProxyPropertyDescriptor;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Color = System.Drawing.Color;
using TextAlignment = DevExpress.XtraPrinting.TextAlignment;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    /// <summary>
    /// Holds no instance state. Every field is static readonly, so the descriptors are created
    /// once, before first use, and shared by all callers. Field initializers run in textual order.
    /// An exception thrown by any of them surfaces as a TypeInitializationException on every later
    /// access to the class.
    /// </summary>
    public static class XRDiagramItemProperties {
        /// <summary>
        /// These four names are plain string keys. No descriptor in this class is built from them,
        /// so they must match whatever name the code that reads them expects.
        /// </summary>
        internal const string IsFontBoldPropertyName = "IsFontBold";
        internal const string IsFontItalicPropertyName = "IsFontItalic";
        internal const string IsFontUnderlinePropertyName = "IsFontUnderline";
        internal const string IsFontStrikethroughPropertyName = "IsFontStrikethrough";

        /// <summary>
        /// Page setup settings of the root item. Each wraps a dependency property registered on
        /// RootLayoutProperties, and the selector x =&gt; x.LayoutProperties makes the proxy reach
        /// that object from an XRDiagramRoot instead of reading the root itself.
        /// </summary>
        public static readonly PropertyDescriptor PaperKindProperty = ProxyPropertyDescriptor.Create<XRDiagramRoot>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(RootLayoutProperties.PaperKindProperty, typeof(RootLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor LandscapeProperty = ProxyPropertyDescriptor.Create<XRDiagramRoot>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(RootLayoutProperties.LandscapeProperty, typeof(RootLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor PageMarginsFProperty = ProxyPropertyDescriptor.Create<XRDiagramRoot>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(RootLayoutProperties.PageMarginFProperty, typeof(RootLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor PageProperty = ProxyPropertyDescriptor.Create<XRDiagramRoot>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(RootLayoutProperties.PageProperty, typeof(RootLayoutProperties)), x => x.LayoutProperties);

        /// <summary>
        /// Page width and height are taken only from the float-suffixed PageWidthF and PageHeightF
        /// dependency properties.
        /// </summary>
        public static readonly PropertyDescriptor PageWidthProperty = ProxyPropertyDescriptor.Create<XRDiagramRoot>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(RootLayoutProperties.PageWidthFProperty, typeof(RootLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor PageHeightProperty = ProxyPropertyDescriptor.Create<XRDiagramRoot>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(RootLayoutProperties.PageHeightFProperty, typeof(RootLayoutProperties)), x => x.LayoutProperties);

        /// <summary>
        /// Snapping settings share the same root layout object as the page settings above.
        /// </summary>
        public static readonly PropertyDescriptor SnappingModeProperty = ProxyPropertyDescriptor.Create<XRDiagramRoot>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(RootLayoutProperties.SnappingModeProperty, typeof(RootLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor SnapGridSizeProperty = ProxyPropertyDescriptor.Create<XRDiagramRoot>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(RootLayoutProperties.SnapGridSizeProperty, typeof(RootLayoutProperties)), x => x.LayoutProperties);
        /// <summary>
        /// The report unit is registered on XRDiagramRoot itself, so the identity selector x =&gt;
        /// x hands the root straight to the inner descriptor.
        /// </summary>
        public static readonly PropertyDescriptor ReportUnitProperty = ProxyPropertyDescriptor.Create<XRDiagramRoot>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(XRDiagramRoot.ReportUnitProperty, typeof(XRDiagramRoot)), x => x);

        /// <summary>
        /// Report-wide settings held directly on the XtraReportDiagramItem, again reached through
        /// the identity selector.
        /// </summary>
        public static readonly PropertyDescriptor DisplayNameProperty = ProxyPropertyDescriptor.Create<XtraReportDiagramItem>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(XtraReportDiagramItem.DisplayNameProperty, typeof(XtraReportDiagramItem)), x => x);
        public static readonly PropertyDescriptor ScriptLanguageProperty = ProxyPropertyDescriptor.Create<XtraReportDiagramItem>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(XtraReportDiagramItem.ScriptLanguageProperty, typeof(XtraReportDiagramItem)), x => x);

        public static readonly PropertyDescriptor PrinterNameProperty = ProxyPropertyDescriptor.Create<XtraReportDiagramItem>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(XtraReportDiagramItem.PrinterNameProperty, typeof(XtraReportDiagramItem)), x => x);

        /// <summary>
        /// Parameter type and calculated-field data source live on their own diagram item types and
        /// are proxied the same way.
        /// </summary>
        public static readonly PropertyDescriptor TypeProperty = ProxyPropertyDescriptor.Create<ParameterDiagramItem>(
            (PropertyDescriptor)DependencyPropertyDescriptor.FromProperty(ParameterDiagramItem.TypeProperty, typeof(ParameterDiagramItem)), x => x);

        public static readonly PropertyDescriptor CalculatedFieldDataSourceProperty = ProxyPropertyDescriptor.Create<CalculatedFieldDiagramItem>(
            (PropertyDescriptor)DependencyPropertyDescriptor.FromProperty(CalculatedFieldDiagramItem.DataSourceProperty, typeof(CalculatedFieldDiagramItem)), x => x);

        /// <summary>
        /// Vertical and horizontal bands each expose a size in two forms, the plain one and the F
        /// one, both read from the band's LayoutProperties object.
        /// </summary>
        public static readonly PropertyDescriptor VerticalBandSizeProperty = ProxyPropertyDescriptor.Create<VerticalBandDiagramItemBase>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(VerticalBandLayoutProperties.VerticalBandSizeProperty, typeof(VerticalBandLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor VerticalBandSizeFProperty = ProxyPropertyDescriptor.Create<VerticalBandDiagramItemBase>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(VerticalBandLayoutProperties.VerticalBandSizeFProperty, typeof(VerticalBandLayoutProperties)), x => x.LayoutProperties);

        public static readonly PropertyDescriptor BandHeightProperty = ProxyPropertyDescriptor.Create<BandDiagramItemBase>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(BandLayoutProperties.BandHeightProperty, typeof(BandLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor BandHeightFProperty = ProxyPropertyDescriptor.Create<BandDiagramItemBase>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(BandLayoutProperties.BandHeightFProperty, typeof(BandLayoutProperties)), x => x.LayoutProperties);

        public static readonly PropertyDescriptor LevelProperty = ProxyPropertyDescriptor.Create<BandDiagramItem>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(BandDiagramItem.LevelProperty, typeof(BandLayoutProperties)), x => x);

        /// <summary>
        /// Position and size are declared against the IReportElementDiagramItem interface, so one
        /// descriptor serves every element type that implements it. Each comes as a pair of plain
        /// and F forms.
        /// </summary>
        public static readonly PropertyDescriptor ControlLocationFProperty = ProxyPropertyDescriptor.Create<IReportElementDiagramItem>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(ReportElementLayoutProperties.ControlLocationFProperty, typeof(ReportElementLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor ControlLocationProperty = ProxyPropertyDescriptor.Create<IReportElementDiagramItem>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(ReportElementLayoutProperties.ControlLocationProperty, typeof(ReportElementLayoutProperties)), x => x.LayoutProperties);

        public static readonly PropertyDescriptor ControlSizeProperty = ProxyPropertyDescriptor.Create<IReportElementDiagramItem>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(ReportElementLayoutProperties.ControlSizeProperty, typeof(ReportElementLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor ControlSizeFProperty = ProxyPropertyDescriptor.Create<IReportElementDiagramItem>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(ReportElementLayoutProperties.ControlSizeFProperty, typeof(ReportElementLayoutProperties)), x => x.LayoutProperties);

        /// <summary>
        /// Unlike its neighbours this is a bare DependencyPropertyDescriptor with no proxy, so it
        /// reads the BorderWidth dependency property directly from an
        /// XRCrossBandControlDiagramItem.
        /// </summary>
        public static readonly PropertyDescriptor CrossBandBorderWidthProperty = DependencyPropertyDescriptor.FromProperty(XRCrossBandControlDiagramItem.BorderWidthProperty, typeof(XRCrossBandControlDiagramItem));
        /// <summary>
        /// A cross-band control is described by a start and an end, each with a point and a band;
        /// the points come in plain and F forms.
        /// </summary>
        public static readonly PropertyDescriptor StartPointProperty = ProxyPropertyDescriptor.Create<XRCrossBandControlDiagramItem>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(CrossBandControlLayoutProperties.StartPointProperty, typeof(CrossBandControlLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor EndPointProperty = ProxyPropertyDescriptor.Create<XRCrossBandControlDiagramItem>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(CrossBandControlLayoutProperties.EndPointProperty, typeof(CrossBandControlLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor StartPointFProperty = ProxyPropertyDescriptor.Create<XRCrossBandControlDiagramItem>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(CrossBandControlLayoutProperties.StartPointFProperty, typeof(CrossBandControlLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor EndPointFProperty = ProxyPropertyDescriptor.Create<XRCrossBandControlDiagramItem>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(CrossBandControlLayoutProperties.EndPointFProperty, typeof(CrossBandControlLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor StartBandProperty = ProxyPropertyDescriptor.Create<XRCrossBandControlDiagramItem>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(CrossBandControlLayoutProperties.StartBandProperty, typeof(CrossBandControlLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor EndBandProperty = ProxyPropertyDescriptor.Create<XRCrossBandControlDiagramItem>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(CrossBandControlLayoutProperties.EndBandProperty, typeof(CrossBandControlLayoutProperties)), x => x.LayoutProperties);

        /// <summary>
        /// Width of the cross-band control in plain and F forms.
        /// </summary>
        public static readonly PropertyDescriptor WidthProperty = ProxyPropertyDescriptor.Create<XRCrossBandControlDiagramItem>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(CrossBandControlLayoutProperties.WidthProperty, typeof(CrossBandControlLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor WidthFProperty = ProxyPropertyDescriptor.Create<XRCrossBandControlDiagramItem>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(CrossBandControlLayoutProperties.WidthFProperty, typeof(CrossBandControlLayoutProperties)), x => x.LayoutProperties);

        /// <summary>
        /// CustomNamePropertyDescriptor gives the descriptor the name of XRLabel.Lines, taken from
        /// the expression so the name follows the member. Values flow through the
        /// TextItemAspect.LinesProperty dependency property on XRLabelDiagramItem.
        /// </summary>
        public static readonly PropertyDescriptor LinesProperty = new CustomNamePropertyDescriptor(((Expression<Func<XRLabel, string[]>>)(x => x.Lines)).GetPropertyName(),
            DependencyPropertyDescriptor.FromProperty(TextItemAspect.LinesProperty, typeof(XRLabelDiagramItem)));
        /// <summary>
        /// Same pattern for Text, but the dependency property is resolved against
        /// XRControlDiagramItem rather than the label item type.
        /// </summary>
        public static readonly PropertyDescriptor TextProperty = new CustomNamePropertyDescriptor(((Expression<Func<XRLabel, string>>)(x => x.Text)).GetPropertyName(),
            DependencyPropertyDescriptor.FromProperty(TextItemAspect.TextProperty, typeof(XRControlDiagramItem)));

        /// <summary>
        /// Subreport source and source URL are plain dependency-property descriptors on
        /// XRSubreportDiagramItem.
        /// </summary>
        public static readonly PropertyDescriptor ReportSourceProperty = DependencyPropertyDescriptor.FromProperty(XRSubreportDiagramItem.ReportSourceProperty , typeof(XRSubreportDiagramItem));
        public static readonly PropertyDescriptor ReportSourceUrlProperty = DependencyPropertyDescriptor.FromProperty(XRSubreportDiagramItem.ReportSourceUrlProperty, typeof(XRSubreportDiagramItem));

        public static readonly PropertyDescriptor SizingProperty = DependencyPropertyDescriptor.FromProperty(XRPictureBoxDiagramItem .SizingProperty, typeof(XRPictureBoxDiagramItem));

        /// <summary>
        /// Here the inner descriptor is the CLR property XRRichText.Rtf. The selector x =&gt;
        /// x.XRObject routes reads and writes to the report control behind the diagram item instead
        /// of to a dependency property.
        /// </summary>
        public static readonly PropertyDescriptor RtfProperty = ProxyPropertyDescriptor.Create<XRRichTextDiagramItem>(((Expression<Func<XRRichText, string>>)(x => x.Rtf)).GetProperty(), x => x.XRObject);

        /// <summary>
        /// Weight is declared on the base DiagramItem type, so this proxy is typed for any diagram
        /// item.
        /// </summary>
        public static readonly PropertyDescriptor WeightProperty = ProxyPropertyDescriptor.Create<DiagramItem>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(DiagramItem.WeightProperty, typeof(DiagramItem)), x => x);

        /// <summary>
        /// Table geometry: row height, cell width, row span and the spanning flag are read straight
        /// from row and cell items without a proxy.
        /// </summary>
        public static readonly PropertyDescriptor RowHeightFProperty = DependencyPropertyDescriptor.FromProperty(XRTableRowDiagramItem.RowHeightFProperty, typeof(XRTableRowDiagramItem));
        public static readonly PropertyDescriptor CellWidthFProperty = DependencyPropertyDescriptor.FromProperty(XRTableCellDiagramItem.CellWidthFProperty, typeof(XRTableCellDiagramItem));
        public static readonly PropertyDescriptor RowSpanProperty = DependencyPropertyDescriptor.FromProperty(XRTableCellDiagramItem.RowSpanProperty, typeof(XRTableCellDiagramItem));
        public static readonly PropertyDescriptor IsRowSpanningCell = DependencyPropertyDescriptor.FromProperty(XRTableCellDiagramItem.IsRowSpanningCellProperty, typeof(XRTableCellDiagramItem));

        public static readonly PropertyDescriptor AreaProperty = DependencyPropertyDescriptor.FromProperty(XRPivotGridDiagramItem.AreaProperty , typeof(XRPivotGridDiagramItem));

        /// <summary>
        /// Anchoring is kept on the same ReportElementLayoutProperties object as location and size.
        /// </summary>
        public static readonly PropertyDescriptor AnchorVerticalProperty = ProxyPropertyDescriptor.Create<IReportElementDiagramItem>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(ReportElementLayoutProperties.AnchorVerticalProperty, typeof(ReportElementLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor AnchorHorizontalProperty = ProxyPropertyDescriptor.Create<IReportElementDiagramItem>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(ReportElementLayoutProperties.AnchorHorizontalProperty, typeof(ReportElementLayoutProperties)), x => x.LayoutProperties);

        /// <summary>
        /// The shape uses its own descriptor class. The angle, like Rtf above, is the CLR property
        /// of XRShape reached through XRObject.
        /// </summary>
        public static readonly PropertyDescriptor ShapeProperty = new EditableShapePropertyDescriptor();
        public static readonly PropertyDescriptor AngleProperty = ProxyPropertyDescriptor.Create<XRShapeDiagramItem>(((Expression<Func<XRShape, int>>)(x => x.Angle)).GetProperty(), x => x.XRObject);

        /// <summary>
        /// Short form of EffectiveValuePropertyDescriptor: the expression names the stored
        /// XRControl property, and the second lambda supplies the effective value through
        /// GetEffectiveBackColor instead of reading BackColor.
        /// </summary>
        public static readonly PropertyDescriptor BackColorProperty = EffectiveValuePropertyDescriptor<XRControl>.Create<Color>(
            (Expression<Func<XRControl, Color>>)(x => x.BackColor), x => x.GetEffectiveBackColor()
        );
        public static readonly PropertyDescriptor BorderColorProperty = EffectiveValuePropertyDescriptor<XRControl>.Create<Color>(
            (Expression<Func<XRControl, Color>>)(x => x.BorderColor), x => x.GetEffectiveBorderColor()
        );
        public static readonly PropertyDescriptor BorderDashStyleProperty = EffectiveValuePropertyDescriptor<XRControl>.Create<BorderDashStyle>(
            (Expression<Func<XRControl, BorderDashStyle>>)(x => x.BorderDashStyle), x => x.GetEffectiveBorderDashStyle()
        );
        public static readonly PropertyDescriptor BorderWidthProperty = EffectiveValuePropertyDescriptor<XRControl>.Create<float>(
            (Expression<Func<XRControl, float>>)(x => x.BorderWidth), x => x.GetEffectiveBorderWidth()
        );
        /// <summary>
        /// Long form, with arguments in this order: a dependency property on XRControlDiagramItem,
        /// the CLR descriptor for XRControl.Borders, the effective-value getter and, last, the
        /// reset action ResetBorders.
        /// </summary>
        public static readonly PropertyDescriptor BordersProperty = EffectiveValuePropertyDescriptor<XRControl>.Create<BorderSide>(
            DependencyPropertyDescriptor.FromProperty(XRControlDiagramItem.BordersProperty, typeof(XRControlDiagramItem)),
            ((Expression<Func<XRControl, BorderSide>>)(x => x.Borders)).GetProperty(), x => x.GetEffectiveBorders(), 
            x => x.ResetBorders()
        );
        public static readonly PropertyDescriptor PaddingProperty = EffectiveValuePropertyDescriptor<XRControl>.Create<PaddingInfo>(
            (Expression<Func<XRControl, PaddingInfo>>)(x => x.Padding), x => x.GetEffectivePadding()
        );

        /// <summary>
        /// Chart-related descriptors are instances of dedicated classes. The two annotation entries
        /// also pass a name and the CLR descriptor of the Annotation property they edit.
        /// </summary>
        public static readonly PropertyDescriptor SeriesViewProperty = new SeriesViewPropertyDescriptor();
        public static readonly PropertyDescriptor SeriesVisibleProperty = new SeriesBaseVisiblePropertyDescriptor();
        public static readonly PropertyDescriptor AnchorPointProperty = new AnnotationItemPropertyDescriptor("EditableAnchorPoint", PropertyDescriptorHelper.GetProperty<
            Annotation, AnnotationAnchorPoint>
            ((Expression<Func<Annotation, AnnotationAnchorPoint>>)(x => x.AnchorPoint)));
        public static readonly PropertyDescriptor ShapePositionProperty = new AnnotationItemPropertyDescriptor("EditableShapePosition", PropertyDescriptorHelper.GetProperty<
            Annotation, AnnotationShapePosition>
            ((Expression<Func<Annotation, AnnotationShapePosition>>)(x => x.ShapePosition)));
        public static readonly PropertyDescriptor SeriesDataMember = new SeriesDataMemberPropertyDescriptor();
        public static readonly PropertyDescriptor ChartDataSourceProperty = new ChartDataSourcePropertyDescriptor();
        public static readonly PropertyDescriptor SeriesBaseColorizerProperty = new SeriesBaseColorizerPropertyDescriptor();

        /// <summary>
        /// Table of contents level height in plain and F forms, read from the level item's
        /// LayoutProperties.
        /// </summary>
        public static readonly PropertyDescriptor TableOfContentsLevelHeightProperty = ProxyPropertyDescriptor.Create<XRTableOfContentsLevelDiagramItemBase>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(XRTableOfContentsLevelLayoutProperties.LevelHeightProperty, typeof(XRTableOfContentsLevelLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor TableOfContentsLevelHeightFProperty = ProxyPropertyDescriptor.Create<XRTableOfContentsLevelDiagramItemBase>((PropertyDescriptor)
            DependencyPropertyDescriptor.FromProperty(XRTableOfContentsLevelLayoutProperties.LevelHeightFProperty, typeof(XRTableOfContentsLevelLayoutProperties)), x => x.LayoutProperties);

        public static readonly PropertyDescriptor TOCTitleTextProperty = DependencyPropertyDescriptor.FromProperty(XRTableOfContentsTitleDiagramItem.TitleTextProperty, typeof(XRTableOfContentsTitleDiagramItem));

        /// <summary>
        /// Report-level font, text alignment and fore color keep XRControl as the generic argument,
        /// so the getters and resets are XRControl methods. The CLR descriptor comes from the
        /// XtraReport property and the dependency property from XtraReportDiagramItem.
        /// </summary>
        public static readonly PropertyDescriptor ReportFontProperty = EffectiveValuePropertyDescriptor<XRControl>.Create<Font>(
            DependencyPropertyDescriptor.FromProperty(XtraReportDiagramItem.FontProperty, typeof(XtraReportDiagramItem)),
            ((Expression<Func<XtraReport, Font>>) (x => x.Font)).GetProperty(), x => x.GetEffectiveFont(), x => x.ResetFont());
        /// <summary>
        /// The trailing argument is the name of XRControl.TextAlignment, so this report-level
        /// descriptor passes the same name as the control-level TextAlignmentProperty below.
        /// </summary>
        public static readonly PropertyDescriptor ReportTextAlignmentProperty = EffectiveValuePropertyDescriptor<XRControl>.Create<TextAlignment>(
            DependencyPropertyDescriptor.FromProperty(XtraReportDiagramItem.XRTextAlignmentProperty, typeof(XtraReportDiagramItem)),
            ((Expression<Func<XtraReport, TextAlignment>>) (x => x.TextAlignment)).GetProperty(), x => x.GetEffectiveTextAlignment(),
            x => x.ResetTextAlignment(), ((Expression<Func<XRControl, TextAlignment>>)(x => x.TextAlignment)).GetPropertyName());
        /// <summary>
        /// Color here is the using alias for System.Drawing.Color, so XtraReport.ForeColor is a
        /// drawing color. The getter converts the effective value with ColorToColor to match the
        /// WPF Color the descriptor is typed as.
        /// </summary>
        public static readonly PropertyDescriptor ReportForeColorProperty = EffectiveValuePropertyDescriptor<XRControl>.Create<System.Windows.Media.Color>(
            DependencyPropertyDescriptor.FromProperty(XtraReportDiagramItem.ForeColorProperty, typeof(XtraReportDiagramItem)),
            ((Expression<Func<XtraReport, Color>>) (x => x.ForeColor)).GetProperty(), x => x.GetEffectiveForeColor().ColorToColor(), 
            x => x.ResetForeColor());

        /// <summary>
        /// This and the font descriptors after it all name the same XRControl.Font, each pulling
        /// one WPF aspect out of it. Each reset calls ResetFont, so resetting any one of them
        /// resets the whole font.
        /// </summary>
        public static readonly PropertyDescriptor FontProperty = EffectiveValuePropertyDescriptor<XRControl>.Create<Font>(
            DependencyPropertyDescriptor.FromProperty(XRControlDiagramItem.FontProperty, typeof(XRControlDiagramItem)),
            ((Expression<Func<XRControl, Font>>)(x => x.Font)).GetProperty(), x => x.GetEffectiveFont(), x => x.ResetFont());
        /// <summary>
        /// For an XRRichText the family comes from GetActualFontFamily. For any other control the
        /// as-cast yields null, and Return falls back to converting the effective font. The null
        /// argument passes no name, and the attribute array attaches AffectsFontAction.
        /// </summary>
        public static readonly PropertyDescriptor FontFamilyProperty = EffectiveValuePropertyDescriptor<XRControl>.Create<System.Windows.Media.FontFamily>(
            DependencyPropertyDescriptor.FromProperty(Control.FontFamilyProperty, typeof(Control)),
            ((Expression<Func<XRControl, Font>>)(x => x.Font)).GetProperty(), x => (x as XRRichText).Return(r => r.GetActualFontFamily(),
            () => x.GetEffectiveFont().FontToFontFamily()),
            x => x.ResetFont(), null, new Attribute[] { new CustomActionAttribute(typeof(AffectsFontAction)) });
        /// <summary>
        /// Same XRRichText branch for size. Otherwise the effective font's SizeInPoints goes
        /// through FontSizeInPointsToPixels, since WPF FontSize is measured in units of 1/96 inch
        /// while points are 1/72 inch, so 12 pt corresponds to 16 units.
        /// </summary>
        public static readonly PropertyDescriptor FontSizeProperty = EffectiveValuePropertyDescriptor<XRControl>.Create<double?>(
            DependencyPropertyDescriptor.FromProperty(Control.FontSizeProperty, typeof(Control)), 
            ((Expression<Func<XRControl, Font>>)(x => x.Font)).GetProperty(), x => (x as XRRichText).Return(r => r.GetActualFontSize(),
            () => WinFontHelper.FontSizeInPointsToPixels(x.GetEffectiveFont().SizeInPoints)),
            x => x.ResetFont(), null, new Attribute[] { new CustomActionAttribute(typeof (AffectsFontAction)) });
        /// <summary>
        /// Weight, style and decorations are derived from the effective font by FontToFontWeight,
        /// FontToFontStyle and FontToTextDecorations.
        /// </summary>
        public static readonly PropertyDescriptor FontWeightProperty = EffectiveValuePropertyDescriptor<XRControl>.Create<FontWeight>(
            DependencyPropertyDescriptor.FromProperty(Control.FontWeightProperty, typeof(Control)), 
            ((Expression<Func<XRControl, Font>>)(x => x.Font)).GetProperty(), x => x.GetEffectiveFont().FontToFontWeight(),
            x => x.ResetFont());
        public static readonly PropertyDescriptor FontStyleProperty = EffectiveValuePropertyDescriptor<XRControl>.Create<System.Windows.FontStyle>(
            DependencyPropertyDescriptor.FromProperty(Control.FontStyleProperty, typeof(Control)),
            ((Expression<Func<XRControl, Font>>)(x => x.Font)).GetProperty(), x => x.GetEffectiveFont().FontToFontStyle(),
            x => x.ResetFont());
        public static readonly PropertyDescriptor TextDecorationsProperty = EffectiveValuePropertyDescriptor<XRControl>.Create<TextDecorationCollection>(
            DependencyPropertyDescriptor.FromProperty(DiagramItem.TextDecorationsProperty, typeof(DiagramItem)),
            ((Expression<Func<XRControl, Font>>)(x => x.Font)).GetProperty(), x => x.GetEffectiveFont().FontToTextDecorations(),
            x => x.ResetFont());
        /// <summary>
        /// Fore color is offered twice, both derived from GetEffectiveForeColor: as a Brush on the
        /// WPF Control.Foreground property here, and as a WPF Color on XRControlDiagramItem below.
        /// </summary>
        public static readonly PropertyDescriptor ForegroundProperty = EffectiveValuePropertyDescriptor<XRControl>.Create<System.Windows.Media.Brush>(
            DependencyPropertyDescriptor.FromProperty(Control.ForegroundProperty, typeof(Control)),
            ((Expression<Func<XRControl, Color>>)(x => x.ForeColor)).GetProperty(), x => x.GetEffectiveForeColor().ColorToBrush(),
            x => x.ResetForeColor());
        public static readonly PropertyDescriptor ForeColorProperty = EffectiveValuePropertyDescriptor<XRControl>.Create<System.Windows.Media.Color>(
            DependencyPropertyDescriptor.FromProperty(XRControlDiagramItem.ForeColorProperty, typeof(XRControlDiagramItem)), 
            ((Expression<Func<XRControl, Color>>) (x => x.ForeColor)).GetProperty(), x => x.GetEffectiveForeColor().ColorToColor(),
            x => x.ResetForeColor());
        /// <summary>
        /// Control-level text alignment keeps the report's TextAlignment type, and the name from
        /// the XRControl.TextAlignment expression is passed explicitly, as at the report level.
        /// </summary>
        public static readonly PropertyDescriptor TextAlignmentProperty = EffectiveValuePropertyDescriptor<XRControl>.Create<TextAlignment>(
            DependencyPropertyDescriptor.FromProperty(XRControlDiagramItem.XRTextAlignmentProperty, typeof(XRControlDiagramItem)),
            ((Expression<Func<XRControl, TextAlignment>>)(x => x.TextAlignment)).GetProperty(), x => x.GetEffectiveTextAlignment(),
            x => x.ResetTextAlignment(), ((Expression<Func<XRControl, TextAlignment>>) (x => x.TextAlignment)).GetPropertyName());
        /// <summary>
        /// One report TextAlignment value is projected two ways. This descriptor turns it into a
        /// WPF TextAlignment, and the next one turns it into a VerticalAlignment. Both reset
        /// through ResetTextAlignment, so resetting either one resets the shared value.
        /// </summary>
        public static readonly PropertyDescriptor TextHorizontalAlignmentProperty = EffectiveValuePropertyDescriptor<XRControl>.Create<System.Windows.TextAlignment>(DependencyPropertyDescriptor.FromProperty(DiagramItem.TextAlignmentProperty, typeof(DiagramItem)),
            ((Expression<Func<XRControl, TextAlignment>>) (x => x.TextAlignment)).GetProperty(), x => x.GetEffectiveTextAlignment().ConvertToTextAlignment(),
            x => x.ResetTextAlignment(), TextHorizontalAlignmentPropertyName);
        /// <summary>
        /// This constant is already used above, in the initializer of
        /// TextHorizontalAlignmentProperty. That is fine because a const is a compile-time value;
        /// as a static readonly field it would still be null when that initializer runs.
        /// </summary>
        public const string TextHorizontalAlignmentPropertyName = "TextHorizontalAlignment";
        public static readonly PropertyDescriptor VerticalContentAlignmentProperty = EffectiveValuePropertyDescriptor<XRControl>.Create<System.Windows.VerticalAlignment>(
            DependencyPropertyDescriptor.FromProperty(Control.VerticalContentAlignmentProperty , typeof(Control)),
            ((Expression<Func<XRControl, TextAlignment>>) (x => x.TextAlignment)).GetProperty(), x => x.GetEffectiveTextAlignment().ConvertToVerticalAlignment(),
            x => x.ResetTextAlignment());

        /// <summary>
        /// Sparkline view, sort-condition field, symbology, lookup settings and interactive sorting
        /// each use a dedicated descriptor class.
        /// </summary>
        public static readonly PropertyDescriptor SparklineViewProperty = new SparklineViewPropertyDescriptor();
        public static readonly PropertyDescriptor EditableSortConditionFieldProperty = new EditableSortConditionFieldPropertyDescriptor();
        public static readonly PropertyDescriptor SymbologyProperty = new EditableSymbologyPropertyDescriptor();
        public static readonly PropertyDescriptor LookUpSettingsProperty = new EditableLookUpSettingsPropertyDescriptor();
        public static readonly PropertyDescriptor InteractiveSortingProperty = new InteractiveSortingPropertyDescriptor();
    }
}
