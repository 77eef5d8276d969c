/*
 * Holds a table-of-contents level's height in report units (LevelHeightF) and in pixels
 * (LevelHeight), linked through a DpiBinder binding; only a pixel-height change notifies the item
 * that its layout changed.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraReports.UI;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout {
    public class XRTableOfContentsLevelLayoutProperties : LayoutProperties<XRTableOfContentsLevelDiagramItemBase> {
        public static readonly DependencyProperty LevelHeightFProperty;
        public float LevelHeightF {
            get { return (float)GetValue(LevelHeightFProperty); }
            set { SetValue(LevelHeightFProperty, value); }
        }

        public static readonly DependencyProperty LevelHeightProperty;
        public double LevelHeight {
            get { return (double)GetValue(LevelHeightProperty); }
            set { SetValue(LevelHeightProperty, value); }
        }

        static XRTableOfContentsLevelLayoutProperties() {
            DependencyPropertyRegistrator<XRTableOfContentsLevelLayoutProperties>.New()
                .Register(d => d.LevelHeightF, out LevelHeightFProperty, 0f)
                .Register(d => d.LevelHeight, out LevelHeightProperty, 0.0, d => d.Item.NotifyLayoutChanged());
        }

        public XRTableOfContentsLevelLayoutProperties(XRTableOfContentsLevelDiagramItemBase item) : base(item) {
        }

        protected override void UpdateDpi(float oldDpi, float newDpi) {
            DpiBinder.BindFloat<XRTableOfContentsLevelDiagramItemBase>(this, LevelHeightProperty, LevelHeightFProperty, newDpi);
            // The binding is created first so that seeding LevelHeightF from the report level's
            // height reaches LevelHeight; with no report object the height is left unchanged.
            Item.XRObject.Do(x => {
                LevelHeightF = x.Height;
            });
        }
    }
}
