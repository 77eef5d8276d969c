/*
 * Immutable view of one scriptable report component for the script editor.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System.ComponentModel;
	using DevExpress.Mvvm.Native;
	using DevExpress.Utils;
	using DevExpress.XtraPrinting.Native;
	using DevExpress.XtraReports;
	public class ScriptingComponentModel : ImmutableObject {
		public ScriptingComponentModel(IScriptable scriptable) {
			Guard.ArgumentNotNull(scriptable, "scriptable");
			Scriptable = scriptable;
		}
		public IScriptable Scriptable { get; private set; }
		/// <summary>
		/// Yields an empty string when the object is not an IComponent, has no site, or its site
		/// has a null name.
		/// </summary>
		public string Name { get { return MayBe.With(Scriptable as IComponent, x => x.Site).With(x => x.Name) ?? ""; } }
		public string TypeName { get { return DisplayTypeNameHelper.GetDisplayTypeName(Scriptable.GetType()); } }
	}
}
