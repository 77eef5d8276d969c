/*
 * Specializes the shared expression-property converter for calculated fields. The editor always
 * gets calculated-field settings, whatever model, path or result type is passed in, and the field
 * itself serves as the data container.
 */
using System;
using DevExpress.Data;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Native.ExpressionEditor;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class CalculatedFieldExpressionPropertyDataConverter : ExpressionPropertyDataConverterBase<CalculatedField> {
        protected override ExpressionEditorSettings CreateExpressionSettings(XtraReportDiagramItem model, string propertyPath, Type resultType, CalculatedField component) {
            return ExpressionEditorSettings.CreateForCalculatedField();
        }

        protected override IDataContainerBase2 GetSelectedDataContainer(CalculatedField selectedItem) {
            return selectedItem;
        }
    }
}
