/*
 * Keeps a report root's page settings in the diagram as linked dependency properties. Paper kind,
 * orientation and the report-unit sizes (the F-suffixed values) each build a new Page through its
 * Set methods, and a Page change writes its kind, width and height back out. Pixel-side PageWidth
 * and PageMargin are bound to their report-unit twins through DpiBinder and drive the diagram's
 * padding and page width. Margins are held to the minimum heights of the margin bands, and
 * suppressLayoutUpdate batches page-size updates while several values change together.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Margins = System.Drawing.Printing.Margins;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout {
    public sealed class RootLayoutProperties : LayoutProperties<XRDiagramRoot> {
        /// <summary>
        /// When true, OnMarginsFChanged still validates margins but does not write them into the
        /// margin band heights.
        /// </summary>
        bool suppressBandsResizing;
        /// <summary>
        /// Null before the first UpdateDpi, true while page-size updates are held back, false
        /// otherwise; UpdateDiagramPageSize returns early only on true.
        /// </summary>
        bool? suppressLayoutUpdate;

        public static readonly System.Windows.DependencyProperty PageProperty;
		public Page Page {
            get { return (Page) GetValue(PageProperty); }
            set { SetValue(PageProperty, value); }
		}

        public static readonly System.Windows.DependencyProperty PaperKindProperty;
		public PaperKind PaperKind {
            get { return (PaperKind) GetValue(PaperKindProperty); }
            set { SetValue(PaperKindProperty, value); }
		}

        public static readonly System.Windows.DependencyProperty LandscapeProperty;
		public bool Landscape {
            get { return (bool) GetValue(LandscapeProperty); }
            set { SetValue(LandscapeProperty, value); }
		}

        public static readonly System.Windows.DependencyProperty PageWidthFProperty;
		public int PageWidthF {
            get { return (int) GetValue(PageWidthFProperty); }
            set { SetValue(PageWidthFProperty, value); }
		}
        
        public static readonly System.Windows.DependencyProperty PageHeightFProperty;
        public int PageHeightF {
            get { return (int) GetValue(PageHeightFProperty); }
            set { SetValue(PageHeightFProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty PageWidthProperty;
		public double PageWidth {
            get { return (double) GetValue(PageWidthProperty); }
            set { SetValue(PageWidthProperty, value); }
		}

		public static readonly System.Windows.DependencyProperty PageMarginFProperty;
		public Margins PageMarginF {
            get { return (Margins) GetValue(PageMarginFProperty); }
            set { SetValue(PageMarginFProperty, value); }
		}

        public static readonly System.Windows.DependencyProperty PageMarginProperty;
        public System.Windows.Thickness PageMargin {
            get { return (System.Windows.Thickness) GetValue(PageMarginProperty); }
            set { SetValue(PageMarginProperty, value); }
        }

		public static readonly System.Windows.DependencyProperty SnappingModeProperty;
		public SnappingMode SnappingMode {
            get { return (SnappingMode) GetValue(SnappingModeProperty); }
            set { SetValue(SnappingModeProperty, value); }
		}

		public static readonly System.Windows.DependencyProperty SnapGridSizeProperty;
		public float SnapGridSize {
            get { return (float) GetValue(SnapGridSizeProperty); }
            set { SetValue(SnapGridSizeProperty, value); }
		}

		public static readonly System.Windows.DependencyProperty RollPaperProperty;
		public bool RollPaper {
            get { return (bool) GetValue(RollPaperProperty); }
            set { SetValue(RollPaperProperty, value); }
		}

        /// <summary>
        /// Page fans out to PaperKind, PageWidthF and PageHeightF, whose callbacks build a new Page
        /// from the current one.
        /// </summary>
        static RootLayoutProperties() {
            DependencyPropertyRegistrator<RootLayoutProperties>.New()
                .Register(d => d.Page, out PageProperty, Page.Default, d => {
                    d.PaperKind = d.Page.PaperKind;
                    d.PageWidthF = d.Page.PageWidth;
                    d.PageHeightF = d.Page.PageHeight;
                })
                .Register(d => d.PaperKind, out PaperKindProperty, PaperKind.Letter, (d, o, n) => d.OnPaperKindChanged(o, n))
                .Register(d => d.Landscape, out LandscapeProperty, false, (d, o, n) => d.OnLandscapeChanged(o, n))
                .Register(d => d.PageWidthF, out PageWidthFProperty, 0, (d, oldValue, newValue) => d.OnPageWidthFChanged(oldValue, newValue))
                .Register(d => d.PageHeightF, out PageHeightFProperty, 0, (d, _, value) => d.Page = d.Page.SetPageHeight(value))
                .Register(d => d.PageWidth, out PageWidthProperty, BoundsConverter.ToDouble(Page.Default.PageWidth, 100), d => d.UpdateDiagramPageSize())
                .Register(d => d.PageMarginF, out PageMarginFProperty, new Margins(0, 0, 0, 0), (d, o, n) => d.OnMarginsFChanged(o, n))
                .Register(d => d.PageMargin, out PageMarginProperty, default(System.Windows.Thickness), d => d.OnPageMarginChanged())
                .Register(d => d.SnappingMode, out SnappingModeProperty, default(SnappingMode), d => d.OnSnappingModeChanged())
                .Register(d => d.SnapGridSize, out SnapGridSizeProperty, 12.5f, d => d.OnSnapGridSizeChanged())
                .Register(d => d.RollPaper, out RollPaperProperty, false);
        }

        public RootLayoutProperties(XRDiagramRoot item)
            : base(item) { }

        protected override void UpdateDpi(float oldDpi, float newDpi) {
            // Null becomes false on the first call, so page-size updates run as the bindings are
            // built; on later calls it becomes true, holding updates back until the single
            // UpdateDiagramPageSize at the end.
            suppressLayoutUpdate = suppressLayoutUpdate.HasValue;
            // The old bindings use the previous DPI and are removed before being rebuilt for
            // newDpi.
            System.Windows.Data.BindingOperations.ClearBinding(this, PageWidthProperty);
            System.Windows.Data.BindingOperations.ClearBinding(this, PageMarginProperty);
            Page = Page.SetDpi(newDpi);
            DpiBinder.BindInt<XRDiagramRoot>(this, PageWidthProperty, PageWidthFProperty, newDpi);
            DpiBinder.BindMargins<XRDiagramRoot>(this, PageMarginProperty, PageMarginFProperty, newDpi);
            PageWidthF = Page.PageWidth;
            // Grid size is rescaled from oldDpi to newDpi rather than bound.
            SnapGridSize = GraphicsUnitConverter.Convert(SnapGridSize, oldDpi, newDpi);
            (Item as XtraReportDiagramItem).XRObject.Do(x => {
                suppressBandsResizing = true;
                PageMarginF = x.Margins;
                suppressBandsResizing = false;
            });
            if(suppressLayoutUpdate.Value) {
                suppressLayoutUpdate = false;
                UpdateDiagramPageSize();
            }
        }

        /// <summary>
        /// Re-reads the report margins before the new width is applied, with the layout flag forced
        /// to true so the PageMargin callback does not resize the diagram page mid-update; a null
        /// flag is restored as false.
        /// </summary>
        private void OnPageWidthFChanged(int oldValue, int newValue) {
            (Item as XtraReportDiagramItem).XRObject.Do(x => {
                bool? previousSuppressLayoutUpdate = suppressLayoutUpdate;
                suppressLayoutUpdate = true;
                suppressBandsResizing = true;
                PageMarginF = x.Margins;
                suppressBandsResizing = false;
                suppressLayoutUpdate = previousSuppressLayoutUpdate ?? false;
            });
            // Assigning Page re-enters the Page callback, which writes PageWidthF again from the
            // new Page.
            Page = Page.SetPageWidth(newValue);
        }

        private void OnMarginsFChanged(Margins o, Margins n) {
            // Top and bottom are raised to at least the rounded minimum height of the TopMargin
            // and BottomMargin bands in report units, or 0 with no band. Example: a band minimum
            // of 30.4 and Top 20 give 30, while Top 45 stays 45.
            Margins validMargins = new Margins {
                Left = PageMarginF.Left,
	            Top = (int)Math.Max(Math.Round(GetBandItem(BandKind.TopMargin).Return(x => x.Controller.Layout.GetMinResizingSize(Sides.Bottom, new DevExpress.Diagram.Core.InteractiveLayout.DesiredDiagram(Item.Diagram))
	                .GetValueOrDefault().Height, () => 0d).ToFloat(Item.GetDpi())), PageMarginF.Top),
                Right = PageMarginF.Right,
	            Bottom = (int)Math.Max(Math.Round(GetBandItem(BandKind.BottomMargin).Return(x => x.Controller.Layout.GetMinResizingSize(Sides.Bottom, new DevExpress.Diagram.Core.InteractiveLayout.DesiredDiagram(Item.Diagram))
                    .GetValueOrDefault().Height, () => 0d).ToFloat(Item.GetDpi())), PageMarginF.Bottom)
            };
            if(!suppressBandsResizing) {
                GetBandItem(BandKind.TopMargin).Do(x => x.BandControlsContainer.LayoutProperties.BandHeightF = validMargins.Top);
                GetBandItem(BandKind.BottomMargin).Do(x => x.BandControlsContainer.LayoutProperties.BandHeightF = validMargins.Bottom);
            }
            // Assigning the corrected margins re-enters this method; on that pass they already
            // meet the band minimums and compare equal. The PageMargin binding is cleared around
            // the assignment and rebuilt for the current DPI.
            if(!PageMarginF.Equals(validMargins)) {
                System.Windows.Data.BindingOperations.ClearBinding(this, PageMarginProperty);
                PageMarginF = validMargins;
                DpiBinder.BindMargins<XRDiagramRoot>(this, PageMarginProperty, PageMarginFProperty, Item.GetDpi());
            }
        }

        private void OnPageMarginChanged() {
            Item.Diagram.LeftPadding = PageMargin.Left;
            Item.Diagram.RightPadding = PageMargin.Right;
            UpdateDiagramPageSize();
        }

        private void OnPaperKindChanged(PaperKind old, PaperKind newValue) {
            Page = Page.SetPaperKind(newValue);
        }

        private void OnLandscapeChanged(bool old, bool newValue) {
            Page = Page.SetLandscape(newValue);
        }

        private void OnSnapGridSizeChanged() {
            System.Windows.Size size = new System.Windows.Size(SnapGridSize.ToDouble(Item.GetDpi()), SnapGridSize.ToDouble(Item.GetDpi()));
            Item.GetDiagram().GridSize = size;
        }

        /// <summary>
        /// The width is PageWidth minus both pixel margins, floored at 0, with the height kept;
        /// e.g. 850 - 100 - 75 gives 675.
        /// </summary>
        internal void UpdateDiagramPageSize() {
            if(suppressLayoutUpdate.HasValue && suppressLayoutUpdate.Value)
                return;
            Item.Diagram.PageSize = new System.Windows.Size(Math.Max(0, PageWidth - PageMargin.Left - PageMargin.Right), Item.Diagram.PageSize.Height);
        }

        private void OnSnappingModeChanged() {
            Item.Diagram.SnapToGrid = (SnappingMode & SnappingMode.SnapToGrid) != 0;
            Item.Diagram.SnapToItems = (SnappingMode & SnappingMode.SnapLines) != 0;
        }

        /// <summary>
        /// Searches only the root's direct items; returns null when no band of that kind exists.
        /// </summary>
        private BandDiagramItem GetBandItem(BandKind bandKind) {
            return Item.Items.OfType<BandDiagramItem>().FirstOrDefault(x => x.BandKind == bandKind);
        }
    }
}
