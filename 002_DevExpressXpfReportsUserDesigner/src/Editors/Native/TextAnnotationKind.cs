/*
 * This annotation kind stands for text annotations. Its localized header and its image are loaded
 * once per instance in the constructor and returned unchanged afterwards.
 */
using System.Windows.Media;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class TextAnnotationKind : AnnotationKind {
        private readonly string header;
        private readonly ImageSource image;

        public TextAnnotationKind() {
            header = ChartLocalizer.GetString(ChartStringId.AnnotationTypeName_TextAnnotation);
            image = ReportDesignerImageLoader.GetImageSource("AnnotationCollectionEditor100x93/TextAnnotation");
        }

        public override string Header {
            get { return header; }
        }

        public override ImageSource Image {
            get { return image; }
        }

        /// <summary>
        /// Each call returns a new TextAnnotation, so separate callers never receive the same
        /// annotation object.
        /// </summary>
        public override Annotation CreateAnnotation() {
            return new TextAnnotation();
        }
    }
}
