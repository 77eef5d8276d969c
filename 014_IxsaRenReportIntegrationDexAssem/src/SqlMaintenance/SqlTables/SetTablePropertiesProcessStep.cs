/*
 * Stands for the hidden SetTableProperties step and records which table upgrade step, if any, was
 * completed. A null value means the run was not an upgrade.
 */
using System;

namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlTables
{
    public class SetTablePropertiesProcessStep: ProcessStep
    {
        internal SetTablePropertiesProcessStep(TableUpgradeStep? upgradeStepCompleted)
            : base(ProcessStepType.SetTableProperties)
        {
            UpgradeStepCompleted = upgradeStepCompleted;
        }

        internal TableUpgradeStep? UpgradeStepCompleted { get; private set; }

        public override string ToString()
        {
            // With no value the text ends in " | IsUpgrade: False". Otherwise it ends in
            // "IsUpgrade: True" followed by " | " and the step.
            string upgradeStepCompleted = (UpgradeStepCompleted.HasValue == true) ? String.Format(" | {0}", UpgradeStepCompleted) : string.Empty;
            return String.Format("{0} | IsUpgrade: {1}{2}", base.ToString(), UpgradeStepCompleted.HasValue, upgradeStepCompleted);
        }
    }
}
