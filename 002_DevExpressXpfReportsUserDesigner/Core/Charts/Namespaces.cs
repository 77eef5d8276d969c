// Namespaces that the chart designer's files import and that hold no type of their own here.
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.XRDiagram { static class ChartsNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.StructureExplorer { static class ChartsNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.DataAccess.Columns.Native { static class ChartsNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.DrawingSurface.ChartDiagram.Service { static class ChartsNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.XRDesignItems { static class ChartsNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.PropertiesProviders { static class ChartsNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.NativeWrappers { static class ChartsNamespaceHolder { } }
namespace DevExpress.Xpf.Reports.UserDesigner.Reports { static class ChartsNamespaceHolder { } }
