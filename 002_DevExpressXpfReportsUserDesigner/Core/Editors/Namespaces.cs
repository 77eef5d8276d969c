// Namespaces of the designer that the editors' files import and that hold no type of their own in this copy.
namespace DevExpress.Xpf.Reports.UserDesigner.Descriptor { static class EditorsNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.ImageLoading { static class EditorsNamespaceHolder { } }
