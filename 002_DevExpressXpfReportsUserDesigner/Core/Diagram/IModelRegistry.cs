namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    /// <summary>A set of model registrations; each IModelRegistry&lt;TModelFactory&gt; fills one kind of factory.</summary>
    public interface IModelRegistry {
    }
}
