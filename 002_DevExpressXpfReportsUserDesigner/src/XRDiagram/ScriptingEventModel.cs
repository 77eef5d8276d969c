/*
 * Immutable description of one script event: the name shown to users, the scripts property name
 * used for lookup and binding, and a default suffix.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using DevExpress.Utils;
	public class ScriptingEventModel : ImmutableObject {
		public ScriptingEventModel(string displayName, string eventName, string defaultSuffix) {
			DisplayName = displayName;
			EventName = eventName;
			DefaultSuffix = defaultSuffix;
		}
		public string DisplayName { get; private set; }
		public string EventName { get; private set; }
		public string DefaultSuffix { get; private set; }
	}
}
