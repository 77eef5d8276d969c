using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner {
    /// <summary>The report design surface: a diagram control whose root item is the report.</summary>
    public partial class XRDiagramControl : Native.DiagramControlEx {
        public static readonly DependencyProperty BandHeaderLevelWidthProperty = DependencyProperty.Register("BandHeaderLevelWidth", typeof(double), typeof(XRDiagramControl), new PropertyMetadata(12d));
        public static readonly DependencyProperty RulerWidthProperty = DependencyProperty.Register("RulerWidth", typeof(double), typeof(XRDiagramControl), new PropertyMetadata(20d));
        public static readonly DependencyProperty MaxBandNestingLevelProperty = DependencyProperty.Register("MaxBandNestingLevel", typeof(int), typeof(XRDiagramControl), new PropertyMetadata(0));
        public static readonly DependencyProperty PropertyGridKeyProperty = DependencyProperty.Register("PropertyGridKey", typeof(PropertyGridKey), typeof(XRDiagramControl), new PropertyMetadata(PropertyGridKey.Common));
        public double BandHeaderLevelWidth { get { return (double)GetValue(BandHeaderLevelWidthProperty); } set { SetValue(BandHeaderLevelWidthProperty, value); } }
        public double RulerWidth { get { return (double)GetValue(RulerWidthProperty); } set { SetValue(RulerWidthProperty, value); } }
        public int MaxBandNestingLevel { get { return (int)GetValue(MaxBandNestingLevelProperty); } set { SetValue(MaxBandNestingLevelProperty, value); } }
        public PropertyGridKey PropertyGridKey { get { return (PropertyGridKey)GetValue(PropertyGridKeyProperty); } set { SetValue(PropertyGridKeyProperty, value); } }
        /// <summary>Makes (or finds) the diagram item of a report component; set by the report item when it attaches.</summary>
        public Func<IComponent, DiagramItem> ItemFactory { get; set; }
        public Action<IEnumerable<DiagramItem>, Stream> SerializeCallback { get; set; }
        public Func<Stream, IEnumerable<DiagramItem>> DeserializeCallback { get; set; }
        public static readonly DependencyProperty PageSizeProperty = DependencyProperty.Register("PageSize", typeof(Size), typeof(XRDiagramControl), new PropertyMetadata(Size.Empty));
        /// <summary>The page size on the surface, in surface units.</summary>
        public Size PageSize { get { return (Size)GetValue(PageSizeProperty); } set { SetValue(PageSizeProperty, value); } }
        /// <summary>The collection editors open on the surface, innermost on top; a property change made while one is open goes through it.</summary>
        public Stack<DevExpress.Diagram.Core.Native.ICollectionEditorController> OpenedCollectionEditors { get; } = new Stack<DevExpress.Diagram.Core.Native.ICollectionEditorController>();
        /// <summary>The property model of the surface's root item (the report), which the report item shows when nothing else is selected.</summary>
        public DevExpress.Diagram.Core.SelectionToolsModel<DevExpress.Diagram.Core.IDiagramItem> RootToolsModel {
            get { return new DevExpress.Diagram.Core.SelectionToolsModel<DevExpress.Diagram.Core.IDiagramItem>(RootItem == null ? new DevExpress.Diagram.Core.IDiagramItem[0] : new DevExpress.Diagram.Core.IDiagramItem[] { RootItem }); }
        }
        /// <summary>Set while the favorite-properties editor builds its property model on this surface.</summary>
        public bool FavoritePropertiesEditorLock { get; set; }
        public static readonly DependencyProperty ShowRulersProperty = DependencyProperty.Register("ShowRulers", typeof(bool), typeof(XRDiagramControl), new PropertyMetadata(true));
        /// <summary>Whether the surface shows its rulers (the chart designer's surface hides them).</summary>
        public bool ShowRulers { get { return (bool)GetValue(ShowRulersProperty); } set { SetValue(ShowRulersProperty, value); } }
        public static readonly DependencyProperty LeftPaddingProperty = DependencyProperty.Register("LeftPadding", typeof(double), typeof(XRDiagramControl), new PropertyMetadata(0d));
        public static readonly DependencyProperty RightPaddingProperty = DependencyProperty.Register("RightPadding", typeof(double), typeof(XRDiagramControl), new PropertyMetadata(0d));
        /// <summary>The room left and right of the page on the surface (the margin thumbs move in it).</summary>
        public double LeftPadding { get { return (double)GetValue(LeftPaddingProperty); } set { SetValue(LeftPaddingProperty, value); } }
        public double RightPadding { get { return (double)GetValue(RightPaddingProperty); } set { SetValue(RightPaddingProperty, value); } }
        /// <summary>Has the band renderers draw the surface again.</summary>
        public void InvalidateRenderLayer() { InvalidateVisual(); }
        protected override DiagramControllerEx CreateControllerEx() { return new XRDiagramController(this); }
        /// <summary>The report surface's controller; the chart designer's surface derives its own from it.</summary>
        protected partial class XRDiagramController : DiagramControllerEx {
            public XRDiagramController(XRDiagramControl diagram) : base(diagram) { }
        }
        /// <summary>Lets an adorner element read the surface (zoom, paddings, page size) through its data context.</summary>
        public void BindRenderLayerRootAdornerElement(FrameworkElement element) {
            element.SetBinding(FrameworkElement.DataContextProperty, new Binding { Source = this });
        }
        /// <summary>Binds a band resize adorner to the surface; the band kind is kept on the adorner's Tag.</summary>
        public void BindBandResizeAdorner(FrameworkElement adorner, object bandKind) {
            BindRenderLayerRootAdornerElement(adorner);
            adorner.Tag = bandKind;
        }
    }
}
