/*
 * Holds, for one command call, a scriptable report component, the name of one of its events and a
 * multi-model that raises property-change notifications; all three are set once in the constructor
 * and are read-only from outside.
 */
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class AddMethodCommandArgument {
		public IScriptable ScriptableComponent { get; private set; }
		public string EventName { get; private set; }
		public IRaisePropertyChangedMultiModel MultiModel { get; private set; }
		public AddMethodCommandArgument(IScriptable scriptableComponent, string eventName, IRaisePropertyChangedMultiModel multiModel) {
			this.ScriptableComponent = scriptableComponent;
			this.EventName = eventName;
			this.MultiModel = multiModel;
		}
	}
}
