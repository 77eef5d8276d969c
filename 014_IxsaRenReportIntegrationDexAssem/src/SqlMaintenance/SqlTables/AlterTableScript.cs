/*
 * Holds an immutable display name and script name pair.
 */
namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlTables {


    public class AlterTableScript {
        public AlterTableScript(string displayName, string scriptName) {
            this.DisplayName = displayName;
            this.ScriptName = scriptName;
        }

        public string DisplayName { get; private set; }

        public string ScriptName { get; private set; }

        public override string ToString() {
            // E.g. script "X.sql" with display name "Add column" gives "X.sql (Add column)".
            return this.ScriptName + " (" + this.DisplayName + ")";
        }
    }
}
