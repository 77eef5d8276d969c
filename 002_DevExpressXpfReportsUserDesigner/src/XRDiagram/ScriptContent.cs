/*
 * Immutable pair of script language and script text. Each change yields a new instance that keeps
 * the language.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using DevExpress.XtraReports;
	public class ScriptContent {
		public ScriptLanguage Language { get; private set; }
		public string Script { get; private set; }
		public ScriptContent(ScriptLanguage language, string script) {
			Language = language;
			Script = script;
		}
		public ScriptContent NewWithScript(string script) {
			return new ScriptContent(Language, script);
		}
		public ScriptContent NewAppendScript(string script) {
			// Texts are joined directly with no separator, so callers supply any newline
			// themselves.
			return NewWithScript(Script + script);
		}
	}
}
