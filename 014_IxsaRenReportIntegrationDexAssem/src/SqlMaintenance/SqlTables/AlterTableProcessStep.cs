/*
 * A ProcessStep of type AlterTable that also carries the name of its script.
 */
namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlTables {


    public class AlterTableProcessStep : ProcessStep {
        internal AlterTableProcessStep(string displayName, string scriptName)
            : base(ProcessStepType.AlterTable, displayName, " (" + displayName + ")") {
            this.ScriptName = scriptName;
        }

        internal string ScriptName { get; private set; }

        public override string ToString() {
            return base.ToString() + " | Script: " + this.ScriptName;
        }
    }
}
