/*
 * Exposes the data source view model converter as a XAML markup extension.
 */
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class DataSourcePropertyEditorViewModelConverterExtension : MarkupExtension<DataSourcePropertyEditorViewModelConveter> { }
}
