// Stand-in for DevExpress (FieldList part): namespaces that 002 imports (using lines) but whose types it
// does not call, or whose types are not written yet; declared so those imports resolve.
namespace DevExpress.Data.Browsing.Design.Native {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Data.Controls {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Data.Controls.ExpressionEditor {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Data.ExpressionEditor {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Data.Extensions {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Data.Native {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Data.Native.Linq {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Data.Utils.MVVM {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Data.Utils.QueryBuilder {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.DataAccess.EntityFramework {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.DataAccess.Localization {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.DataAccess.Native.ConnectionParameters {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.DataAccess.Native.EntityFramework {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.DataAccess.Native.Excel {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.DataAccess.Native.Filtering {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.DataAccess.Native.Localization {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.DataAccess.Native.ObjectBinding {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.DataAccess.Native.Sql.QueryBuilder {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.DataAccess.Native.Web.Configuration {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.DataAccess.Sql.QueryDesigner {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.DataAccess.UI.Localization {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.DataAccess.UI.Native.Excel {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.DataAccess.Wizard.Localization {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Mvvm.UI.Interactivity.Internal {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Office {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Office.Model {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Serialization {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Services.Implementation {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Utils.About {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Utils.Diagnostics {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Utils.MVVM.Services {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Utils.Serializing {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Utils.Zip {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Xpf.Core.Commands {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Xpf.DataAccess.Native.Editors {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Xpf.DataAccess.Native.Services {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Xpf.DataAccess.WaitForm {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Xpf.LayoutControl {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Xpf.Printing.Native.Service {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Xpf.Printing.NativeBricks {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Xpf.Printing.PreviewControl {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Xpf.RichEdit {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Xpf.Themes {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Xpf.Utils.Native {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.Xpf.WindowsUI {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.XtraPrinting.BarCode {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.XtraPrinting.DataNodes {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.XtraPrinting.Preview {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.XtraPrinting.XamlExport {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.XtraReports.Data {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.XtraReports.Design.Service {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.XtraReports.DragDrop {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.XtraReports.Expressions {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.XtraReports.Expressions.Native {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.XtraReports.Extensions {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.XtraReports.FavoriteProperties {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.XtraReports.Native.FieldList {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.XtraReports.Services {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.XtraReports.Summary.Native {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.XtraReports.Wizard.Native {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.XtraRichEdit {
    static class FieldListNamespaceHolder { }
}
namespace DevExpress.XtraRichEdit.Commands {
    static class FieldListNamespaceHolder { }
}
