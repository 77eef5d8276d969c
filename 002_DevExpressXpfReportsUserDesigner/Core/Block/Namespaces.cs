// Namespaces that the central design-surface files import and that hold nothing the files use:
// each needs a declaration for the using lines to resolve.
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Bands { static class BlockNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Reporting { static class BlockNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.Design.Native.Model { static class BlockNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.Designer.Native.Diagram { static class BlockNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.Designer.Native.Diagram.Native { static class BlockNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
    // Named by a using alias in XRTableOfContentsDiagramItem.cs; the file calls no member of it.
    static class ReportDataFactory { }
}
namespace DevExpress.Xpf.Reports.UserDesigner.Model { static class BlockNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.Reporting { static class BlockNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.DocumentTree { static class BlockNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.Expressions { static class BlockNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.ToolBox { static class BlockNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.Localization {
    // Named by a using alias in src/Native/PaletteCollectionUITypeEditorHelper.cs; the file calls no member of it.
    static class StringId { }
}
