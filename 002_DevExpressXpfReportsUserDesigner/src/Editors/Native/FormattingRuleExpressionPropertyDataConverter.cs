/*
 * Specializes the shared expression-property converter for formatting rules. The editor always
 * gets formatting-rule settings regardless of model, path or result type, and the rule itself is
 * used as the data container.
 */
using System;
using DevExpress.Data;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Native.ExpressionEditor;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class FormattingRuleExpressionPropertyDataConverter : ExpressionPropertyDataConverterBase<FormattingRule> {
        protected override ExpressionEditorSettings CreateExpressionSettings(XtraReportDiagramItem model, string propertyPath, Type resultType, FormattingRule component) {
            return ExpressionEditorSettings.CreateForFormattingRule();
        }

        protected override IDataContainerBase2 GetSelectedDataContainer(FormattingRule selectedItem) {
            return selectedItem;
        }
    }
}
