/*
 * Internal contract for applying a sync step within a given ITransaction.
 */
using DevExpress.Utils;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	interface ISupportSyncProperties {
		void Sync(ITransaction transaction);
	}
}
