/*
 * Represents one step of a sql maintenance run. The step type supplies its name, through
 * GetDescription, and its processing prompt, through GetPrompt. Status starts as OK, and the
 * status, message, detail and exception can be set as the step runs. The protected constructor
 * builds on the internal one for steps tied to one table, and steps of type SetTableProperties are
 * marked hidden.
 */
using System;
using IxsaRen.ReportIntegration.DexAssembly.Extensions;

namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlTables
{
    public class ProcessStep
    {
        #region Constructors

        // Create specific step types.
        internal ProcessStep(ProcessStepType processStepType)
        {
            Name = processStepType.GetDescription();
            ProcessingMessage = processStepType.GetPrompt();
            Status = Status.OK;
            // StatusMessage starts empty, not null, because ProcessSteps.ToString reads its Length
            // for every step.
            StatusMessage = String.Empty;
            Type = processStepType;

            if (processStepType == ProcessStepType.SetTableProperties)
            {
                // Hidden steps are left out of ProcessSteps.ToString unless includeHidden is true.
                Hidden = true;
            }
        }

        // Create create table and alter table steps for the specified sql table.
        protected ProcessStep(ProcessStepType processStepType, string displayName, string processingMessage)
            : this(processStepType)
        {
            // This runs after the chained constructor, so Name becomes the type description
            // followed by " (displayName)". ProcessingMessage gets a space and then the extra
            // message.
            Name += " (" + displayName + ")";
            ProcessingMessage += " " + processingMessage;
        }

        #endregion Constructors

        #region Properties

        internal string DetailMessage { get; set; }
        internal Exception Exception { get; set; }
        internal bool Hidden { get; private set; }
        internal String Name { get; private set; }
        internal String ProcessingMessage { get; private set; }
        internal Status Status { get; set; }
        internal String StatusMessage { get; set; }
        internal bool TableExisted { get; set; }
        internal ProcessStepType Type { get; private set; }
        internal string TypeDescription { get { return Type.GetDescription(); } }

        #endregion Properties

        #region Methods

        public override string ToString()
        {
            string hidden = (Hidden == true) ? " [hidden]" : string.Empty;
            return Name + hidden;
        }

        #endregion Methods
    }
}
