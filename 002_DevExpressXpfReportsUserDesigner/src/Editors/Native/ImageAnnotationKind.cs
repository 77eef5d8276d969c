/*
 * Offers the image annotation as one choice among annotation kinds, with a localized header, a
 * preview image loaded from designer resources, and a factory that creates an empty
 * ImageAnnotation.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    using System.Windows.Media;
    using DevExpress.Xpf.Reports.UserDesigner.Native;
    using DevExpress.XtraCharts;
    using DevExpress.XtraCharts.Localization;

    public class ImageAnnotationKind : AnnotationKind {
        readonly string header;
        readonly ImageSource image;

        /// <summary>
        /// Header and image are looked up once per instance, so later property reads reuse them.
        /// </summary>
        public ImageAnnotationKind() {
            header = ChartLocalizer.GetString(ChartStringId.DropImageArea);
            image = ReportDesignerImageLoader.GetImageSource("AnnotationCollectionEditor100x93/ImageAnnotation");
        }

        public override string Header { get { return header; } }
        public override ImageSource Image { get { return image; } }

        public override Annotation CreateAnnotation() {
            return new ImageAnnotation();
        }
    }
}
