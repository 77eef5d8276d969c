// Stand-in for DevExpress (WPF expression editor control and its documentation panel, code view highlighting),
// written from 002's calls. The controls keep the state the designer reads and sets; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data.Controls.ExpressionEditor;

namespace DevExpress.Xpf.ExpressionEditor.Native {
    /// <summary>The text box an expression is typed in.</summary>
    public class IntelliSenseRichEdit : Control {
        public string Text { get; set; }
        public int CaretPosition { get; set; }
    }
    /// <summary>The completion list's view of the expression being typed.</summary>
    public class AutoCompleteListViewModel {
        readonly IntelliSenseRichEdit richEdit;
        public AutoCompleteListViewModel(IntelliSenseRichEdit richEdit) { this.richEdit = richEdit; }
        public string GetText() { return richEdit.Text ?? string.Empty; }
        public int GetCaretPosition() { return richEdit.CaretPosition; }
    }
    /// <summary>A name picked in the documentation panel, to be put into the expression.</summary>
    public class IntelliElementSelectedEventArgs : EventArgs {
        public IntelliElementSelectedEventArgs(string text) { Text = text; }
        public string Text { get; private set; }
    }
}

namespace DevExpress.Xpf.ExpressionEditor.XtraCriteriaAdapter { static class XpfExpressionNamespaceHolder { } }

namespace DevExpress.Xpf.ExpressionEditor {
    using DevExpress.DataAccess.Native.ExpressionEditor;
    using DevExpress.Xpf.ExpressionEditor.Native;

    /// <summary>The panel that lists functions, operators and fields and describes the selected one.</summary>
    public class DocumentationControl : Control {
        public IEnumerable<FunctionInfo> Functions { get; private set; }
        /// <summary>The entries by category.</summary>
        public ILookup<string, ItemInfoBase> Items { get; private set; }
        public IEnumerable<ItemInfoBase> OperatorsInfo { get { return Items == null ? Enumerable.Empty<ItemInfoBase>() : Items.SelectMany(x => x); } }
        public ItemInfoBase SelectedOperatorInfo { get; set; }
        public virtual void Initialize(IEnumerable<FunctionInfo> functions, ILookup<string, ItemInfoBase> items) {
            Functions = functions;
            Items = items;
        }
        protected virtual void SetSelectedOperator(ItemInfoBase item) { SelectedOperatorInfo = item; }
    }

    /// <summary>Edits an expression: the text, the completion list and the documentation panel attached to it.</summary>
    public class ExpressionEditorControl : Control {
        public static readonly DependencyProperty ContextProperty = DependencyProperty.Register("Context", typeof(ExpressionEditorContext), typeof(ExpressionEditorControl));
        public static readonly DependencyProperty EditorProperty = DependencyProperty.RegisterAttached("Editor", typeof(ExpressionEditorControl), typeof(ExpressionEditorControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static ExpressionEditorControl GetEditor(DependencyObject d) { return (ExpressionEditorControl)d.GetValue(EditorProperty); }
        public static void SetEditor(DependencyObject d, ExpressionEditorControl value) { d.SetValue(EditorProperty, value); }

        protected DocumentationControl documentationControl;
        readonly IntelliSenseRichEdit richEdit = new IntelliSenseRichEdit();
        ExpressionEditorController controller;
        public ExpressionEditorControl() {
            SetEditor(this, this);
            AutoCompleteListViewModel = new AutoCompleteListViewModel(richEdit);
        }
        public ExpressionEditorContext Context { get { return (ExpressionEditorContext)GetValue(ContextProperty); } set { SetValue(ContextProperty, value); } }
        public AutoCompleteListViewModel AutoCompleteListViewModel { get; private set; }
        public string Expression { get { return richEdit.Text; } set { richEdit.Text = value; } }
        protected ExpressionEditorController Controller { get { return controller ?? (controller = CreateExpressionEditorController(richEdit, null, null, null, Context)); } }
        protected virtual bool CanSaveExpression() { return true; }
        public virtual void AttachDocumentationControl(DocumentationControl documentationControl) {
            this.documentationControl = documentationControl;
            if(documentationControl != null) SetEditor(documentationControl, this);
        }
        protected virtual ExpressionEditorController CreateExpressionEditorController(IntelliSenseRichEdit richEdit, IAutoCompleteWindow autoComplete, IExpressionDocumentationControl documentationControl, IToolTipProvider toolTipProvider, ExpressionEditorContext context) {
            return new ExpressionEditorController(richEdit, autoComplete, documentationControl, toolTipProvider, context);
        }
        /// <summary>Puts the picked name into the expression at the caret.</summary>
        protected void OnDocumentationControlElementSelected(object sender, IntelliElementSelectedEventArgs e) {
            string text = richEdit.Text ?? string.Empty;
            int caret = Math.Max(0, Math.Min(richEdit.CaretPosition, text.Length));
            richEdit.Text = text.Insert(caret, e.Text);
            richEdit.CaretPosition = caret + e.Text.Length;
        }
    }
}

namespace DevExpress.Xpf.CodeView {
    /// <summary>A stretch of text: its start offset and length.</summary>
    public struct Span {
        public static readonly Span Empty = new Span(0, 0);
        public Span(int start, int length) { Start = start; Length = length; }
        public int Start { get; private set; }
        public int Length { get; private set; }
        public bool Contains(int position) { return position >= Start && position < Start + Length; }
    }
    public interface ISpanDescriptor { Span Span { get; } }
    public interface ILineDescriptor {
        Span Span { get; }
        IEnumerable<ISpanDescriptor> Spans { get; }
    }
    /// <summary>A text split in lines, each line in spans (tokens).</summary>
    public interface IDocument {
        IEnumerable<ILineDescriptor> Lines { get; }
    }
    public static class Extensions {
        /// <summary>The line and the span that hold the position; null where none does.</summary>
        public static void GetValidDescriptors(IDocument document, int position, out ILineDescriptor line, out ISpanDescriptor span) {
            line = document == null ? null : document.Lines.FirstOrDefault(x => x.Span.Contains(position));
            span = line == null ? null : line.Spans.FirstOrDefault(x => x.Span.Contains(position));
        }
    }
}

namespace DevExpress.Xpf.CodeView.ViewModel {
    public interface IDocumentViewModel {
        object Content { get; }
        DevExpress.Xpf.CodeView.IDocument Document { get; }
    }
}

namespace DevExpress.Xpf.CodeView.Highlighting {
    using DevExpress.Xpf.CodeView;
    public enum HighlightingKind { Foreground, WavyUnderline }
    /// <summary>Spans drawn in one way under one colour key.</summary>
    public class SpanGroup {
        public SpanGroup(object colorKey, IEnumerable<Span> spans, HighlightingKind kind) { ColorKey = colorKey; Spans = spans.ToList(); Kind = kind; }
        public object ColorKey { get; private set; }
        public IList<Span> Spans { get; private set; }
        public HighlightingKind Kind { get; private set; }
        public bool UseForeground { get; set; } = true;
    }
}

namespace DevExpress.Xpf.CodeView.Categorized {
    public static class CategorizedColorMap {
        public const string ErrorValidationKey = "ErrorValidation";
    }
}

namespace DevExpress.Xpf.CodeView.SyntaxEditor { static class XpfCodeViewNamespaceHolder { } }

namespace DevExpress.Xpf.ExpressionEditor.Native {
    /// <summary>The colours the expression editor shows each kind of expression element in.</summary>
    public class ExpressionEditorColorProvider {
        public System.Drawing.Color GetColorForElement(object elementKind) {
            switch(elementKind == null ? string.Empty : elementKind.ToString()) {
                case "FieldName": return System.Drawing.Color.Blue;
                case "Function": return System.Drawing.Color.Purple;
                case "Constant": return System.Drawing.Color.Green;
                case "Parameter": return System.Drawing.Color.Brown;
                default: return System.Drawing.Color.Black;
            }
        }
    }
}

namespace DevExpress.Xpf.CodeView.Editing {
    /// <summary>The names of the code view's editing commands.</summary>
    public partial class EditingViewModel {
        public const string nameofCutToClipboard = "CutToClipboard";
        public const string nameofInsertFromClipboard = "InsertFromClipboard";
    }
}

namespace DevExpress.Xpf.CodeView.Selection {
    public partial class SelectionViewModel {
        public const string nameofCopySelectedText = "CopySelectedText";
    }
}

namespace DevExpress.Xpf.Core {
    /// <summary>An image of the DevExpress image library, by file name (e.g. Cut_16x16.png).</summary>
    public class DXImageInfo {
        public DXImageInfo(string name) { Name = name; }
        public string Name { get; private set; }
    }
}

namespace DevExpress.Xpf.Core.Native {
    using DevExpress.Xpf.Core;
    /// <summary>Reads an image of the library from its name.</summary>
    public class DXImageConverter : System.ComponentModel.TypeConverter {
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType) { return sourceType == typeof(string); }
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
            var name = value as string;
            return string.IsNullOrEmpty(name) ? null : new DXImageInfo(name);
        }
    }
}

namespace DevExpress.Xpf.Core {
    /// <summary>The image of the library; the library is not available here, so it gives no image (as DXImageHelper).</summary>
    public class DXImageExtension : System.Windows.Markup.MarkupExtension {
        public DXImageInfo Image { get; set; }
        public override object ProvideValue(IServiceProvider serviceProvider) { return null; }
    }
}

namespace DevExpress.Xpf.ExpressionEditor.Native {
    using DevExpress.Data.Controls.ExpressionEditor;
    using DevExpress.DataAccess.Native.ExpressionEditor;
    /// <summary>The expression editor controller of the report designer (the report's fields, parameters and functions come with the context).</summary>
    public class ReportExpressionEditorController : ExpressionEditorController {
        public ReportExpressionEditorController(IntelliSenseRichEdit richEdit, IAutoCompleteWindow autoComplete, IExpressionDocumentationControl documentationControl, IToolTipProvider toolTipProvider, ExpressionEditorContext context)
            : base(richEdit, autoComplete, documentationControl, toolTipProvider, context) { }
    }
}
