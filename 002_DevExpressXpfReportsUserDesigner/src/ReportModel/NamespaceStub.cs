namespace DevExpress.Xpf.Reports.UserDesigner.ReportModel {
    /// <summary>
    /// Empty placeholder type that only keeps this namespace declared in the assembly.
    /// </summary>
    internal sealed class NamespaceStub {
    }
}
