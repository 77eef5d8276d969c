/*
 * Declares the WPF elements that draw the designer's ruler scales and their backgrounds. Each
 * static constructor overrides the default style key so the type gets its own style. Each instance
 * constructor registers the element as a render-layer root adorner element of the given diagram
 * and turns on forced bounds rounding in the diagram's adorner layer. The horizontal scale also
 * reports its left adorner margin as near padding and refreshes padding whenever that margin
 * changes.
 */
using DevExpress.Mvvm.UI.Native;
using System.Windows.Controls;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram
{
    public class XRVerticalRulerScale : XRRulerScaleBase
    {
        static XRVerticalRulerScale()
        {
            DependencyPropertyRegistrator<XRVerticalRulerScale>.New()
                .OverrideDefaultStyleKey();
        }

        public XRVerticalRulerScale(XRDiagramControl diagram)
            : base(Orientation.Vertical, diagram)
        {
            diagram.BindRenderLayerRootAdornerElement(this);
            DevExpress.Xpf.Diagram.AdornerLayer.SetForceBoundsRounding(this, true);
        }
    }
    public class XRVerticalRulerScaleBackground : Border
    {
        static XRVerticalRulerScaleBackground()
        {
            DependencyPropertyRegistrator<XRVerticalRulerScaleBackground>.New()
                .OverrideDefaultStyleKey();
        }

        public XRVerticalRulerScaleBackground(XRDiagramControl diagram)
        {
            diagram.BindRenderLayerRootAdornerElement(this);
            DevExpress.Xpf.Diagram.AdornerLayer.SetForceBoundsRounding(this, true);
        }
    }
    public class XRHorizontalRulerScaleBackground : Border
    {
        static XRHorizontalRulerScaleBackground()
        {
            DependencyPropertyRegistrator<XRHorizontalRulerScaleBackground>.New()
                .OverrideDefaultStyleKey();
        }
        public XRHorizontalRulerScaleBackground(XRDiagramControl diagram)
        {
            diagram.BindRenderLayerRootAdornerElement(this);
            DevExpress.Xpf.Diagram.AdornerLayer.SetForceBoundsRounding(this, true);
        }
    }
    public class XRHorizontalRulerScale : XRRulerScaleBase
    {
        static XRHorizontalRulerScale()
        {
            DependencyPropertyRegistrator<XRHorizontalRulerScale>.New()
                .OverrideDefaultStyleKey();
        }
        /// <summary>
        /// Near padding is read from the attached adorner margin, so a left margin of 12 yields a
        /// near padding of 12.
        /// </summary>
        internal override double GetNearPadding()
        {
            return DevExpress.Xpf.Diagram.AdornerLayer.GetAdornerMargin(this).Left;
        }
        protected override void OnPropertyChanged(System.Windows.DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // Only a change to the adorner margin triggers UpdatePadding, which keeps padding in
            // step with the value GetNearPadding reads. All other property changes are handled by
            // the base alone.
            if (e.Property == DevExpress.Xpf.Diagram.AdornerLayer.AdornerMarginProperty)
                UpdatePadding();
        }

        public XRHorizontalRulerScale(XRDiagramControl diagram)
            : base(Orientation.Horizontal, diagram)
        {
            diagram.BindRenderLayerRootAdornerElement(this);
            DevExpress.Xpf.Diagram.AdornerLayer.SetForceBoundsRounding(this, true);
        }
    }
}
