/*
 * Multi-binding converter that turns compiler error positions into one wavy-underline highlighting
 * group for the code editor. values[0] must be the TextPosition array and values[1] the document
 * view model, otherwise the result is null. CodeViewPositionCalculator maps the positions against
 * the document text to offsets, and each offset becomes the span of the span descriptor found
 * there.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.CodeView.SyntaxEditor;
using DevExpress.XtraPrinting.Native;
using DevExpress.Utils.Diagnostics;
using DevExpress.Xpf.CodeView.Highlighting;
using System.Collections.ObjectModel;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.CodeView;
using DevExpress.Xpf.CodeView.ViewModel;
using DevExpress.Xpf.CodeView.Categorized;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class CompilerErrorsToHighlightingSpansConverter : MarkupExtension, IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			var positions = values[0] as TextPosition[];
			var documentViewModel = values[1] as IDocumentViewModel;
			if(positions == null || documentViewModel == null)
				return null;
			var text = (string)documentViewModel.Content;
			var document = documentViewModel.Document;
			var spans = CodeViewPositionCalculator.CalculatePositions(text, positions).Select(x => GetSpanByPosition(document, x)).ToArray();
			// A single group keyed by the error validation key holds all spans. With UseForeground
			// set to false, the group does not set the text colour.
			return new ObservableCollection<SpanGroup>() { new SpanGroup(CategorizedColorMap.ErrorValidationKey, spans, HighlightingKind.WavyUnderline) { UseForeground = false } };
		}
		/// <summary>
		/// The line descriptor is discarded; when no span descriptor is found at the position,
		/// Span.Empty is returned.
		/// </summary>
		static Span GetSpanByPosition(IDocument document, int position) {
			ILineDescriptor _;
			ISpanDescriptor match;
			DevExpress.Xpf.CodeView.Extensions.GetValidDescriptors(document, position, out _, out match);
			return match == null ? Span.Empty : match.Span;
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
