// Namespaces that the design-surface files import and that hold nothing the files use: each
// needs a declaration for the using lines to resolve.
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Adorners { static class DiagramNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.CustomXRControls { static class DiagramNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Services { static class DiagramNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.TypeConventer { static class DiagramNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.XREditors { static class DiagramNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.Services { static class DiagramNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.Tools { static class DiagramNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.Enums { static class DiagramNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.Bars { static class DiagramNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.Commands { static class DiagramNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.RichTextEditor { static class DiagramNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.Properties { static class DiagramNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.Native.CustomCommands { static class DiagramNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags.SmartTagHelpers { static class DiagramNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.Helpers { static class DiagramNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.Parts.SmartTags { static class DiagramNamespaceHolder { } }
