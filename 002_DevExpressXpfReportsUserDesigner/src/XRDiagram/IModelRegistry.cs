/*
 * Extends the non-generic IModelRegistry with registration of one typed factory.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public interface IModelRegistry<TModelFactory> : IModelRegistry {
		void Register(TModelFactory factory);
	}
}
