using System.CodeDom.Compiler;
using System.Collections.Generic;
using DevExpress.Xpf.CodeView.Selection;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	// What the scripts editor's "move to error" command needs: the editors' selections to move, the
	// script text the error's line and column refer to, and the error.
	public class MoveToErrorCommandParameter {
		public MoveToErrorCommandParameter(IEnumerable<ISelectionViewModel> selectionModels, string scriptsContent, CompilerError compilerError) {
			SelectionModels = selectionModels;
			ScriptsContent = scriptsContent;
			CompilerError = compilerError;
		}
		public IEnumerable<ISelectionViewModel> SelectionModels { get; private set; }
		public string ScriptsContent { get; private set; }
		public CompilerError CompilerError { get; private set; }
	}
}
