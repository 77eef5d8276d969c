/*
 * Serves as the abstract root item of the report designer's diagram surface. It registers two
 * dependency properties: a smart tag template, and a report unit whose changes are pushed to the
 * owning diagram's measure unit. It builds a controller that draws editable and tool property
 * lists from the derived class, and lays out the margin, resize, smart tag and horizontal ruler
 * adorners. Logical children are routed through XRDiagramItemLogicalTreeHelper. Before each
 * controller layout pass, the diagram's page height is recalculated from the band items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.InteractiveLayout.Native;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram
{
    public abstract class XRDiagramRoot : DiagramRoot, ILogicalOwner
    {
        public static readonly DependencyProperty SmartTagTemplateProperty;
        public static readonly DependencyProperty ReportUnitProperty;
        /// <summary>
        /// Created once in the constructor and also attached to the root itself, so the field and
        /// the attached value refer to the same instance.
        /// </summary>
        public readonly RootLayoutProperties LayoutProperties;

        /// <summary>
        /// Supplied by derived roots; the controller uses it as the cache key for both editable and
        /// tool property lists.
        /// </summary>
        protected abstract object EditablePropertiesCacheKey { get; }

        /// <summary>
        /// The only source of property descriptors for the controller's editable and tool property
        /// requests.
        /// </summary>
        protected abstract IEnumerable<PropertyDescriptor> GetEditableProperties();

        public DataTemplate SmartTagTemplate
                {
                    get { return (DataTemplate)GetValue(SmartTagTemplateProperty); }
                    set { SetValue(SmartTagTemplateProperty, value); }
                }

                public ReportUnit ReportUnit
                {
                    get { return (ReportUnit)GetValue(ReportUnitProperty); }
                    set { SetValue(ReportUnitProperty, value); }
                }

        /// <summary>
        /// Sealed so that every root gets an XRDiagramRootControllerBase; derived roots customize
        /// the controller only through CreateXRRootController.
        /// </summary>
        protected sealed override DiagramRootController CreateRootController()
        {
            return CreateXRRootController();
        }

        protected virtual XRDiagramRootControllerBase CreateXRRootController()
                {
                    return new XRDiagramRootController(this);
                }

        void ILogicalOwner.AddChild(object child)
        {
            XRDiagramItemLogicalTreeHelper.AddLogicalChild(this, child);
        }

        void ILogicalOwner.RemoveChild(object child)
        {
            XRDiagramItemLogicalTreeHelper.RemoveLogicalChild(this, child);
        }

        /// <summary>
        /// Hands the base enumerator to the helper, which builds the combined logical children used
        /// by WPF tree walks.
        /// </summary>
        protected override System.Collections.IEnumerator LogicalChildren
        {
            get { return XRDiagramItemLogicalTreeHelper.GetLogicalChildrenEnumerator(this, base.LogicalChildren); }
        }

        static XRDiagramRoot()
        {
            // Runs before the registrations below, so assembly-level setup is in place before any
            // metadata is created.
            AssemblyInitializer.Init();
            // ReportUnit defaults to HundredthsOfAnInch, and its change callback converts the new
            // value with ToMeasureUnit and stores it on Diagram.MeasureUnit. The selection layer
            // is replaced by the empty instance, and clipping to bounds is switched on by default.
            DependencyPropertyRegistrator<XRDiagramRoot>.New()
                .Register(d => d.SmartTagTemplate, out SmartTagTemplateProperty, null)
                .Register(d => d.ReportUnit, out ReportUnitProperty, ReportUnit.HundredthsOfAnInch,
                    (d, _, value) => d.Diagram.MeasureUnit = value.ToMeasureUnit())
                .OverrideMetadata(SelectionLayerProperty, EmptySelectionLayer.Instance)
                .OverrideMetadata(UIElement.ClipToBoundsProperty, true)
                .OverrideDefaultStyleKey();
        }

        protected XRDiagramRoot(XRDiagramControl diagram) : base(diagram)
                {
            // Must run in the constructor so LayoutProperties is set before any layout code reads
            // the attached value.
            LayoutProperties = new RootLayoutProperties(this);
                    XRDiagramItemBase.SetLayoutProperties(this, LayoutProperties);
                }

        public XRDiagramControl Diagram => (XRDiagramControl)diagramCore;

                /// <summary>
                /// The raster path is keyed by the band kind and the SVG path by the band type's
                /// name, falling back to the kind when no type is given. For example, kind Detail
                /// with a null type gives "Images/BandIcons/Detail.png" and
                /// "Images/SVG/Bands/Detail.svg".
                /// </summary>
                internal static ImageSource GetBandIcon(BandKind bandKind, Type bandType)
                {
                    return ReportDesignerImageLoader.GetImageSource(
                        string.Format("Images/BandIcons/{0}.png", bandKind),
                        string.Format("Images/SVG/Bands/{0}.svg", bandType != null ? bandType.Name : bandKind.ToString()));
                }

        /// <summary>
        /// These ILogicalOwner members simply forward to the element's own loaded state, Loaded
        /// event and actual size.
        /// </summary>
        bool ILogicalOwner.IsLoaded => IsLoaded;

        event RoutedEventHandler ILogicalOwner.Loaded
                {
                    add { Loaded += value; }
                    remove { Loaded -= value; }
                }

        double ILogicalOwner.ActualWidth => ActualWidth;

        double ILogicalOwner.ActualHeight => ActualHeight;

        protected class XRDiagramRootControllerBase : DiagramRootController
        {
            /// <summary>
            /// Built once per controller from the root and handed back unchanged by every
            /// GetFontTraits call.
            /// </summary>
            readonly FontTraits fontTraits;

            public XRDiagramRootControllerBase(IDiagramRoot item) : base(item)
            {
                fontTraits = new FontTraits(Item);
            }

            protected XRDiagramControl Diagram => (XRDiagramControl)base.Diagram;
            protected XRDiagramRoot Item => (XRDiagramRoot)base.Item;

            internal sealed override IAdorner CreateDragPreviewAdorner(IDiagramControl diagram)
                    {
                        return XRDiagramItemBase.CreateDragPreviewAdorner(diagram);
                    }

            protected internal sealed override FontTraits GetFontTraits()
                    {
                        return fontTraits;
                    }

            protected internal sealed override PropertyDescriptor GetTextProperty()
                    {
                        // Returns null when the root is not marked as a text item; otherwise it
                        // returns a descriptor for the attached Text property, resolved against
                        // the root's runtime type.
                        if(!TextItemAspect.GetIsTextItem(Item))
                            return null;
                        return DependencyPropertyDescriptor.FromProperty(TextItemAspect.TextProperty, Item.GetType());
                    }

            protected internal sealed override IEnumerable<PropertyDescriptor> GetItemPropertiesCore()
                    {
                        // Item properties are not supported here; callers must use the editable or
                        // tool property paths instead.
                        throw new NotSupportedException();
                    }

            protected internal sealed override object ItemPropertiesCacheKey => throw new NotSupportedException();

            protected internal sealed override object EditableItemPropertiesCacheKey => Item.EditablePropertiesCacheKey;

            /// <summary>
            /// Tool properties reuse the editable cache key and list, so both requests resolve to
            /// the same descriptors.
            /// </summary>
            protected internal sealed override object ToolItemPropertiesCacheKey => EditableItemPropertiesCacheKey;

            protected internal sealed override IEnumerable<PropertyDescriptor> GetToolProperties()
                    {
                        return GetEditablePropertiesCore();
                    }

            protected internal sealed override IEnumerable<PropertyDescriptor> GetEditablePropertiesCore()
                    {
                        return Item.GetEditableProperties();
                    }
                }

        protected class XRDiagramRootController : XRDiagramRootControllerBase
        {
                    public XRDiagramRootController(XRDiagramRoot item) : base(item) { }

                    public new XRDiagramRoot Item => base.Item;

            /// <summary>
            /// Because this is a lazy iterator, the adorners are created only as the caller
            /// enumerates them. They come in this order: root margins, topmost resize margins, an
            /// optional smart tag, the topmost ruler scale, and the ruler background. One converter
            /// instance is shared by all four margin bindings.
            /// </summary>
            protected internal override IEnumerable<IAdorner> CreateAdorners()
                    {
                        var multiBindingConverter = new XRDiagramZoomToMarginsConverter();
                        var rootMarginsAdorner = new XRDiagramRootMarginsAdorner(Diagram);
                        rootMarginsAdorner.SetBinding(XRDiagramRootMarginsAdorner.AdornerLeftMarginProperty, GetMarginToZoomBinding(multiBindingConverter, DiagramControlWithRenderLayer.LeftPaddingProperty.Name));
                        rootMarginsAdorner.SetBinding(XRDiagramRootMarginsAdorner.AdornerRightMarginProperty, GetMarginToZoomBinding(multiBindingConverter, DiagramControlWithRenderLayer.RightPaddingProperty.Name));
                        yield return Diagram.CreateAdorner(rootMarginsAdorner);

                        var resizeMarginsAdorner = new ResizeMarginsAdorner(Diagram);
                        resizeMarginsAdorner.SetBinding(ResizeMarginsAdorner.AdornerLeftMarginProperty, GetMarginToZoomBinding(multiBindingConverter, DiagramControlWithRenderLayer.LeftPaddingProperty.Name));
                        resizeMarginsAdorner.SetBinding(ResizeMarginsAdorner.AdornerRightMarginProperty, GetMarginToZoomBinding(multiBindingConverter, DiagramControlWithRenderLayer.RightPaddingProperty.Name));
                        yield return Diagram.CreateAdorner(resizeMarginsAdorner).MakeTopmostEx();
                        // The smart tag adorner is added only when the root reports that it should
                        // create one.
                        if(((ISmartTagOwner)Item).ShouldCreateSmartTag)
                            yield return Diagram.CreateAdorner(new XtraReportSmartTagAdorner((XtraReportDiagramItem)Item));
                        yield return Diagram.CreateHRulerAdorner(new XRHorizontalRulerScale(Diagram)).MakeTopmostEx();
                        yield return Diagram.CreateHRulerAdorner(new XRHorizontalRulerScaleBackground(Diagram));
                    }

                    /// <summary>
                    /// Each binding has two children: the first is the diagram's zoom factor and
                    /// the second is the named padding property. The converter therefore receives
                    /// its values in that order.
                    /// </summary>
                    MultiBinding GetMarginToZoomBinding(XRDiagramZoomToMarginsConverter multiBindingConverter, string propertyName)
                    {
                        var marginToZoomBinding = new MultiBinding
                        {
                            Converter = multiBindingConverter
                        };

                        marginToZoomBinding.Bindings.Add(new Binding(DiagramControl.ZoomFactorProperty.Name)
                        {
                            Source = Diagram
                        });
                        marginToZoomBinding.Bindings.Add(new Binding(propertyName)
                        {
                            Source = Diagram
                        });
                        // Makes WPF raise SourceUpdated when this binding writes back to its
                        // sources.
                        marginToZoomBinding.NotifyOnSourceUpdated = true;
                        return marginToZoomBinding;
                    }

                    internal override LayoutTraits GetLayoutTraits()
                    {
                        // Layout for the root is driven by ReportLayoutBehavior instead of the
                        // default diagram layout.
                        return LayoutTraits.Create<IDiagramItem>(Item, new Layout.ReportLayoutBehavior());
                    }

                    internal override IAdjustment CreateLayoutAdjustment(Rect_Angle diagramBounds, IActualPaddingInfo actualPadding)
                    {
                        // The delegate reads diagramBounds only when the adjustment calls it, and
                        // it sets the root's width and height to the bounds' size.
                        return new SizeAdjustment(Item, DiagramItemProperties.WidthProperty, DiagramItemProperties.HeightProperty, () => diagramBounds.Rect.Size);
                    }

            /// <summary>
            /// Keeps the current page width and sets the height to the sum of the heights of all
            /// band and vertical-band-container items. For example, bands of 100, 250 and 50 give a
            /// height of 400. With no such items, the height becomes 0.
            /// </summary>
            internal void UpdateDiagramPageSize() {
                Item.Diagram.PageSize = new Size(Item.Diagram.PageSize.Width, Item.Items.Where(x=> x is BandDiagramItem || x is VerticalBandsContainerDiagramItem).Select(x=> x.Bounds().Height).Sum());
            }

            protected override void UpdateLayout() {
                // Runs before base.UpdateLayout so the base pass sees the new page height.
                UpdateDiagramPageSize();
                base.UpdateLayout();
            }
                }
    }
}
