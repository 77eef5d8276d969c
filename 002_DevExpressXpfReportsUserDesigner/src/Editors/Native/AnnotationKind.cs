/*
 * Defines a selectable kind of chart annotation: a caption, a preview image, and a factory that
 * creates a new annotation of that kind.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    using System.Windows.Media;
    using DevExpress.XtraCharts;

    public abstract class AnnotationKind {
        public abstract string Header { get; }
        public abstract ImageSource Image { get; }
        public abstract Annotation CreateAnnotation();
    }
}
