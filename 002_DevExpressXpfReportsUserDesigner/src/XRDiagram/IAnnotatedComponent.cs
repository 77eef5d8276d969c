/*
 * Internal contract exposing a chart AnnotationCollection together with an ILockableCollection.
 */
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	interface IAnnotatedComponent {
		AnnotationCollection Annotations { get; }
		ILockableCollection LockableCollection { get; }
	}
}
