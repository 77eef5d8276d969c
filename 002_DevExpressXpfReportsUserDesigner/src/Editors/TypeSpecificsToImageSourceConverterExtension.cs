/*
 * Exposes TypeSpecificsToImageSourceConverter to XAML as a markup extension. All of its behavior
 * comes from the generic base class.
 */
using DevExpress.Data.Browsing.Design;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class TypeSpecificsToImageSourceConverterExtension : MarkupExtension<TypeSpecificsToImageSourceConverter> { }
}
