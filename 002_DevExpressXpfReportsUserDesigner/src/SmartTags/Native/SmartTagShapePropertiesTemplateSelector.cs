/*
 * Picks the smart tag data template for a shape's properties by the runtime type of the shape
 * inside a ShapePropertiesModel. Each template is set from markup through its property.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.XtraPrinting.Shape;

namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags.Native {
    public class SmartTagShapePropertiesTemplateSelector : DataTemplateSelector {
        public DataTemplate RectangleTemplate {
            get;
            set;
        }

        public DataTemplate ArrowTemplate {
            get;
            set;
        }

        public DataTemplate PolygonTemplate {
            get;
            set;
        }

        public DataTemplate StarTemplate {
            get;
            set;
        }

        public DataTemplate CrossTemplate {
            get;
            set;
        }

        public DataTemplate BracketTemplate {
            get;
            set;
        }

        public DataTemplate BraceTemplate {
            get;
            set;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            // Items that are not a ShapePropertiesModel, including null, get no template from this
            // selector.
            if (!(item is ShapePropertiesModel)) {
                return null;
            }
            var shapeModel = item as ShapePropertiesModel;
            // Checks run in this order and the first match wins, so a shape type that derives from
            // more than one listed type gets the earlier template. Any FilletShapeBase not matched
            // above gets RectangleTemplate.
            if (shapeModel.Shape.Shape is ShapeBrace) { return BraceTemplate; }
            if (shapeModel.Shape.Shape is ShapeBracket) { return BracketTemplate; }
            if (shapeModel.Shape.Shape is ShapeCross) { return CrossTemplate; }
            if (shapeModel.Shape.Shape is ShapeStar) { return StarTemplate; }
            if (shapeModel.Shape.Shape is ShapePolygon) { return PolygonTemplate; }
            if (shapeModel.Shape.Shape is ShapeArrow) { return ArrowTemplate; }
            if (shapeModel.Shape.Shape is FilletShapeBase) { return RectangleTemplate; }
            // Shapes of no listed type get an empty template, so nothing is shown for them.
            return new DataTemplate();
        }
    }
}
