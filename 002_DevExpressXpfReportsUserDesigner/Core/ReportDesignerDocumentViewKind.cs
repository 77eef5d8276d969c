// The designer document's views, which 002's view converters and key gestures switch on but the copy lacks.
namespace DevExpress.Xpf.Reports.UserDesigner {
    public enum ReportDesignerDocumentViewKind { Designer, Preview, ScriptEditor, Design = Designer }
}
