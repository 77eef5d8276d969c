/*
 * Holds the annotation kinds offered for selection and the one currently chosen, which starts as
 * the first kind.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    using System.Collections.Generic;
    using System.Linq;
    using DevExpress.Mvvm.DataAnnotations;

    [POCOViewModel]
    public class ChooseAnnotationKindViewModel {
        readonly IEnumerable<AnnotationKind> kinds;

        public static ChooseAnnotationKindViewModel Create(IEnumerable<AnnotationKind> kinds) {
            // Builds the instance through ViewModelSource, so the virtual properties get the
            // runtime-generated change notification that a plain new would lack.
            return DevExpress.Mvvm.POCO.ViewModelSource.Create(() => new ChooseAnnotationKindViewModel(kinds));
        }
        public ChooseAnnotationKindViewModel(IEnumerable<AnnotationKind> kinds) {
            this.kinds = kinds;
            // An empty sequence leaves CurrentKind null; the sequence is enumerated here and again
            // by whoever reads Kinds.
            CurrentKind = kinds.FirstOrDefault();
        }
        public virtual IEnumerable<AnnotationKind> Kinds { get { return kinds; } }
        public virtual AnnotationKind CurrentKind { get; set; }
    }
}
