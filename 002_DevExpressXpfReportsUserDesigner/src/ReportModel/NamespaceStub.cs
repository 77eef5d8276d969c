/*
 * Declares an empty internal sealed class in the Native namespace.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    internal sealed class NamespaceStub {
    }
}
