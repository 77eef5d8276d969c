// Stand-in for DevExpress (namespaces the design-surface files of 002 import), written from 002's using lines.
// Each holds nothing those files use; the declarations only let the using lines resolve.
namespace DevExpress.Internal { static class DiagramNamespaceHolder { } }
namespace DevExpress.Utils.Design { static class DiagramNamespaceHolder { } }
namespace DevExpress.Utils.Commands { static class DiagramNamespaceHolder { } }
namespace DevExpress.Utils.Extensions { static class DiagramNamespaceHolder { } }
namespace DevExpress.Data.Utils { static class DiagramNamespaceHolder { } }
namespace DevExpress.Xpf.Printing.Diagram.Native { static class DiagramNamespaceHolder { } }
namespace DevExpress.XtraReports.Design { static class DiagramNamespaceHolder { } }
namespace DevExpress.XtraReports.Design.View { static class DiagramNamespaceHolder { } }
namespace DevExpress.XtraReports.UI.Native { static class DiagramNamespaceHolder { } }
namespace DevExpress.XtraReports.Localization.Native { static class DiagramNamespaceHolder { } }
namespace DevExpress.XtraReports.Configuration { static class DiagramNamespaceHolder { } }
namespace DevExpress.XtraPrinting.Shape.Native { static class DiagramNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.Extensions { static class DiagramNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.Service.Native { static class DiagramNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.Platform.Native.Serialization.Fonts { static class DiagramNamespaceHolder { } }
