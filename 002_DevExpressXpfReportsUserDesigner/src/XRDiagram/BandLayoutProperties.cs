/*
 * Keeps a band's height as a float, BandHeightF, with a double, BandHeight, tied to it through a
 * DPI binding. Each change to BandHeightF is clamped to the smallest height the band's layout
 * allows. For top and bottom margin bands, the rounded height is also copied into the matching
 * side of the root item's page margins. UpdateDpi rebinds the pair at the new DPI and then reloads
 * the height from the band's report object, which runs the same clamping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.DiagramInternal;
using DevExpress.Xpf.Reports.UserDesigner.Bars;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public sealed class BandLayoutProperties : LayoutProperties<BandDiagramItemBase> {
        internal static readonly IEnumerable<BandKind> LeveledBandKinds = new[] { BandKind.GroupHeader, BandKind.GroupFooter, BandKind.DetailReport };
        static readonly Locker locker = new Locker();
        /// <summary>
        /// Its change callback runs OnBandHeightFChanged, so every write to BandHeightF passes
        /// through the clamping below, including the writes made inside that callback.
        /// </summary>
        public static readonly DependencyProperty BandHeightFProperty =
            DependencyPropertyManager.Register("BandHeightF", typeof(float), typeof(BandLayoutProperties), new PropertyMetadata(0f, (d, e) => ((BandLayoutProperties)d).OnBandHeightFChanged((float)e.OldValue, (float)e.NewValue)));
        public static readonly DependencyProperty BandHeightProperty =
            DependencyPropertyManager.Register("BandHeight", typeof(double), typeof(BandLayoutProperties), new PropertyMetadata(0.0d));

        public BandLayoutProperties(BandDiagramItemBase item) : base(item) {
        }

        protected override void UpdateDpi(float oldDpi, float newDpi) {
            DpiBinder.BindFloat(this, BandHeightProperty, BandHeightFProperty, newDpi);
            Item.XRObject.Do(x => {
                BandHeightF = x.HeightF;
            });
        }

        void OnBandHeightFChanged(float old, float newValue) {
            // Without a report root in an XRDiagramControl there is nothing to measure against, so
            // the value is kept unclamped.
            var reportItem = (Item.GetDiagram() as XRDiagramControl).With(x => x.RootItem);
            if(reportItem == null)
                return;
            // The minimum is taken from the band's nested controls container when it has one,
            // otherwise from the band itself.
            var controlsContainer = Item.NestedItems.SingleOrDefault(x => x is BandControlsContainerDiagramItem) ?? Item;
            // A missing minimum size becomes 0 through GetValueOrDefault, and the diagram height
            // is converted to a float at the item's DPI.
            var minHeight = reportItem.Return(x => BoundsConverter.ToFloat(controlsContainer.Controller.Layout.GetMinResizingSize(Sides.Bottom, new DesiredDiagram(x.Diagram)).GetValueOrDefault().Height, XRDiagramItemBase.GetDpi(Item)), () => 0f);
            // For example, a minimum of 30 with a requested 20 gives 30, while a request of 45
            // stays 45.
            var newHeight = Math.Max(minHeight, BandHeightF);
            // Margin bands mirror their height into the page margin: a top margin band of 30.4
            // sets Top to 30 and keeps Left, Right and Bottom.
            if(Item.BandKind == BandKind.TopMargin || Item.BandKind == BandKind.BottomMargin) {
                var newMargin = new System.Drawing.Printing.Margins {
                    Left = reportItem.LayoutProperties.PageMarginF.Left,
                    Top = Item.BandKind == BandKind.TopMargin ? (int)Math.Round(newHeight) : reportItem.LayoutProperties.PageMarginF.Top,
                    Right = reportItem.LayoutProperties.PageMarginF.Right,
                    Bottom = Item.BandKind == BandKind.BottomMargin ? (int)Math.Round(newHeight) : reportItem.LayoutProperties.PageMarginF.Bottom
                };
                var hasSameMargin = reportItem.LayoutProperties.PageMarginF.Equals(newMargin);
                if(!hasSameMargin) {
                    // The PageMargin binding is cleared while PageMarginF is written, then rebuilt
                    // at the item's DPI.
                    BindingOperations.ClearBinding(reportItem.LayoutProperties, RootLayoutProperties.PageMarginProperty);
                    reportItem.LayoutProperties.PageMarginF = new System.Drawing.Printing.Margins {
                        Left = reportItem.LayoutProperties.PageMarginF.Left,
                        Top = Item.BandKind == BandKind.TopMargin ? (int)Math.Round(newHeight) : reportItem.LayoutProperties.PageMarginF.Top,
                        Right = reportItem.LayoutProperties.PageMarginF.Right,
                        Bottom = Item.BandKind == BandKind.BottomMargin ? (int)Math.Round(newHeight) : reportItem.LayoutProperties.PageMarginF.Bottom
                    };
                    DpiBinder.BindMargins(reportItem.LayoutProperties, RootLayoutProperties.PageMarginProperty, RootLayoutProperties.PageMarginFProperty, XRDiagramItemBase.GetDpi(Item));
                }
            }
            // Writing the clamped value re-enters this callback, where newHeight already equals
            // BandHeightF, so the recursion stops after one extra pass.
            if(BandHeightF != newHeight) {
                BindingOperations.ClearBinding(this, BandHeightProperty);
                BandHeightF = newHeight;
                DpiBinder.BindFloat(this, BandHeightProperty, BandHeightFProperty, XRDiagramItemBase.GetDpi(Item));
            }
        }
        public float BandHeightF {
            get { return (float)GetValue(BandHeightFProperty); }
            set { SetValue(BandHeightFProperty, value); }
        }
        public double BandHeight {
            get { return (double)GetValue(BandHeightProperty); }
            set { SetValue(BandHeightProperty, value); }
        }
    }
}
