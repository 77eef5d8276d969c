/*
 * Makes a series point a diagram container whose children are its annotations plus what the base
 * container supplies. CreateElements wraps the point's Annotations in an annotation collection,
 * with AnnotationUpdater.UpdateAnnotations passed in. IAnnotatedComponent exposes that collection
 * as the lockable collection. The collection stays null until CreateElements has run.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    using System.Collections.Generic;
    using DevExpress.Mvvm.Native;
    using DevExpress.Xpf.Reports.UserDesigner.Native;
    using DevExpress.XtraCharts;
    public class ChartSeriesPointDiagramItem : XRChartElementDiagramContainer, IAnnotatedComponent {
        public new SeriesPoint XRObject { get { return (SeriesPoint)base.XRObject; } }
        internal XRAnnotationCollection<SeriesPoint, AnnotationCollection> AnnotationCollection { get; private set; }
        #region IAnnotatedComponent
        AnnotationCollection IAnnotatedComponent.Annotations { get { return XRObject.Annotations; } }
        ILockableCollection IAnnotatedComponent.LockableCollection { get { return AnnotationCollection; } }
        #endregion
        internal override IList<ChartElement> CreateElements() {
            AnnotationCollection = new XRAnnotationCollection<SeriesPoint, AnnotationCollection>(XRObject.Annotations, AnnotationUpdater.UpdateAnnotations);
            var innerElements = ListAdapter<ChartElement>.FromTwoLists(AnnotationCollection, base.CreateElements(), null);
            return innerElements;
        }
    }
}
