/*
 * Builds a single-column gallery of commands that add elements to a chart being edited in the
 * designer. The commands sit in three captioned groups: chart-wide elements, elements of a
 * selected series and elements of a selected axis. Chart-wide commands find a collection node
 * under ChartNode by its node type and call Add on it. Series and axis commands do the same under
 * SelectedNode. Can-execute checks read the chart's diagram or the selected node's type. Series,
 * annotations and indicators are first picked in a dialog that comes from a template-backed dialog
 * service, and the command handed to that dialog then performs the add.
 */
using System;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.XtraCharts;
using DevExpress.Mvvm.Native;
using System.Linq;
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public class AddChartElementGallery : Gallery {
        public static readonly DependencyProperty ChartNodeProperty;
        public static readonly DependencyProperty SelectedNodeProperty;
        public static readonly DependencyProperty AddSeriesControlDialogServiceTemplateProperty;
        /// <summary>
        /// The static constructor fills this from RegisterServiceTemplateProperty, as it does the
        /// other two accessor fields. Each accessor takes a gallery and an action and runs the
        /// action with the dialog service tied to the matching template property.
        /// </summary>
        static readonly Action<AddChartElementGallery, Action<IDialogService>> addSeriesControlDialogServiceAccessor;
        public static readonly DependencyProperty AddAnnotationControlDialogServiceTemplateProperty;
        static readonly Action<AddChartElementGallery, Action<IDialogService>> addAnnotationControlDialogServiceAccessor;
        public static readonly DependencyProperty AddIndicatorControlDialogServiceTemplateProperty;
        static readonly Action<AddChartElementGallery, Action<IDialogService>> addIndicatorControlDialogServiceAccessor;

        /// <summary>
        /// The out parameters assign the static readonly fields here, once, before any instance
        /// exists. Each service template registration yields both the DataTemplate property and the
        /// accessor that the DoWith...Service methods call. OverrideDefaultStyleKey lets the
        /// control look up its own default style rather than the base Gallery's.
        /// </summary>
        static AddChartElementGallery() {
            DependencyPropertyRegistrator<AddChartElementGallery>.New()
                .Register(d => d.ChartNode, out ChartNodeProperty, (ChartNode)null)
                .Register(d => d.SelectedNode, out SelectedNodeProperty, (ChartElementNodeBase)null)
                .RegisterServiceTemplateProperty(d => d.AddSeriesControlDialogServiceTemplate, out AddSeriesControlDialogServiceTemplateProperty, out addSeriesControlDialogServiceAccessor)
                .RegisterServiceTemplateProperty(d => d.AddAnnotationControlDialogServiceTemplate, out AddAnnotationControlDialogServiceTemplateProperty, out addAnnotationControlDialogServiceAccessor)
                .RegisterServiceTemplateProperty(d => d.AddIndicatorControlDialogServiceTemplate, out AddIndicatorControlDialogServiceTemplateProperty, out addIndicatorControlDialogServiceAccessor)
                .OverrideDefaultStyleKey();
        }

        /// <summary>
        /// FillGallery runs in the constructor, so captions are read from the localizer once per
        /// instance and the command delegates are bound to this instance. Those delegates read
        /// ChartNode and SelectedNode only when they are executed or queried, so both properties
        /// can be set after construction.
        /// </summary>
        public AddChartElementGallery() {
            ColCount = 1;
            AllowFilter = false;
            ItemAutoWidth = true;
            ItemContentHorizontalAlignment = HorizontalAlignment.Left;
            FillGallery();
        }
        public ChartNode ChartNode {
            get { return (ChartNode)GetValue(ChartNodeProperty); }
            set { SetValue(ChartNodeProperty, value); }
        }
        public ChartElementNodeBase SelectedNode {
            get { return (ChartElementNodeBase)GetValue(SelectedNodeProperty); }
            set { SetValue(SelectedNodeProperty, value); }
        }
        /// <summary>
        /// Passes the action through the accessor created at registration instead of holding a
        /// service instance in a field.
        /// </summary>
        protected void DoWithAddSeriesControlDialogService(Action<IDialogService> action) { addSeriesControlDialogServiceAccessor(this, action); }
        public DataTemplate AddSeriesControlDialogServiceTemplate {
            get { return (DataTemplate)GetValue(AddSeriesControlDialogServiceTemplateProperty); }
            set { SetValue(AddSeriesControlDialogServiceTemplateProperty, value); }
        }
        protected void DoWithAddAnnotationControlDialogService(Action<IDialogService> action) { addAnnotationControlDialogServiceAccessor(this, action); }
        public DataTemplate AddAnnotationControlDialogServiceTemplate {
            get { return (DataTemplate)GetValue(AddAnnotationControlDialogServiceTemplateProperty); }
            set { SetValue(AddAnnotationControlDialogServiceTemplateProperty, value); }
        }
        protected void DoWithAddIndicatorControlDialogService(Action<IDialogService> action) { addIndicatorControlDialogServiceAccessor(this, action); }
        public DataTemplate AddIndicatorControlDialogServiceTemplate {
            get { return (DataTemplate)GetValue(AddIndicatorControlDialogServiceTemplateProperty); }
            set { SetValue(AddIndicatorControlDialogServiceTemplateProperty, value); }
        }
        /// <summary>
        /// Opens the series dialog with no view model or title and hands it a command typed on
        /// ViewType. The series is added only when that command runs with a view type, in
        /// AddSeriesCore.
        /// </summary>
        void AddSeries() {
            DoWithAddSeriesControlDialogService(dialog => {
                dialog.ShowDialog(null, null, DelegateCommandFactory.Create<ViewType>(AddSeriesCore));
            });
        }
        /// <summary>
        /// Creates a series with an empty name and the chosen view type, and adds it to the first
        /// child that is a ChartSeriesCollectionNode. First throws InvalidOperationException if
        /// ChartNode has no such child.
        /// </summary>
        void AddSeriesCore(ViewType viewType) {
            ChartNode.Children.First(x => x is ChartSeriesCollectionNode).Add(new Series(string.Empty, viewType));
        }
        /// <summary>
        /// Passes null instead of a prebuilt element, as do the other parameterless add commands.
        /// This command is registered without a can-execute check.
        /// </summary>
        void AddLegend() {
            ChartNode.Children.First(x => x is ChartLegendCollectionNode).Add(null);
        }
        /// <summary>
        /// Reaches the pane collection through a two-level lookup: first the diagram node, then its
        /// pane collection child.
        /// </summary>
        void AddPane() {
            ChartNode.Children.First(x => x is ChartDiagramNode).Children.First(x => x is DiagramPaneCollectionNode).Add(null);
        }
        /// <summary>
        /// Panes are offered only when the chart's diagram is an XYDiagram2D, and the command
        /// reports false while no ChartNode is set.
        /// </summary>
        bool CanAddPane() {
            return ChartNode != null && ChartNode.Component.Diagram is XYDiagram2D;
        }
        void AddSecondaryAxisX() {
            // Matches either the regular or the swift plot secondary X axis collection, which
            // mirrors the two diagram kinds that CanAddSecondaryAxisX accepts. AddSecondaryAxisY
            // does the same for Y axes.
            ChartNode.Children.First(x => x is ChartDiagramNode).Children.First(x => x is DiagramSecondaryAxesXCollectionNode<SecondaryAxisX> || x is DiagramSecondaryAxesXCollectionNode<SwiftPlotDiagramSecondaryAxisX>).Add(null);
        }
        bool CanAddSecondaryAxisX() {
            return ChartNode != null && (ChartNode.Component.Diagram is XYDiagram || ChartNode.Component.Diagram is SwiftPlotDiagram);
        }
        void AddSecondaryAxisY() {
            ChartNode.Children.First(x => x is ChartDiagramNode).Children.First(x => x is DiagramSecondaryAxesYCollectionNode<SecondaryAxisY> || x is DiagramSecondaryAxesYCollectionNode<SwiftPlotDiagramSecondaryAxisY>).Add(null);
        }
        bool CanAddSecondaryAxisY() {
            return ChartNode != null && (ChartNode.Component.Diagram is XYDiagram || ChartNode.Component.Diagram is SwiftPlotDiagram);
        }
        void AddChartTitle() {
            ChartNode.Children.First(x => x is ChartTitleCollectionNode).Add(null);
        }
        void AddAnnotation() {
            DoWithAddAnnotationControlDialogService(dialog => {
                dialog.ShowDialog(null, null, DelegateCommandFactory.Create<Annotation>(AddAnnotationCore));
            });
        }
        /// <summary>
        /// Receives the annotation already built by the dialog's command, unlike the adds that pass
        /// null.
        /// </summary>
        void AddAnnotationCore(Annotation annotation) {
            ChartNode.Children.First(x => x is ChartAnnotationCollectionNode).Add(annotation);
        }
        void AddIndicator() {
            DoWithAddIndicatorControlDialogService(dialog => {
                dialog.ShowDialog(null, null, DelegateCommandFactory.Create<Indicator>(AddIndicatorCore));
            });
        }
        /// <summary>
        /// True only for a selected series node whose view derives from XYDiagram2DSeriesViewBase.
        /// A null SelectedNode fails the is test, so the cast after &amp;&amp; is never reached.
        /// </summary>
        bool CanAddIndicator() {
            return SelectedNode is ChartSeriesNode && ((Series)SelectedNode.Component).View is XYDiagram2DSeriesViewBase;
        }
        /// <summary>
        /// Adds to the selected series node rather than to ChartNode, so the indicator is placed
        /// under that series.
        /// </summary>
        void AddIndicatorCore(Indicator indicator) {
            SelectedNode.Children.First(x => x is SeriesIndicatorCollectionNode).Add(indicator);
        }
        void AddTitle() {
            SelectedNode.Children.First(x => x is SeriesTitleCollectionNode).Add(null);
        }
        /// <summary>
        /// Series titles are offered for views derived from SimpleDiagramSeriesViewBase, while
        /// indicators need an XY two-dimensional view.
        /// </summary>
        bool CanAddTitle() {
            return SelectedNode is ChartSeriesNode && ((Series)SelectedNode.Component).View is SimpleDiagramSeriesViewBase;
        }
        void AddConstantLine() {
            SelectedNode.Children.First(x => x is AxisConstantLineCollectionNode).Add(null);
        }
        /// <summary>
        /// Constant lines and strips accept any DiagramAxisNodeBase selection. CanAddScaleBreak
        /// also requires the node's component to be an Axis.
        /// </summary>
        bool CanAddConstantLine() {
            return SelectedNode is DiagramAxisNodeBase;
        }
        void AddStrip() {
            SelectedNode.Children.First(x => x is AxisStripCollectionNode).Add(null);
        }
        bool CanAddStrip() {
            return SelectedNode is DiagramAxisNodeBase;
        }
        void AddScaleBreak() {
            SelectedNode.Children.First(x => x is AxisScaleBreakCollectionNode).Add(null);
        }
        bool CanAddScaleBreak() {
            return SelectedNode is DiagramAxisNodeBase && SelectedNode.Component is Axis;
        }
        /// <summary>
        /// Builds the items in display order: seven chart-wide items, two series items, then three
        /// axis items. Items created without a can-execute delegate stay enabled whatever the
        /// selection.
        /// </summary>
        void FillGallery() {
            GalleryItemGroup itemGroup1 = new GalleryItemGroup() {
                Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_ChartElements_Caption)
            };
            itemGroup1.Items.Add(new GalleryItem() {
                Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_ChartElements_AddSeries_Caption),
                Command = DelegateCommandFactory.Create(AddSeries)
            });
            itemGroup1.Items.Add(new GalleryItem() {
                Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_ChartElements_AddLegend_Caption),
                Command = DelegateCommandFactory.Create(AddLegend)
            });
            itemGroup1.Items.Add(new GalleryItem() {
                Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_ChartElements_AddPane_Caption),
                Command = DelegateCommandFactory.Create(AddPane, CanAddPane)
            });
            itemGroup1.Items.Add(new GalleryItem() {
                Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_ChartElements_AddAxisX_Caption),
                Command = DelegateCommandFactory.Create(AddSecondaryAxisX, CanAddSecondaryAxisX)
            });
            itemGroup1.Items.Add(new GalleryItem() {
                Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_ChartElements_AddAxisY_Caption),
                Command = DelegateCommandFactory.Create(AddSecondaryAxisY, CanAddSecondaryAxisY)
            });
            itemGroup1.Items.Add(new GalleryItem() {
                Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_ChartElements_AddChartTitle_Caption),
                Command = DelegateCommandFactory.Create(AddChartTitle)
            });
            itemGroup1.Items.Add(new GalleryItem() {
                Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_ChartElements_AddAnnotation_Caption),
                Command = DelegateCommandFactory.Create(AddAnnotation)
            });
            GalleryItemGroup itemGroup2 = new GalleryItemGroup() {
                Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_SeriesElements_Caption)
            };
            itemGroup2.Items.Add(new GalleryItem() {
                Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_SeriesElements_AddIndicator_Caption),
                Command = DelegateCommandFactory.Create(AddIndicator, CanAddIndicator)
            });
            itemGroup2.Items.Add(new GalleryItem() {
                Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_SeriesElements_AddSeriesTitle_Caption),
                Command = DelegateCommandFactory.Create(AddTitle, CanAddTitle)
            });
            GalleryItemGroup itemGroup3 = new GalleryItemGroup() {
                Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_AxisElements_Caption)
            };
            itemGroup3.Items.Add(new GalleryItem() {
                Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_AxisElements_AddConstantLine_Caption),
                Command = DelegateCommandFactory.Create(AddConstantLine, CanAddConstantLine)
            });
            itemGroup3.Items.Add(new GalleryItem() {
                Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_AxisElements_AddStrip_Caption),
                Command = DelegateCommandFactory.Create(AddStrip, CanAddStrip)
            });
            itemGroup3.Items.Add(new GalleryItem() {
                Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_AxisElements_AddScaleBreak_Caption),
                Command = DelegateCommandFactory.Create(AddScaleBreak, CanAddScaleBreak)
            });

            // Each group is attached only after all of its items are in, and the groups keep the
            // order in which they were built.
            Groups.Add(itemGroup1);
            Groups.Add(itemGroup2);
            Groups.Add(itemGroup3);
        }
    }
}
