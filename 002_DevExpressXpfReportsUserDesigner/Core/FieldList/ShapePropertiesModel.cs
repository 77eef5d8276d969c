// The shape smart tag's model, which SmartTagShapePropertiesTemplateSelector picks the editor template by
// (model.Shape.Shape, the kind of the edited XRShape) but the copy lacks.
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags.Native {
    public class ShapePropertiesModel {
        public ShapePropertiesModel(XRShape shape) { Shape = shape; }
        public XRShape Shape { get; private set; }
    }
}
